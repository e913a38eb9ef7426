namespace PelvaVio.Client.Scanner.UI.Panels
{
	partial class ScanController
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ComboBox _sources;
		private PelvaVio.Client.Common.UI.Controls.ImageButton _scanNow;
		private System.Windows.Forms.Label _lblScanner;
		private System.Windows.Forms.CheckBox _duplex;
		private System.Windows.Forms.LinkLabel _settings;
		private System.Windows.Forms.CheckBox _useColor; 
		private PelvaVio.Client.Common.UI.Controls.ImageButton _browseBtn;
		private System.Windows.Forms.OpenFileDialog _ofd;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel _scanPanel;
		private System.Windows.Forms.Panel _browsePanel;
		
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
		private void InitializeComponent() {
			this._duplex = new System.Windows.Forms.CheckBox();
			this._settings = new System.Windows.Forms.LinkLabel();
			this._scanNow = new PelvaVio.Client.Common.UI.Controls.ImageButton();
			this._sources = new System.Windows.Forms.ComboBox();
			this._lblScanner = new System.Windows.Forms.Label();
			this._useColor = new System.Windows.Forms.CheckBox();
			this._browseBtn = new PelvaVio.Client.Common.UI.Controls.ImageButton();
			this._ofd = new System.Windows.Forms.OpenFileDialog();
			this.label1 = new System.Windows.Forms.Label();
			this._scanPanel = new System.Windows.Forms.Panel();
			this._browsePanel = new System.Windows.Forms.Panel();
			PelvaVio.Client.Common.UI.Controls.HeaderLabel scanHeaderLabel = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
			PelvaVio.Client.Common.UI.Controls.HeaderLabel addHeaderLabel = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
			this._scanPanel.SuspendLayout();
			this._browsePanel.SuspendLayout();
			this.SuspendLayout();
			scanHeaderLabel.Dock = System.Windows.Forms.DockStyle.Top;
			scanHeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			scanHeaderLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
			scanHeaderLabel.Location = new System.Drawing.Point(0, 0);
			scanHeaderLabel.MaximumSize = new System.Drawing.Size(99999, 24);
			scanHeaderLabel.MinimumSize = new System.Drawing.Size(5, 24);
			scanHeaderLabel.Name = "headerLabel1";
			scanHeaderLabel.Padding = new System.Windows.Forms.Padding(12, 2, 2, 2);
			scanHeaderLabel.Size = new System.Drawing.Size(380, 24);
			scanHeaderLabel.TabIndex = 0;
			scanHeaderLabel.TabStop = false;
			scanHeaderLabel.Text = "Scan Document";
			scanHeaderLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			scanHeaderLabel.WordWrap = true;
			addHeaderLabel.Dock = System.Windows.Forms.DockStyle.Top;
			addHeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			addHeaderLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
			addHeaderLabel.Location = new System.Drawing.Point(0, 0);
			addHeaderLabel.MaximumSize = new System.Drawing.Size(99999, 24);
			addHeaderLabel.MinimumSize = new System.Drawing.Size(5, 24);
			addHeaderLabel.Name = "headerLabel2";
			addHeaderLabel.Padding = new System.Windows.Forms.Padding(12, 2, 2, 2);
			addHeaderLabel.Size = new System.Drawing.Size(380, 24);
			addHeaderLabel.TabIndex = 6;
			addHeaderLabel.TabStop = false;
			addHeaderLabel.Text = "Add Existing Files";
			addHeaderLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			addHeaderLabel.WordWrap = true;
			// 
			// _duplex
			// 
			this._duplex.AutoSize = true;
			this._duplex.Location = new System.Drawing.Point(65, 80);
			this._duplex.Name = "_duplex";
			this._duplex.Size = new System.Drawing.Size(59, 17);
			this._duplex.TabIndex = 2;
			this._duplex.Text = "Duplex";
			this._duplex.UseVisualStyleBackColor = true;
			this._duplex.Visible = false;
			this._duplex.CheckedChanged += new System.EventHandler(this.DuplexCheckedChanged);
			// 
			// _settings
			// 
			this._settings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._settings.AutoSize = true;
			this._settings.Location = new System.Drawing.Point(211, 81);
			this._settings.Name = "_settings";
			this._settings.Size = new System.Drawing.Size(81, 13);
			this._settings.TabIndex = 3;
			this._settings.TabStop = true;
			this._settings.Text = "Other settings...";
			this._settings.Click += new System.EventHandler(this.SettingsClick);
			// 
			// _scanNow
			// 
			this._scanNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._scanNow.BackColor = System.Drawing.Color.Transparent;
			this._scanNow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this._scanNow.DialogResult = System.Windows.Forms.DialogResult.None;
			this._scanNow.Location = new System.Drawing.Point(298, 30);
			this._scanNow.Name = "_scanNow";
			this._scanNow.Size = new System.Drawing.Size(64, 64);
			this._scanNow.TabIndex = 4;
			this._scanNow.TabStop = false;
			this._scanNow.Click += new System.EventHandler(this.ScanNowClick);
			// 
			// _sources
			// 
			this._sources.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this._sources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._sources.FormattingEnabled = true;
			this._sources.Location = new System.Drawing.Point(9, 53);
			this._sources.Name = "_sources";
			this._sources.Size = new System.Drawing.Size(283, 21);
			this._sources.TabIndex = 1;
			// 
			// _lblScanner
			// 
			this._lblScanner.AutoSize = true;
			this._lblScanner.Location = new System.Drawing.Point(6, 37);
			this._lblScanner.Name = "_lblScanner";
			this._lblScanner.Size = new System.Drawing.Size(47, 13);
			this._lblScanner.TabIndex = 5;
			this._lblScanner.TabStop = true;
			this._lblScanner.Text = "Scanner";
			// 
			// _useColor
			// 
			this._useColor.AutoSize = true;
			this._useColor.Location = new System.Drawing.Point(9, 80);
			this._useColor.Name = "_useColor";
			this._useColor.Size = new System.Drawing.Size(50, 17);
			this._useColor.TabIndex = 2;
			this._useColor.Text = "Color";
			this._useColor.UseVisualStyleBackColor = true;
			this._useColor.CheckedChanged += new System.EventHandler(this.UseColorCheckedChanged);
			// 
			// _browseBtn
			// 
			this._browseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._browseBtn.BackColor = System.Drawing.Color.Transparent;
			this._browseBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this._browseBtn.DialogResult = System.Windows.Forms.DialogResult.None;
			this._browseBtn.Location = new System.Drawing.Point(298, 30);
			this._browseBtn.Name = "_browseBtn";
			this._browseBtn.Size = new System.Drawing.Size(64, 64);
			this._browseBtn.TabIndex = 4;
			this._browseBtn.TabStop = false;
			this._browseBtn.Click += new System.EventHandler(this.AddFiles);
			// 
			// _ofd
			// 
			this._ofd.Multiselect = true;
			this._ofd.Title = "Select the files to add";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(12, 31);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 63);
			this.label1.TabIndex = 7;
			this.label1.Text = "Click to browse for local PDF files or images to append to this document.  You ma" +
				"y also drop PDF and image files to the right to insert pages.";
			// 
			// _scanPanel
			// 
			this._scanPanel.Controls.Add(this._scanNow);
			this._scanPanel.Controls.Add(this._sources);
			this._scanPanel.Controls.Add(this._duplex);
			this._scanPanel.Controls.Add(this._lblScanner);
			this._scanPanel.Controls.Add(scanHeaderLabel);
			this._scanPanel.Controls.Add(this._useColor);
			this._scanPanel.Controls.Add(this._settings);
			this._scanPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._scanPanel.Location = new System.Drawing.Point(0, 0);
			this._scanPanel.Name = "_scanPanel";
			this._scanPanel.Size = new System.Drawing.Size(380, 120);
			this._scanPanel.TabIndex = 8;
			// 
			// _browsePanel
			// 
			this._browsePanel.Controls.Add(addHeaderLabel);
			this._browsePanel.Controls.Add(this._browseBtn);
			this._browsePanel.Controls.Add(this.label1);
			this._browsePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._browsePanel.Location = new System.Drawing.Point(0, 120);
			this._browsePanel.Name = "_browsePanel";
			this._browsePanel.Size = new System.Drawing.Size(380, 108);
			this._browsePanel.TabIndex = 9;
			// 
			// ScanController
			// 
			this.Controls.Add(this._browsePanel);
			this.Controls.Add(this._scanPanel);
			this.MaximumSize = new System.Drawing.Size(1000, 228);
			this.MinimumSize = new System.Drawing.Size(200, 228);
			this.Name = "ScanController";
			this.Size = new System.Drawing.Size(380, 228);
			this._scanPanel.ResumeLayout(false);
			this._scanPanel.PerformLayout();
			this._browsePanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
