namespace PelvaVio.Client.Scanner.UI.Panels
{
	partial class InboxItemInfo
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private PelvaVio.Client.Common.UI.Controls.HeaderLabel _headerLabel;
		private System.Windows.Forms.Label _lblInfo;
        private System.Windows.Forms.PictureBox _picture;
		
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
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._headerLabel = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            this._lblInfo = new System.Windows.Forms.Label();
            this._picture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._picture)).BeginInit();
            this.SuspendLayout();
            // 
            // _headerLabel
            // 
            this._headerLabel.BackColor = System.Drawing.Color.Transparent;
            this._headerLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._headerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this._headerLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this._headerLabel.Location = new System.Drawing.Point(0, 0);
            this._headerLabel.MaximumSize = new System.Drawing.Size(99999, 24);
            this._headerLabel.MinimumSize = new System.Drawing.Size(5, 24);
            this._headerLabel.Name = "_headerLabel";
            this._headerLabel.Padding = new System.Windows.Forms.Padding(2);
            this._headerLabel.Size = new System.Drawing.Size(280, 24);
            this._headerLabel.TabIndex = 0;
            this._headerLabel.TabStop = false;
            this._headerLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _lblName
            // 
            this._lblInfo.BackColor = System.Drawing.Color.Transparent;
            this._lblInfo.Location = new System.Drawing.Point(0, 92);
            this._lblInfo.Name = "_lblName";
            this._lblInfo.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._lblInfo.Size = new System.Drawing.Size(260, 260);
            this._lblInfo.TabIndex = 1;
            // 
            // _picture
            // 
            this._picture.BackColor = System.Drawing.Color.Transparent;
            this._picture.Dock = System.Windows.Forms.DockStyle.Top;
            this._picture.Location = new System.Drawing.Point(0, 24);
            this._picture.Name = "_picture";
            this._picture.Padding = new System.Windows.Forms.Padding(10);
            this._picture.Size = new System.Drawing.Size(280, 67);
            this._picture.TabIndex = 5;
            this._picture.TabStop = false;
            // 
            // InboxItemInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._picture);
            this.Controls.Add(this._headerLabel);
            this.Controls.Add(this._lblInfo);
            this.Name = "InboxItemInfo";
            this.Size = new System.Drawing.Size(280, 355);
            ((System.ComponentModel.ISupportInitialize)(this._picture)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
