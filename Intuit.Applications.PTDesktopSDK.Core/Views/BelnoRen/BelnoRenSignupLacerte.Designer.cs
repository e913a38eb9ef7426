namespace Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen
{
    partial class BelnoRenSignupLacerte
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if(disposing && (this._BelnoRenSignupProtocol != null))
            {
                _BelnoRenSignupProtocol.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelnoRenSignupLacerte));
            this.linklblGetStarted = new System.Windows.Forms.LinkLabel();
            this.linkLblLearnMore = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbDoNotShowAgain = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.linkLblHere = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // linklblGetStarted
            // 
            this.linklblGetStarted.ActiveLinkColor = System.Drawing.Color.White;
            this.linklblGetStarted.AutoSize = true;
            this.linklblGetStarted.BackColor = System.Drawing.Color.RoyalBlue;
            this.linklblGetStarted.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linklblGetStarted.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linklblGetStarted.LinkColor = System.Drawing.Color.White;
            this.linklblGetStarted.Location = new System.Drawing.Point(328, 16);
            this.linklblGetStarted.Name = "linklblGetStarted";
            this.linklblGetStarted.Padding = new System.Windows.Forms.Padding(10);
            this.linklblGetStarted.Size = new System.Drawing.Size(181, 40);
            this.linklblGetStarted.TabIndex = 1;
            this.linklblGetStarted.TabStop = true;
            this.linklblGetStarted.Text = "Start BelnoRen Trial";
            this.linklblGetStarted.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblStartTrial_LinkClicked);
            // 
            // linkLblLearnMore
            // 
            this.linkLblLearnMore.ActiveLinkColor = System.Drawing.Color.Black;
            this.linkLblLearnMore.AutoSize = true;
            this.linkLblLearnMore.BackColor = System.Drawing.Color.White;
            this.linkLblLearnMore.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLblLearnMore.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLblLearnMore.LinkColor = System.Drawing.Color.Black;
            this.linkLblLearnMore.Location = new System.Drawing.Point(206, 16);
            this.linkLblLearnMore.Name = "linkLblLearnMore";
            this.linkLblLearnMore.Padding = new System.Windows.Forms.Padding(10);
            this.linkLblLearnMore.Size = new System.Drawing.Size(110, 40);
            this.linkLblLearnMore.TabIndex = 0;
            this.linkLblLearnMore.TabStop = true;
            this.linkLblLearnMore.Text = "Learn More";
            this.linkLblLearnMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblLearnMore_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(239)))));
            this.panel1.Controls.Add(this.linkLblLearnMore);
            this.panel1.Controls.Add(this.linklblGetStarted);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 314);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(518, 65);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cbDoNotShowAgain);
            this.panel3.Controls.Add(this.pictureBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(518, 263);
            this.panel3.TabIndex = 4;
            // 
            // cbDoNotShowAgain
            // 
            this.cbDoNotShowAgain.AutoSize = true;
            this.cbDoNotShowAgain.Location = new System.Drawing.Point(27, 246);
            this.cbDoNotShowAgain.Name = "cbDoNotShowAgain";
            this.cbDoNotShowAgain.Size = new System.Drawing.Size(125, 17);
            this.cbDoNotShowAgain.TabIndex = 1;
            this.cbDoNotShowAgain.Text = "Don\'t show me again";
            this.cbDoNotShowAgain.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(518, 263);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.AutoSize = true;
            this.panel4.BackColor = System.Drawing.Color.AliceBlue;
            this.panel4.Controls.Add(this.linkLblHere);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 263);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(518, 51);
            this.panel4.TabIndex = 5;
            // 
            // linkLblHere
            // 
            this.linkLblHere.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblHere.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLblHere.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLblHere.LinkArea = new System.Windows.Forms.LinkArea(63, 4);
            this.linkLblHere.Location = new System.Drawing.Point(0, 0);
            this.linkLblHere.Margin = new System.Windows.Forms.Padding(0);
            this.linkLblHere.Name = "linkLblHere";
            this.linkLblHere.Size = new System.Drawing.Size(518, 51);
            this.linkLblHere.TabIndex = 1;
            this.linkLblHere.TabStop = true;
            this.linkLblHere.Text = "Lacerte Document Management Solution is still available. Click here to order.";
            this.linkLblHere.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLblHere.UseCompatibleTextRendering = true;
            this.linkLblHere.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblClickHere_LinkClicked);
            // 
            // BelnoRenSignupLacerte
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(518, 379);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BelnoRenSignupLacerte";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lacerte Tax";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BelnoRenSignupLacerte_FormClosed);
            this.Load += new System.EventHandler(this.BelnoRenSignupLacerte_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel linklblGetStarted;
        private System.Windows.Forms.LinkLabel linkLblLearnMore;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel linkLblHere;
        private System.Windows.Forms.CheckBox cbDoNotShowAgain;
    }
}
