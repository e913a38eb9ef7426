namespace PelvaVio.Client.Scanner.UI.Panels
{
	partial class FileDetailsInfo
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label _info;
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
            this._info = new System.Windows.Forms.Label();
            this._picture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._picture)).BeginInit();
            this.SuspendLayout();
            // 
            // _info
            // 
            this._info.BackColor = System.Drawing.Color.Transparent;
            this._info.Dock = System.Windows.Forms.DockStyle.Fill;
            this._info.Location = new System.Drawing.Point(0, 77);
            this._info.Name = "_info";
            this._info.Size = new System.Drawing.Size(349, 243);
            this._info.TabIndex = 0;
            // 
            // _picture
            // 
            this._picture.BackColor = System.Drawing.Color.Transparent;
            this._picture.Dock = System.Windows.Forms.DockStyle.Top;
            this._picture.Location = new System.Drawing.Point(0, 0);
            this._picture.Name = "_picture";
            this._picture.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this._picture.Size = new System.Drawing.Size(349, 77);
            this._picture.TabIndex = 1;
            this._picture.TabStop = false;
            // 
            // FileDetailsInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._info);
            this.Controls.Add(this._picture);
            this.Name = "FileDetailsInfo";
            this.Size = new System.Drawing.Size(349, 320);
            ((System.ComponentModel.ISupportInitialize)(this._picture)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
