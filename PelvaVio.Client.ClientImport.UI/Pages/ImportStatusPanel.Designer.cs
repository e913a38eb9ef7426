namespace PelvaVio.Client.ClientImport.UI.Pages
{
	partial class ImportStatusPanel
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportStatusPanel));
			this._images = new System.Windows.Forms.ImageList(this.components);
			this._worker = new System.ComponentModel.BackgroundWorker();
			this._results = new PelvaVio.Client.Common.UI.Controls.SortedListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this._contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this._progress = new PelvaVio.Client.Common.UI.Controls.ProgressPanel();
			this._errorMessage = new PelvaVio.Client.Common.UI.Controls.BannerWarning();
			this._actionPanel = new System.Windows.Forms.Panel();
			this._importOptions = new System.Windows.Forms.Button();
			this._importSelected = new System.Windows.Forms.Button();
			this._importAll = new System.Windows.Forms.Button();
			this._hdrPanel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this._titlePanel = new System.Windows.Forms.Panel();
			this._importTitle = new System.Windows.Forms.Label();
			this._limitedImportsContainer = new System.Windows.Forms.Panel();
			this._limitedImportsPanel = new System.Windows.Forms.Panel();
			this._limitedImportsLabel = new PelvaVio.Client.ClientImport.UI.GettingStarted.Controls.SmoothLinkLabel();
			this._limitedImportsIcon = new System.Windows.Forms.PictureBox();
			this._contextMenu.SuspendLayout();
			this._actionPanel.SuspendLayout();
			this._hdrPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this._titlePanel.SuspendLayout();
			this._limitedImportsContainer.SuspendLayout();
			this._limitedImportsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._limitedImportsIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// _images
			// 
			this._images.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this._images.ImageSize = new System.Drawing.Size(16, 16);
			this._images.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _worker
			// 
			this._worker.WorkerReportsProgress = true;
			this._worker.WorkerSupportsCancellation = true;
			this._worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._worker_DoWork);
			this._worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._worker_RunWorkerCompleted);
			// 
			// _results
			// 
			this._results.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader2,
				this.columnHeader5,
				this.columnHeader1,
				this.columnHeader3,
				this.columnHeader4});
			this._results.ContextMenuStrip = this._contextMenu;
			this._results.Dock = System.Windows.Forms.DockStyle.Fill;
			this._results.FullRowSelect = true;
			this._results.Location = new System.Drawing.Point(0, 137);
			this._results.Name = "_results";
			this._results.Size = new System.Drawing.Size(585, 180);
			this._results.SmallImageList = this._images;
			this._results.SortColumn = 0;
			this._results.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._results.TabIndex = 1;
			this._results.UseCompatibleStateImageBehavior = false;
			this._results.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Name";
			this.columnHeader2.Width = 200;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Type";
			this.columnHeader5.Width = 80;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Id";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Status";
			this.columnHeader3.Width = 80;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Message";
			this.columnHeader4.Width = 400;
			// 
			// _contextMenu
			// 
			this._contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripMenuItem4,
				this.toolStripMenuItem2});
			this._contextMenu.Name = "_contextMenu";
			this._contextMenu.Size = new System.Drawing.Size(165, 48);
			this._contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.PrepareMenu);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.toolStripMenuItem4.Size = new System.Drawing.Size(164, 22);
			this.toolStripMenuItem4.Text = "Select &All";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.SelectAll);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem2.Image")));
			this.toolStripMenuItem2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.toolStripMenuItem2.Size = new System.Drawing.Size(164, 22);
			this.toolStripMenuItem2.Text = "&Copy";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.Copy);
			// 
			// _progress
			// 
			this._progress.CancelText = "Cancel";
			this._progress.CancelVisible = true;
			this._progress.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._progress.Location = new System.Drawing.Point(0, 317);
			this._progress.Name = "_progress";
			this._progress.Size = new System.Drawing.Size(705, 77);
			this._progress.TabIndex = 0;
			// 
			// _errorMessage
			// 
			this._errorMessage.BackColor = System.Drawing.SystemColors.Control;
			this._errorMessage.Description = "For more information check the product logs or contact customer support.";
			this._errorMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._errorMessage.Location = new System.Drawing.Point(0, 394);
			this._errorMessage.MaximumSize = new System.Drawing.Size(32767, 60);
			this._errorMessage.MinimumSize = new System.Drawing.Size(50, 60);
			this._errorMessage.Name = "_errorMessage";
			this._errorMessage.Padding = new System.Windows.Forms.Padding(60, 3, 10, 3);
			this._errorMessage.Size = new System.Drawing.Size(705, 60);
			this._errorMessage.TabIndex = 3;
			this._errorMessage.Text = "One or more items failed to import correctly.";
			this._errorMessage.Visible = false;
			// 
			// _actionPanel
			// 
			this._actionPanel.Controls.Add(this._importOptions);
			this._actionPanel.Controls.Add(this._importSelected);
			this._actionPanel.Controls.Add(this._importAll);
			this._actionPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this._actionPanel.Enabled = false;
			this._actionPanel.Location = new System.Drawing.Point(585, 137);
			this._actionPanel.Name = "_actionPanel";
			this._actionPanel.Padding = new System.Windows.Forms.Padding(10, 0, 0, 10);
			this._actionPanel.Size = new System.Drawing.Size(120, 180);
			this._actionPanel.TabIndex = 4;
			// 
			// _importOptions
			// 
			this._importOptions.Location = new System.Drawing.Point(13, 58);
			this._importOptions.Name = "_importOptions";
			this._importOptions.Size = new System.Drawing.Size(107, 23);
			this._importOptions.TabIndex = 2;
			this._importOptions.Text = "&Options...";
			this._importOptions.UseVisualStyleBackColor = true;
			this._importOptions.Click += new System.EventHandler(this._importOptions_Click);
			// 
			// _importSelected
			// 
			this._importSelected.Location = new System.Drawing.Point(13, 29);
			this._importSelected.Name = "_importSelected";
			this._importSelected.Size = new System.Drawing.Size(107, 23);
			this._importSelected.TabIndex = 1;
			this._importSelected.Text = "Import &Selected";
			this._importSelected.UseVisualStyleBackColor = true;
			this._importSelected.Click += new System.EventHandler(this.OnImportSelected);
			// 
			// _importAll
			// 
			this._importAll.Location = new System.Drawing.Point(13, 0);
			this._importAll.Name = "_importAll";
			this._importAll.Size = new System.Drawing.Size(107, 23);
			this._importAll.TabIndex = 0;
			this._importAll.Text = "Import &All";
			this._importAll.UseVisualStyleBackColor = true;
			this._importAll.Click += new System.EventHandler(this.OnImportAll);
			// 
			// _hdrPanel
			// 
			this._hdrPanel.Controls.Add(this.panel1);
			this._hdrPanel.Controls.Add(this._titlePanel);
			this._hdrPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._hdrPanel.Location = new System.Drawing.Point(0, 0);
			this._hdrPanel.Name = "_hdrPanel";
			this._hdrPanel.Padding = new System.Windows.Forms.Padding(4);
			this._hdrPanel.Size = new System.Drawing.Size(705, 90);
			this._hdrPanel.TabIndex = 5;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(4, 59);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(697, 27);
			this.panel1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(697, 27);
			this.label1.TabIndex = 0;
			this.label1.Text = "Click Import All to the right to import all of the clients below into BelnoRen, or select specific clients and click Import Selected to import only the selected clients.";
			// 
			// _titlePanel
			// 
			this._titlePanel.Controls.Add(this._importTitle);
			this._titlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._titlePanel.Location = new System.Drawing.Point(4, 4);
			this._titlePanel.MaximumSize = new System.Drawing.Size(0, 55);
			this._titlePanel.Name = "_titlePanel";
			this._titlePanel.Size = new System.Drawing.Size(697, 55);
			this._titlePanel.TabIndex = 0;
			// 
			// _importTitle
			// 
			this._importTitle.Dock = System.Windows.Forms.DockStyle.Fill;
			this._importTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this._importTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
			this._importTitle.Location = new System.Drawing.Point(0, 0);
			this._importTitle.Name = "_importTitle";
			this._importTitle.Size = new System.Drawing.Size(697, 55);
			this._importTitle.TabIndex = 0;
			this._importTitle.Text = "_importTitle";
			// 
			// _limitedImportsContainer
			// 
			this._limitedImportsContainer.Controls.Add(this._limitedImportsPanel);
			this._limitedImportsContainer.Dock = System.Windows.Forms.DockStyle.Top;
			this._limitedImportsContainer.Location = new System.Drawing.Point(0, 90);
			this._limitedImportsContainer.Name = "_limitedImportsContainer";
			this._limitedImportsContainer.Size = new System.Drawing.Size(705, 47);
			this._limitedImportsContainer.TabIndex = 5;
			this._limitedImportsContainer.Visible = false;
			// 
			// _limitedImportsPanel
			// 
			this._limitedImportsPanel.BackColor = System.Drawing.SystemColors.Info;
			this._limitedImportsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._limitedImportsPanel.Controls.Add(this._limitedImportsLabel);
			this._limitedImportsPanel.Controls.Add(this._limitedImportsIcon);
			this._limitedImportsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._limitedImportsPanel.Location = new System.Drawing.Point(0, 0);
			this._limitedImportsPanel.Name = "_limitedImportsPanel";
			this._limitedImportsPanel.Padding = new System.Windows.Forms.Padding(4);
			this._limitedImportsPanel.Size = new System.Drawing.Size(705, 38);
			this._limitedImportsPanel.TabIndex = 5;
			// 
			// _limitedImportsLabel
			// 
			this._limitedImportsLabel.AutoSize = true;
			this._limitedImportsLabel.LinkArea = new System.Windows.Forms.LinkArea(69, 19);
			this._limitedImportsLabel.Location = new System.Drawing.Point(41, 13);
			this._limitedImportsLabel.Name = "_limitedImportsLabel";
			this._limitedImportsLabel.Size = new System.Drawing.Size(620, 17);
			this._limitedImportsLabel.TabIndex = 6;
			this._limitedImportsLabel.TabStop = true;
			this._limitedImportsLabel.Text = "Your current account plan allows a limited number of client imports. Purchase BelnoRen to unlock unlimited client imports.";
			this._limitedImportsLabel.UseCompatibleTextRendering = true;
			// 
			// _limitedImportsIcon
			// 
			this._limitedImportsIcon.Location = new System.Drawing.Point(20, 11);
			this._limitedImportsIcon.Name = "_limitedImportsIcon";
			this._limitedImportsIcon.Size = new System.Drawing.Size(16, 16);
			this._limitedImportsIcon.TabIndex = 5;
			this._limitedImportsIcon.TabStop = false;
			// 
			// ImportStatusPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._results);
			this.Controls.Add(this._actionPanel);
			this.Controls.Add(this._progress);
			this.Controls.Add(this._errorMessage);
			this.Controls.Add(this._limitedImportsContainer);
			this.Controls.Add(this._hdrPanel);
			this.Name = "ImportStatusPanel";
			this.Size = new System.Drawing.Size(705, 454);
			this._contextMenu.ResumeLayout(false);
			this._actionPanel.ResumeLayout(false);
			this._hdrPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this._titlePanel.ResumeLayout(false);
			this._limitedImportsContainer.ResumeLayout(false);
			this._limitedImportsPanel.ResumeLayout(false);
			this._limitedImportsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._limitedImportsIcon)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private PelvaVio.Client.Common.UI.Controls.ProgressPanel _progress;
		private PelvaVio.Client.Common.UI.Controls.SortedListView _results;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ImageList _images;
		private System.ComponentModel.BackgroundWorker _worker;
		private PelvaVio.Client.Common.UI.Controls.BannerWarning _errorMessage;
		private System.Windows.Forms.ContextMenuStrip _contextMenu;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.Panel _actionPanel;
		private System.Windows.Forms.Button _importOptions;
		private System.Windows.Forms.Button _importSelected;
		private System.Windows.Forms.Button _importAll;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Panel _hdrPanel;
		private System.Windows.Forms.Panel _limitedImportsPanel;
		private System.Windows.Forms.Panel _limitedImportsContainer;
		private System.Windows.Forms.PictureBox _limitedImportsIcon;
		private PelvaVio.Client.ClientImport.UI.GettingStarted.Controls.SmoothLinkLabel _limitedImportsLabel;
		private System.Windows.Forms.Panel _titlePanel;
		private System.Windows.Forms.Label _importTitle;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
	}
}
