namespace PelvaVio.Client.ClientImport.UI.Panels
{
	partial class AccountListSelection
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			PelvaVio.Client.Common.UI.Controls.HeaderLabel fancyLabel1;
			this._accounts = new System.Windows.Forms.ListBox();
			this._noValidAccount = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this._warn16 = new System.Windows.Forms.PictureBox();
			fancyLabel1 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
			this._noValidAccount.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._warn16)).BeginInit();
			this.SuspendLayout();
			// 
			// fancyLabel1
			// 
			fancyLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			fancyLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			fancyLabel1.ForeColor = System.Drawing.Color.FromArgb(51, 51, 153);
			fancyLabel1.Location = new System.Drawing.Point(20, 20);
			fancyLabel1.MaximumSize = new System.Drawing.Size(99999, 24);
			fancyLabel1.MinimumSize = new System.Drawing.Size(5, 24);
			fancyLabel1.Name = "fancyLabel1";
			fancyLabel1.Padding = new System.Windows.Forms.Padding(2);
			fancyLabel1.Size = new System.Drawing.Size(453, 24);
			fancyLabel1.TabIndex = 0;
			fancyLabel1.TabStop = false;
			fancyLabel1.Text = "Select the account to use:";
			fancyLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _accounts
			// 
			this._accounts.Dock = System.Windows.Forms.DockStyle.Fill;
			this._accounts.FormattingEnabled = true;
			this._accounts.Location = new System.Drawing.Point(20, 44);
			this._accounts.Name = "_accounts";
			this._accounts.Size = new System.Drawing.Size(453, 204);
			this._accounts.TabIndex = 1;
			// 
			// _noValidAccount
			// 
			this._noValidAccount.BackColor = System.Drawing.SystemColors.Info;
			this._noValidAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._noValidAccount.Controls.Add(this.label2);
			this._noValidAccount.Controls.Add(this._warn16);
			this._noValidAccount.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._noValidAccount.Location = new System.Drawing.Point(20, 248);
			this._noValidAccount.Name = "_noValidAccount";
			this._noValidAccount.Size = new System.Drawing.Size(453, 38);
			this._noValidAccount.TabIndex = 7;
			this._noValidAccount.Visible = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(41, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(385, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "The current BelnoRen user does not have sufficient access to a supported account type.";
			// 
			// _warn16
			// 
			this._warn16.Location = new System.Drawing.Point(20, 11);
			this._warn16.Name = "_warn16";
			this._warn16.Size = new System.Drawing.Size(16, 16);
			this._warn16.TabIndex = 4;
			this._warn16.TabStop = false;
			// 
			// AccountListSelection
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._accounts);
			this.Controls.Add(this._noValidAccount);
			this.Controls.Add(fancyLabel1);
			this.Name = "AccountListSelection";
			this.Padding = new System.Windows.Forms.Padding(20);
			this.Size = new System.Drawing.Size(493, 306);
			this._noValidAccount.ResumeLayout(false);
			this._noValidAccount.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._warn16)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListBox _accounts;
		private System.Windows.Forms.Panel _noValidAccount;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.PictureBox _warn16;
	}
}
