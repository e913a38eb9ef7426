namespace Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Intuit.Applications.PTDesktopSDK.Core.Properties;

    partial class BelnoRenSignup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.LinkLabel linklblGetStarted;
        private System.Windows.Forms.Label lblTryBelnoRen;
        private System.Windows.Forms.CheckBox cbDoNotShowAgain;
        private System.Windows.Forms.Label lblSubHeader2;
        private System.Windows.Forms.Label lblSubHeader1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pbxBelnoRen;
        private System.Windows.Forms.PictureBox pbxProduct;
        private System.Windows.Forms.LinkLabel linkLblLearnMore;
        private System.Windows.Forms.Label lblEasySetup;
        private System.Windows.Forms.Label lblPortal;
        private System.Windows.Forms.Label lblSecure;
        private System.Windows.Forms.Label lblDocMgmt;
        private System.Windows.Forms.PictureBox pbxEasySetup;
        private System.Windows.Forms.PictureBox pbxPortal;
        private System.Windows.Forms.PictureBox pbxSecure;
        private System.Windows.Forms.PictureBox pbxDocMgmt;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel5;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelnoRenSignupLacerte));
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkLblLearnMore = new System.Windows.Forms.LinkLabel();
            this.linklblGetStarted = new System.Windows.Forms.LinkLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblSubHeader2 = new System.Windows.Forms.Label();
            this.lblSubHeader1 = new System.Windows.Forms.Label();
            this.lblTryBelnoRen = new System.Windows.Forms.Label();
            this.cbDoNotShowAgain = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblEasySetup = new System.Windows.Forms.Label();
            this.lblPortal = new System.Windows.Forms.Label();
            this.lblSecure = new System.Windows.Forms.Label();
            this.lblDocMgmt = new System.Windows.Forms.Label();
            this.pbxEasySetup = new System.Windows.Forms.PictureBox();
            this.pbxPortal = new System.Windows.Forms.PictureBox();
            this.pbxSecure = new System.Windows.Forms.PictureBox();
            this.pbxDocMgmt = new System.Windows.Forms.PictureBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pbxBelnoRen = new System.Windows.Forms.PictureBox();
            this.pbxProduct = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxEasySetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPortal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxSecure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxDocMgmt)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBelnoRen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxProduct)).BeginInit();
            this.SuspendLayout();

            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.linkLblLearnMore);
            this.panel1.Controls.Add(this.linklblGetStarted);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 363);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(717, 70);
            this.panel1.TabIndex = 0;
            //
            // linkLblLearnMore
            //
            this.linkLblLearnMore.AutoSize = true;
            this.linkLblLearnMore.BackColor = System.Drawing.Color.White;
            this.linkLblLearnMore.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLblLearnMore.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLblLearnMore.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblLearnMore.Location = new System.Drawing.Point(16, 12);
            this.linkLblLearnMore.Name = "linkLblLearnMore";
            this.linkLblLearnMore.Padding = new System.Windows.Forms.Padding(10);
            this.linkLblLearnMore.Size = new System.Drawing.Size(152, 45);
            this.linkLblLearnMore.TabIndex = 0;
            this.linkLblLearnMore.TabStop = true;
            this.linkLblLearnMore.Text = "Learn More";
            this.linkLblLearnMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblLearnMore_LinkClicked);
            //
            // linklblGetStarted
            //
            this.linklblGetStarted.AutoSize = true;
            this.linklblGetStarted.BackColor = System.Drawing.Color.RoyalBlue;
            this.linklblGetStarted.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linklblGetStarted.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linklblGetStarted.LinkColor = System.Drawing.Color.White;
            this.linklblGetStarted.Location = new System.Drawing.Point(567, 12);
            this.linklblGetStarted.Name = "linklblGetStarted";
            this.linklblGetStarted.Padding = new System.Windows.Forms.Padding(10);
            this.linklblGetStarted.Size = new System.Drawing.Size(136, 45);
            this.linklblGetStarted.TabIndex = 1;
            this.linklblGetStarted.TabStop = true;
            this.linklblGetStarted.Text = "Start Trial";
            this.linklblGetStarted.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblGetStarted_LinkClicked);
            //
            // panel2
            //
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.lblSubHeader2);
            this.panel2.Controls.Add(this.lblSubHeader1);
            this.panel2.Controls.Add(this.lblTryBelnoRen);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(10);
            this.panel2.Size = new System.Drawing.Size(717, 109);
            this.panel2.TabIndex = 1;
            //
            // lblSubHeader2
            //
            this.lblSubHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubHeader2.ForeColor = System.Drawing.Color.Black;
            this.lblSubHeader2.Location = new System.Drawing.Point(13, 71);
            this.lblSubHeader2.Name = "lblSubHeader2";
            this.lblSubHeader2.Size = new System.Drawing.Size(701, 41);
            this.lblSubHeader2.TabIndex = 3;
            this.lblSubHeader2.Text = resources.GetString("lblSubHeader2.Text");
            //
            // lblSubHeader1
            //
            this.lblSubHeader1.AutoSize = true;
            this.lblSubHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubHeader1.ForeColor = System.Drawing.Color.Black;
            this.lblSubHeader1.Location = new System.Drawing.Point(13, 47);
            this.lblSubHeader1.Name = "lblSubHeader1";
            this.lblSubHeader1.Size = new System.Drawing.Size(513, 15);
            this.lblSubHeader1.TabIndex = 2;
            this.lblSubHeader1.Text = "Automate Tax Prep Workflow.  Print and securely share tax returns in ONE step.";
            //
            // lblTryBelnoRen
            //
            this.lblTryBelnoRen.AutoSize = true;
            this.lblTryBelnoRen.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTryBelnoRen.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTryBelnoRen.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lblTryBelnoRen.Location = new System.Drawing.Point(10, 10);
            this.lblTryBelnoRen.Margin = new System.Windows.Forms.Padding(0);
            this.lblTryBelnoRen.Name = "lblTryBelnoRen";
            this.lblTryBelnoRen.Size = new System.Drawing.Size(550, 25);
            this.lblTryBelnoRen.TabIndex = 1;
            this.lblTryBelnoRen.Text = "Try BelnoRen for Intuit Lacerte FREE for 30 Days!";
            //
            // cbDoNotShowAgain
            //
            this.cbDoNotShowAgain.AutoSize = true;
            this.cbDoNotShowAgain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDoNotShowAgain.ForeColor = System.Drawing.Color.Black;
            this.cbDoNotShowAgain.Location = new System.Drawing.Point(14, 19);
            this.cbDoNotShowAgain.Name = "cbDoNotShowAgain";
            this.cbDoNotShowAgain.Size = new System.Drawing.Size(174, 19);
            this.cbDoNotShowAgain.TabIndex = 3;
            this.cbDoNotShowAgain.Text = "Do not show me this again.";
            this.cbDoNotShowAgain.UseVisualStyleBackColor = true;
            //
            // panel3
            //
            this.panel3.Controls.Add(this.lblEasySetup);
            this.panel3.Controls.Add(this.lblPortal);
            this.panel3.Controls.Add(this.lblSecure);
            this.panel3.Controls.Add(this.lblDocMgmt);
            this.panel3.Controls.Add(this.pbxEasySetup);
            this.panel3.Controls.Add(this.pbxPortal);
            this.panel3.Controls.Add(this.pbxSecure);
            this.panel3.Controls.Add(this.pbxDocMgmt);
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 109);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(717, 254);
            this.panel3.TabIndex = 4;
            //
            // lblEasySetup
            //
            this.lblEasySetup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEasySetup.ForeColor = System.Drawing.Color.DimGray;
            this.lblEasySetup.Location = new System.Drawing.Point(531, 145);
            this.lblEasySetup.Name = "lblEasySetup";
            this.lblEasySetup.Size = new System.Drawing.Size(141, 36);
            this.lblEasySetup.TabIndex = 9;
            this.lblEasySetup.Text = "Easy set up using existing data";
            this.lblEasySetup.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblPortal
            //
            this.lblPortal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPortal.ForeColor = System.Drawing.Color.DimGray;
            this.lblPortal.Location = new System.Drawing.Point(369, 145);
            this.lblPortal.Name = "lblPortal";
            this.lblPortal.Size = new System.Drawing.Size(141, 36);
            this.lblPortal.TabIndex = 8;
            this.lblPortal.Text = "Custom-branded client portal";
            this.lblPortal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblSecure
            //
            this.lblSecure.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSecure.ForeColor = System.Drawing.Color.DimGray;
            this.lblSecure.Location = new System.Drawing.Point(207, 145);
            this.lblSecure.Name = "lblSecure";
            this.lblSecure.Size = new System.Drawing.Size(141, 36);
            this.lblSecure.TabIndex = 7;
            this.lblSecure.Text = "Secure, compliant file sharing";
            this.lblSecure.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // lblDocMgmt
            //
            this.lblDocMgmt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDocMgmt.ForeColor = System.Drawing.Color.DimGray;
            this.lblDocMgmt.Location = new System.Drawing.Point(53, 145);
            this.lblDocMgmt.Name = "lblDocMgmt";
            this.lblDocMgmt.Size = new System.Drawing.Size(122, 36);
            this.lblDocMgmt.TabIndex = 6;
            this.lblDocMgmt.Text = "Built-in document management";
            this.lblDocMgmt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // pbxEasySetup
            //
            this.pbxEasySetup.Image = global::Intuit.Applications.PTDesktopSDK.Core.Properties.Resources.icon_easysetup;
            this.pbxEasySetup.Location = new System.Drawing.Point(551, 25);
            this.pbxEasySetup.Name = "pbxEasySetup";
            this.pbxEasySetup.Size = new System.Drawing.Size(110, 110);
            this.pbxEasySetup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxEasySetup.TabIndex = 5;
            this.pbxEasySetup.TabStop = false;
            //
            // pbxPortal
            //
            this.pbxPortal.Image = global::Intuit.Applications.PTDesktopSDK.Core.Properties.Resources.icon_customportal;
            this.pbxPortal.Location = new System.Drawing.Point(386, 25);
            this.pbxPortal.Name = "pbxPortal";
            this.pbxPortal.Size = new System.Drawing.Size(110, 110);
            this.pbxPortal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxPortal.TabIndex = 4;
            this.pbxPortal.TabStop = false;
            //
            // pbxSecure
            //
            this.pbxSecure.Image = global::Intuit.Applications.PTDesktopSDK.Core.Properties.Resources.icon_secure;
            this.pbxSecure.Location = new System.Drawing.Point(222, 25);
            this.pbxSecure.Name = "pbxSecure";
            this.pbxSecure.Size = new System.Drawing.Size(110, 110);
            this.pbxSecure.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxSecure.TabIndex = 3;
            this.pbxSecure.TabStop = false;
            //
            // pbxDocMgmt
            //
            this.pbxDocMgmt.Image = global::Intuit.Applications.PTDesktopSDK.Core.Properties.Resources.icon_documentmanagement;
            this.pbxDocMgmt.Location = new System.Drawing.Point(56, 25);
            this.pbxDocMgmt.Name = "pbxDocMgmt";
            this.pbxDocMgmt.Size = new System.Drawing.Size(110, 110);
            this.pbxDocMgmt.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxDocMgmt.TabIndex = 2;
            this.pbxDocMgmt.TabStop = false;
            //
            // panel6
            //
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(667, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(50, 254);
            this.panel6.TabIndex = 1;  
            //
            // panel5
            //
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(50, 254);
            this.panel5.TabIndex = 0;
            //
            // panel4
            //
            this.panel4.Controls.Add(this.pbxBelnoRen);
            this.panel4.Controls.Add(this.pbxProduct);
            this.panel4.Controls.Add(this.cbDoNotShowAgain);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 307);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(717, 56);
            this.panel4.TabIndex = 5;
            //
            // pbxBelnoRen
            //
            this.pbxBelnoRen.Image = global::Intuit.Applications.PTDesktopSDK.Core.Properties.Resources.logo_belnoren;
            this.pbxBelnoRen.Location = new System.Drawing.Point(534, 3);
            this.pbxBelnoRen.Name = "pbxBelnoRen";
            this.pbxBelnoRen.Size = new System.Drawing.Size(180, 50);
            this.pbxBelnoRen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxBelnoRen.TabIndex = 5;
            this.pbxBelnoRen.TabStop = false;
            //
            // pbxProduct
            //
            this.pbxProduct.Image = global::Intuit.Applications.PTDesktopSDK.Core.Properties.Resources.logo_lacerte;
            this.pbxProduct.Location = new System.Drawing.Point(352, 3);
            this.pbxProduct.Name = "pbxProduct";
            this.pbxProduct.Size = new System.Drawing.Size(180, 50);
            this.pbxProduct.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxProduct.TabIndex = 4;
            this.pbxProduct.TabStop = false;
            //
            // BelnoRenSignup
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(717, 433);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BelnoRenSignup";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lacerte Tax";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BelnoRenSignup_FormClosed);
            this.Load += new System.EventHandler(BelnoRenSignup_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxEasySetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPortal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxSecure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxDocMgmt)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBelnoRen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxProduct)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
