namespace PelvaVio.Client.FileBackup.UI.Panels
{
	partial class BackupListPanel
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
			this.label2 = new System.Windows.Forms.Label();
			this._list = new System.Windows.Forms.ListView();
			this._hdrName = new System.Windows.Forms.ColumnHeader();
			this._hdrLast = new System.Windows.Forms.ColumnHeader();
			this._headerLbl = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
			this.label1 = new System.Windows.Forms.Label();
			this._notReadyPanel = new System.Windows.Forms.Panel();
			this._notReady = new System.Windows.Forms.Label();
			this._refresh = new System.Windows.Forms.LinkLabel();
			this._keepBackup = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this._backupName = new System.Windows.Forms.TextBox();
			this._notReadyPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Location = new System.Drawing.Point(2, 2);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(189, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "The following company files are in use:";
			// 
			// _list
			// 
			this._list.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._list.CheckBoxes = true;
			this._list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this._hdrName,
				this._hdrLast});
			this._list.FullRowSelect = true;
			this._list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this._list.HideSelection = false;
			this._list.Location = new System.Drawing.Point(12, 30);
			this._list.MultiSelect = false;
			this._list.Name = "_list";
			this._list.Size = new System.Drawing.Size(431, 105);
			this._list.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._list.TabIndex = 0;
			this._list.UseCompatibleStateImageBehavior = false;
			this._list.View = System.Windows.Forms.View.Details;
			this._list.Resize += new System.EventHandler(this._list_Resize);
			this._list.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._list_ItemChecked);
			// 
			// _hdrName
			// 
			this._hdrName.Text = "{0} Name";
			this._hdrName.Width = 120;
			// 
			// _hdrLast
			// 
			this._hdrLast.Text = "Last Backup";
			this._hdrLast.Width = 204;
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
			this._headerLbl.Size = new System.Drawing.Size(455, 24);
			this._headerLbl.TabIndex = 1;
			this._headerLbl.TabStop = false;
			this._headerLbl.Text = "Select {0} to Backup";
			this._headerLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(222, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(67, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Last Backup";
			// 
			// _notReadyPanel
			// 
			this._notReadyPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._notReadyPanel.Controls.Add(this._notReady);
			this._notReadyPanel.Controls.Add(this.label2);
			this._notReadyPanel.Location = new System.Drawing.Point(13, 180);
			this._notReadyPanel.Name = "_notReadyPanel";
			this._notReadyPanel.Padding = new System.Windows.Forms.Padding(2);
			this._notReadyPanel.Size = new System.Drawing.Size(430, 125);
			this._notReadyPanel.TabIndex = 3;
			// 
			// _notReady
			// 
			this._notReady.Dock = System.Windows.Forms.DockStyle.Fill;
			this._notReady.Location = new System.Drawing.Point(2, 15);
			this._notReady.Name = "_notReady";
			this._notReady.Padding = new System.Windows.Forms.Padding(20, 4, 0, 0);
			this._notReady.Size = new System.Drawing.Size(426, 108);
			this._notReady.TabIndex = 1;
			// 
			// _refresh
			// 
			this._refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._refresh.AutoSize = true;
			this._refresh.Location = new System.Drawing.Point(384, 138);
			this._refresh.Name = "_refresh";
			this._refresh.Size = new System.Drawing.Size(59, 13);
			this._refresh.TabIndex = 4;
			this._refresh.TabStop = true;
			this._refresh.Text = "Refresh list";
			this._refresh.Click += new System.EventHandler(this._refresh_Click);
			// 
			// _keepBackup
			// 
			this._keepBackup.AutoSize = true;
			this._keepBackup.Location = new System.Drawing.Point(18, 137);
			this._keepBackup.Name = "_keepBackup";
			this._keepBackup.Size = new System.Drawing.Size(87, 17);
			this._keepBackup.TabIndex = 5;
			this._keepBackup.Text = "Keep forever";
			this._keepBackup.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(35, 157);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(78, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Backup Name:";
			// 
			// _backupName
			// 
			this._backupName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._backupName.Location = new System.Drawing.Point(119, 154);
			this._backupName.Name = "_backupName";
			this._backupName.Size = new System.Drawing.Size(251, 20);
			this._backupName.TabIndex = 7;
			// 
			// BackupListPanel
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this._backupName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._keepBackup);
			this.Controls.Add(this._refresh);
			this.Controls.Add(this._notReadyPanel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._headerLbl);
			this.Controls.Add(this._list);
			this.Name = "BackupListPanel";
			this.Size = new System.Drawing.Size(455, 308);
			this._notReadyPanel.ResumeLayout(false);
			this._notReadyPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ListView _list;
		private PelvaVio.Client.Common.UI.Controls.HeaderLabel _headerLbl;
		private System.Windows.Forms.ColumnHeader _hdrName;
		private System.Windows.Forms.ColumnHeader _hdrLast;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel _notReadyPanel;
		private System.Windows.Forms.Label _notReady;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.LinkLabel _refresh;
		private System.Windows.Forms.CheckBox _keepBackup;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox _backupName;
	}
}
