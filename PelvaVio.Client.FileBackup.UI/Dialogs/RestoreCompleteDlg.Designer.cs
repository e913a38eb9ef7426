namespace PelvaVio.Client.FileBackup.UI.Dialogs
{
	partial class RestoreCompleteDlg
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
			this._headerLbl = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
			this._nameLbl = new System.Windows.Forms.Label();
			this._name = new System.Windows.Forms.Label();
			this._backupLbl = new System.Windows.Forms.Label();
			this._backup = new System.Windows.Forms.Label();
			this.DialogBody.SuspendLayout();
			this.SuspendLayout();
			// 
			// DialogBody
			// 
			this.DialogBody.Controls.Add(this._backup);
			this.DialogBody.Controls.Add(this._backupLbl);
			this.DialogBody.Controls.Add(this._name);
			this.DialogBody.Controls.Add(this._nameLbl);
			this.DialogBody.Controls.Add(this._headerLbl);
			this.DialogBody.MinimumSize = new System.Drawing.Size(350, 100);
			this.DialogBody.Padding = new System.Windows.Forms.Padding(0);
			this.DialogBody.Size = new System.Drawing.Size(419, 120);
			// 
			// _headerLbl
			// 
			this._headerLbl.Dock = System.Windows.Forms.DockStyle.Top;
			this._headerLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this._headerLbl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 153);
			this._headerLbl.Location = new System.Drawing.Point(0, 0);
			this._headerLbl.MaximumSize = new System.Drawing.Size(99999, 24);
			this._headerLbl.MinimumSize = new System.Drawing.Size(5, 24);
			this._headerLbl.Name = "_headerLbl";
			this._headerLbl.Padding = new System.Windows.Forms.Padding(2);
			this._headerLbl.Size = new System.Drawing.Size(419, 24);
			this._headerLbl.TabIndex = 0;
			this._headerLbl.TabStop = false;
			this._headerLbl.Text = "{0} Restore {1}";
			this._headerLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _nameLbl
			// 
			this._nameLbl.Location = new System.Drawing.Point(12, 28);
			this._nameLbl.Name = "_nameLbl";
			this._nameLbl.Size = new System.Drawing.Size(100, 23);
			this._nameLbl.TabIndex = 1;
			this._nameLbl.Text = "{0} Name:";
			this._nameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _name
			// 
			this._name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._name.Location = new System.Drawing.Point(130, 28);
			this._name.Name = "_name";
			this._name.Size = new System.Drawing.Size(277, 23);
			this._name.TabIndex = 1;
			this._name.Text = "label1";
			this._name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _backupLbl
			// 
			this._backupLbl.Location = new System.Drawing.Point(12, 51);
			this._backupLbl.Name = "_backupLbl";
			this._backupLbl.Size = new System.Drawing.Size(100, 23);
			this._backupLbl.TabIndex = 1;
			this._backupLbl.Text = "Restore Point:";
			this._backupLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _backup
			// 
			this._backup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._backup.Location = new System.Drawing.Point(130, 51);
			this._backup.Name = "_backup";
			this._backup.Size = new System.Drawing.Size(277, 23);
			this._backup.TabIndex = 1;
			this._backup.Text = "label1";
			this._backup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RestoreCompleteDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(419, 220);
			this.MinimumSize = new System.Drawing.Size(378, 247);
			this.Name = "RestoreCompleteDlg";
			this.Text = "Restore {0}";
			this.DialogBody.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private PelvaVio.Client.Common.UI.Controls.HeaderLabel _headerLbl;
		private System.Windows.Forms.Label _backup;
		private System.Windows.Forms.Label _backupLbl;
		private System.Windows.Forms.Label _name;
		private System.Windows.Forms.Label _nameLbl;
	}
}
