namespace PelvaVio.Client.ClientImport.UI.Panels
{
	partial class ImportOptionsPanel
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportOptionsPanel));
			this._dmsOptions = new System.Windows.Forms.Panel();
			this._includePasswordProtected = new System.Windows.Forms.CheckBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this._dmsFolder = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.headerLabel1 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
			this._serviceOptions = new System.Windows.Forms.Panel();
			this._offlinePanel2 = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.genPassword = new System.Windows.Forms.Button();
			this._password2 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this._password1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._offlinePanel1 = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this._targetFolder = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this._offlineMode = new System.Windows.Forms.CheckBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this._advFolderMapping = new System.Windows.Forms.Button();
			this.headerLabel2 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
			this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this._dmsOptions.SuspendLayout();
			this._serviceOptions.SuspendLayout();
			this._offlinePanel2.SuspendLayout();
			this._offlinePanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// _dmsOptions
			// 
			this._dmsOptions.Controls.Add(this._includePasswordProtected);
			this._dmsOptions.Controls.Add(this.btnBrowse);
			this._dmsOptions.Controls.Add(this._dmsFolder);
			this._dmsOptions.Controls.Add(this.label1);
			this._dmsOptions.Controls.Add(this.headerLabel1);
			this._dmsOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this._dmsOptions.Location = new System.Drawing.Point(0, 0);
			this._dmsOptions.Name = "_dmsOptions";
			this._dmsOptions.Size = new System.Drawing.Size(623, 103);
			this._dmsOptions.TabIndex = 0;
			this._dmsOptions.Visible = false;
			// 
			// _includePasswordProtected
			// 
			this._includePasswordProtected.AutoSize = true;
			this._includePasswordProtected.Location = new System.Drawing.Point(115, 70);
			this._includePasswordProtected.Name = "_includePasswordProtected";
			this._includePasswordProtected.Size = new System.Drawing.Size(190, 17);
			this._includePasswordProtected.TabIndex = 8;
			this._includePasswordProtected.Text = "Include password protected clients";
			this._includePasswordProtected.UseVisualStyleBackColor = true;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowse.Enabled = false;
			this.btnBrowse.Location = new System.Drawing.Point(532, 32);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.TabIndex = 7;
			this.btnBrowse.Text = "&Browse...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.PickDmsFolderClick);
			// 
			// _dmsFolder
			// 
			this._dmsFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._dmsFolder.Enabled = false;
			this._dmsFolder.Location = new System.Drawing.Point(115, 34);
			this._dmsFolder.Name = "_dmsFolder";
			this._dmsFolder.Size = new System.Drawing.Size(399, 20);
			this._dmsFolder.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(89, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "DMS Data &Folder";
			// 
			// headerLabel1
			// 
			this.headerLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.headerLabel1.ForeColor = System.Drawing.Color.FromArgb(51, 51, 153);
			this.headerLabel1.Location = new System.Drawing.Point(0, 0);
			this.headerLabel1.MaximumSize = new System.Drawing.Size(99999, 24);
			this.headerLabel1.MinimumSize = new System.Drawing.Size(5, 24);
			this.headerLabel1.Name = "headerLabel1";
			this.headerLabel1.Padding = new System.Windows.Forms.Padding(2);
			this.headerLabel1.Size = new System.Drawing.Size(623, 24);
			this.headerLabel1.TabIndex = 0;
			this.headerLabel1.TabStop = false;
			this.headerLabel1.Text = "Intuit DMS Options";
			this.headerLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.headerLabel1.WordWrap = true;
			// 
			// _serviceOptions
			// 
			this._serviceOptions.Controls.Add(this._offlinePanel2);
			this._serviceOptions.Controls.Add(this._offlinePanel1);
			this._serviceOptions.Controls.Add(this.panel1);
			this._serviceOptions.Controls.Add(this.panel3);
			this._serviceOptions.Controls.Add(this.headerLabel2);
			this._serviceOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this._serviceOptions.Location = new System.Drawing.Point(0, 103);
			this._serviceOptions.Name = "_serviceOptions";
			this._serviceOptions.Size = new System.Drawing.Size(623, 357);
			this._serviceOptions.TabIndex = 1;
			// 
			// _offlinePanel2
			// 
			this._offlinePanel2.Controls.Add(this.label5);
			this._offlinePanel2.Controls.Add(this.genPassword);
			this._offlinePanel2.Controls.Add(this._password2);
			this._offlinePanel2.Controls.Add(this.label3);
			this._offlinePanel2.Controls.Add(this._password1);
			this._offlinePanel2.Controls.Add(this.label2);
			this._offlinePanel2.Dock = System.Windows.Forms.DockStyle.Top;
			this._offlinePanel2.Location = new System.Drawing.Point(0, 184);
			this._offlinePanel2.Name = "_offlinePanel2";
			this._offlinePanel2.Size = new System.Drawing.Size(623, 143);
			this._offlinePanel2.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.Location = new System.Drawing.Point(3, 6);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(617, 65);
			this.label5.TabIndex = 1;
			this.label5.Text = resources.GetString("label5.Text");
			// 
			// genPassword
			// 
			this.genPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.genPassword.Location = new System.Drawing.Point(531, 74);
			this.genPassword.Name = "genPassword";
			this.genPassword.Size = new System.Drawing.Size(75, 23);
			this.genPassword.TabIndex = 4;
			this.genPassword.Text = "&Generate...";
			this.genPassword.UseVisualStyleBackColor = true;
			this.genPassword.Click += new System.EventHandler(this.GeneratePasswordClick);
			// 
			// _password2
			// 
			this._password2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._password2.Location = new System.Drawing.Point(114, 109);
			this._password2.Name = "_password2";
			this._password2.PasswordChar = '*';
			this._password2.Size = new System.Drawing.Size(399, 20);
			this._password2.TabIndex = 5;
			this._password2.TextChanged += new System.EventHandler(this.PasswordTextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 112);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(91, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "&Confirm Password";
			// 
			// _password1
			// 
			this._password1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._password1.Location = new System.Drawing.Point(114, 76);
			this._password1.Name = "_password1";
			this._password1.PasswordChar = '*';
			this._password1.Size = new System.Drawing.Size(399, 20);
			this._password1.TabIndex = 3;
			this._password1.TextChanged += new System.EventHandler(this.PasswordTextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 79);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "&Password Entry";
			// 
			// _offlinePanel1
			// 
			this._offlinePanel1.Controls.Add(this.button1);
			this._offlinePanel1.Controls.Add(this._targetFolder);
			this._offlinePanel1.Controls.Add(this.label4);
			this._offlinePanel1.Controls.Add(this.label6);
			this._offlinePanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this._offlinePanel1.Location = new System.Drawing.Point(0, 51);
			this._offlinePanel1.Name = "_offlinePanel1";
			this._offlinePanel1.Size = new System.Drawing.Size(623, 133);
			this._offlinePanel1.TabIndex = 6;
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(531, 97);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "&Browse...";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.PickOfflineFolderClick);
			// 
			// _targetFolder
			// 
			this._targetFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._targetFolder.Enabled = false;
			this._targetFolder.Location = new System.Drawing.Point(114, 99);
			this._targetFolder.Name = "_targetFolder";
			this._targetFolder.Size = new System.Drawing.Size(399, 20);
			this._targetFolder.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.Location = new System.Drawing.Point(3, 3);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(617, 91);
			this.label4.TabIndex = 1;
			this.label4.Text = resources.GetString("label4.Text");
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(7, 102);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(92, 13);
			this.label6.TabIndex = 2;
			this.label6.Text = "&Destination Folder";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._offlineMode);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(623, 27);
			this.panel1.TabIndex = 4;
			// 
			// _offlineMode
			// 
			this._offlineMode.AutoSize = true;
			this._offlineMode.Location = new System.Drawing.Point(12, 6);
			this._offlineMode.Name = "_offlineMode";
			this._offlineMode.Size = new System.Drawing.Size(141, 17);
			this._offlineMode.TabIndex = 3;
			this._offlineMode.Text = "Perform Offline Migration";
			this._offlineMode.UseVisualStyleBackColor = true;
			this._offlineMode.CheckedChanged += new System.EventHandler(this.OfflineModeChecked);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this._advFolderMapping);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 327);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(623, 30);
			this.panel3.TabIndex = 2;
			// 
			// _advFolderMapping
			// 
			this._advFolderMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._advFolderMapping.Location = new System.Drawing.Point(477, 4);
			this._advFolderMapping.Name = "_advFolderMapping";
			this._advFolderMapping.Size = new System.Drawing.Size(130, 23);
			this._advFolderMapping.TabIndex = 1;
			this._advFolderMapping.Text = "Advanced Mappings...";
			this._advFolderMapping.UseVisualStyleBackColor = true;
			this._advFolderMapping.Click += new System.EventHandler(this.ShowAdvancedFolderMapping);
			// 
			// headerLabel2
			// 
			this.headerLabel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.headerLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.headerLabel2.ForeColor = System.Drawing.Color.FromArgb(51, 51, 153);
			this.headerLabel2.Location = new System.Drawing.Point(0, 0);
			this.headerLabel2.MaximumSize = new System.Drawing.Size(99999, 24);
			this.headerLabel2.MinimumSize = new System.Drawing.Size(5, 24);
			this.headerLabel2.Name = "headerLabel2";
			this.headerLabel2.Padding = new System.Windows.Forms.Padding(2);
			this.headerLabel2.Size = new System.Drawing.Size(623, 24);
			this.headerLabel2.TabIndex = 0;
			this.headerLabel2.TabStop = false;
			this.headerLabel2.Text = "Services Options";
			this.headerLabel2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.headerLabel2.WordWrap = true;
			// 
			// folderBrowser
			// 
			this.folderBrowser.Description = "Select the destination folder for export";
			this.folderBrowser.RootFolder = System.Environment.SpecialFolder.MyComputer;
			// 
			// ImportOptionsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._serviceOptions);
			this.Controls.Add(this._dmsOptions);
			this.Name = "ImportOptionsPanel";
			this.Size = new System.Drawing.Size(623, 460);
			this._dmsOptions.ResumeLayout(false);
			this._dmsOptions.PerformLayout();
			this._serviceOptions.ResumeLayout(false);
			this._offlinePanel2.ResumeLayout(false);
			this._offlinePanel2.PerformLayout();
			this._offlinePanel1.ResumeLayout(false);
			this._offlinePanel1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel _dmsOptions;
		private PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel1;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.TextBox _dmsFolder;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox _includePasswordProtected;
		private System.Windows.Forms.Panel _serviceOptions;
		private PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button _advFolderMapping;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox _offlineMode;
		private System.Windows.Forms.Panel _offlinePanel2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button genPassword;
		private System.Windows.Forms.TextBox _password2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox _password1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel _offlinePanel1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox _targetFolder;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.FolderBrowserDialog folderBrowser;
	}
}
