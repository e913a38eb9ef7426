namespace PelvaVio.Client.ClientImport.UI.Pages
{
    partial class SelectImportSource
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
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lbSource = new System.Windows.Forms.ListBox();
            this._lbTarget = new System.Windows.Forms.ListBox();
            this.headerLabel1 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            this.headerSubLabel1 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            this.groupBoxDestination = new System.Windows.Forms.Panel();
            this._noValidAccount = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this._warn16 = new System.Windows.Forms.PictureBox();
            this._accountBound = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this._infoPicture = new System.Windows.Forms.PictureBox();
            this.headerLabel2 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            this._sourceFilePanel = new System.Windows.Forms.Panel();
            this._sourceFolderPanel = new System.Windows.Forms.Panel();
            this.btnFileBrowse = new System.Windows.Forms.Button();
            this.btnFolderBrowse = new System.Windows.Forms.Button();
            this._sourceFile = new System.Windows.Forms.TextBox();
            this._sourceFolder = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.headerLabel3 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            this.headerLabel4 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            this.groupBoxDestination.SuspendLayout();
            this._noValidAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._warn16)).BeginInit();
            this._accountBound.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._infoPicture)).BeginInit();
            this._sourceFolderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbSource
            // 
            this._lbSource.Dock = System.Windows.Forms.DockStyle.Top;
            this._lbSource.FormattingEnabled = true;
            this._lbSource.IntegralHeight = false;
            this._lbSource.ItemHeight = 16;
            this._lbSource.Location = new System.Drawing.Point(13, 60);
            this._lbSource.Margin = new System.Windows.Forms.Padding(4);
            this._lbSource.Name = "_lbSource";
            this._lbSource.Size = new System.Drawing.Size(954, 141);
            this._lbSource.Sorted = true;
            this._lbSource.TabIndex = 1;
            this._lbSource.SelectedIndexChanged += new System.EventHandler(this._lbSource_SelectedIndexChanged);
            // 
            // _lbTarget
            // 
            this._lbTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbTarget.FormattingEnabled = true;
            this._lbTarget.IntegralHeight = false;
            this._lbTarget.ItemHeight = 16;
            this._lbTarget.Location = new System.Drawing.Point(0, 36);
            this._lbTarget.Margin = new System.Windows.Forms.Padding(4);
            this._lbTarget.Name = "_lbTarget";
            this._lbTarget.Size = new System.Drawing.Size(954, 165);
            this._lbTarget.Sorted = true;
            this._lbTarget.TabIndex = 1;
            this._lbTarget.SelectedIndexChanged += new System.EventHandler(this._lbTarget_SelectedIndexChanged);
            // 
            // headerLabel1
            // 
            this.headerLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.headerLabel1.ForeColor = System.Drawing.Color.Black;
            this.headerLabel1.Location = new System.Drawing.Point(13, 36);
            this.headerLabel1.Margin = new System.Windows.Forms.Padding(4);
            this.headerLabel1.MaximumSize = new System.Drawing.Size(99999, 24);
            this.headerLabel1.MinimumSize = new System.Drawing.Size(5, 24);
            this.headerLabel1.Name = "headerLabel1";
            this.headerLabel1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.headerLabel1.Size = new System.Drawing.Size(954, 24);
            this.headerLabel1.TabIndex = 2;
            this.headerLabel1.TabStop = false;
            this.headerLabel1.Text = "Note: For DMS users, import from latest tax application, then click Previous and import from DMS";
            this.headerLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.headerLabel1.WordWrap = true;
            // 
            // headerSubLabel1
            // 
            this.headerSubLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerSubLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.headerSubLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.headerSubLabel1.Location = new System.Drawing.Point(13, 12);
            this.headerSubLabel1.Margin = new System.Windows.Forms.Padding(4);
            this.headerSubLabel1.MaximumSize = new System.Drawing.Size(99999, 24);
            this.headerSubLabel1.MinimumSize = new System.Drawing.Size(5, 24);
            this.headerSubLabel1.Name = "headerSubLabel1";
            this.headerSubLabel1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.headerSubLabel1.Size = new System.Drawing.Size(954, 24);
            this.headerSubLabel1.TabIndex = 2;
            this.headerSubLabel1.TabStop = false;
            this.headerSubLabel1.Text = "Select the source to import from:";
            this.headerSubLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.headerSubLabel1.WordWrap = true;
            // 
            // groupBoxDestination
            // 
            this.groupBoxDestination.Controls.Add(this._lbTarget);
            this.groupBoxDestination.Controls.Add(this._noValidAccount);
            this.groupBoxDestination.Controls.Add(this._accountBound);
            this.groupBoxDestination.Controls.Add(this.headerLabel2);
            this.groupBoxDestination.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDestination.Location = new System.Drawing.Point(13, 288);
            this.groupBoxDestination.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxDestination.Name = "groupBoxDestination";
            this.groupBoxDestination.Padding = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this.groupBoxDestination.Size = new System.Drawing.Size(954, 293);
            this.groupBoxDestination.TabIndex = 4;
            // 
            // _noValidAccount
            // 
            this._noValidAccount.BackColor = System.Drawing.SystemColors.Info;
            this._noValidAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._noValidAccount.Controls.Add(this.label2);
            this._noValidAccount.Controls.Add(this._warn16);
            this._noValidAccount.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._noValidAccount.Location = new System.Drawing.Point(0, 201);
            this._noValidAccount.Margin = new System.Windows.Forms.Padding(4);
            this._noValidAccount.Name = "_noValidAccount";
            this._noValidAccount.Size = new System.Drawing.Size(954, 46);
            this._noValidAccount.TabIndex = 6;
            this._noValidAccount.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(55, 15);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(574, 17);
            this.label2.TabIndex = 5;
            this.label2.Text = "The current BelnoRen user does not have sufficient access to a supported account type.";
            // 
            // _warn16
            // 
            this._warn16.Location = new System.Drawing.Point(27, 14);
            this._warn16.Margin = new System.Windows.Forms.Padding(4);
            this._warn16.Name = "_warn16";
            this._warn16.Size = new System.Drawing.Size(21, 20);
            this._warn16.TabIndex = 4;
            this._warn16.TabStop = false;
            // 
            // _accountBound
            // 
            this._accountBound.BackColor = System.Drawing.SystemColors.Info;
            this._accountBound.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._accountBound.Controls.Add(this.label1);
            this._accountBound.Controls.Add(this._infoPicture);
            this._accountBound.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._accountBound.Location = new System.Drawing.Point(0, 247);
            this._accountBound.Margin = new System.Windows.Forms.Padding(4);
            this._accountBound.Name = "_accountBound";
            this._accountBound.Size = new System.Drawing.Size(954, 46);
            this._accountBound.TabIndex = 5;
            this._accountBound.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 15);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(495, 17);
            this.label1.TabIndex = 5;
            this.label1.Text = "The product selected is bound to the account above and cannot be changed.";
            // 
            // _infoPicture
            // 
            this._infoPicture.Location = new System.Drawing.Point(27, 14);
            this._infoPicture.Margin = new System.Windows.Forms.Padding(4);
            this._infoPicture.Name = "_infoPicture";
            this._infoPicture.Size = new System.Drawing.Size(21, 20);
            this._infoPicture.TabIndex = 4;
            this._infoPicture.TabStop = false;
            // 
            // headerLabel2
            // 
            this.headerLabel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.headerLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.headerLabel2.Location = new System.Drawing.Point(0, 12);
            this.headerLabel2.Margin = new System.Windows.Forms.Padding(4);
            this.headerLabel2.MaximumSize = new System.Drawing.Size(99999, 24);
            this.headerLabel2.MinimumSize = new System.Drawing.Size(5, 24);
            this.headerLabel2.Name = "headerLabel2";
            this.headerLabel2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.headerLabel2.Size = new System.Drawing.Size(954, 24);
            this.headerLabel2.TabIndex = 2;
            this.headerLabel2.TabStop = false;
            this.headerLabel2.Text = "Select the BelnoRen account to import to:";
            this.headerLabel2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.headerLabel2.WordWrap = true;
            // 
            // _sourceFilePanel
            // 
            this._sourceFilePanel.Controls.Add(this.btnFileBrowse);
            this._sourceFilePanel.Controls.Add(this._sourceFile);
            this._sourceFilePanel.Controls.Add(this.label4);
            this._sourceFilePanel.Controls.Add(this.headerLabel4);
            this._sourceFilePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._sourceFilePanel.Location = new System.Drawing.Point(13, 201);
            this._sourceFilePanel.Margin = new System.Windows.Forms.Padding(4);
            this._sourceFilePanel.Name = "_sourceFilePanel";
            this._sourceFilePanel.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this._sourceFilePanel.Size = new System.Drawing.Size(954, 87);
            this._sourceFilePanel.TabIndex = 5;
            this._sourceFilePanel.Visible = false;
            // 
            // _sourceFolderPanel
            // 
            this._sourceFolderPanel.Controls.Add(this.btnFolderBrowse);
            this._sourceFolderPanel.Controls.Add(this._sourceFolder);
            this._sourceFolderPanel.Controls.Add(this.label3);
            this._sourceFolderPanel.Controls.Add(this.headerLabel3);
            this._sourceFolderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._sourceFolderPanel.Location = new System.Drawing.Point(13, 201);
            this._sourceFolderPanel.Margin = new System.Windows.Forms.Padding(4);
            this._sourceFolderPanel.Name = "_sourceFolderPanel";
            this._sourceFolderPanel.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this._sourceFolderPanel.Size = new System.Drawing.Size(954, 87);
            this._sourceFolderPanel.TabIndex = 5;
            this._sourceFolderPanel.Visible = false;
            // 
            // btnFileBrowse
            // 
            this.btnFileBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFileBrowse.Location = new System.Drawing.Point(854, 54);
            this.btnFileBrowse.Margin = new System.Windows.Forms.Padding(4);
            this.btnFileBrowse.Name = "btnFileBrowse";
            this.btnFileBrowse.Size = new System.Drawing.Size(100, 28);
            this.btnFileBrowse.TabIndex = 10;
            this.btnFileBrowse.Text = "&Browse...";
            this.btnFileBrowse.UseVisualStyleBackColor = true;
            this.btnFileBrowse.Click += new System.EventHandler(this.btnFileBrowse_Click);
            // 
            // btnFolderBrowse
            // 
            this.btnFolderBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderBrowse.Location = new System.Drawing.Point(854, 54);
            this.btnFolderBrowse.Margin = new System.Windows.Forms.Padding(4);
            this.btnFolderBrowse.Name = "btnFolderBrowse";
            this.btnFolderBrowse.Size = new System.Drawing.Size(100, 28);
            this.btnFolderBrowse.TabIndex = 10;
            this.btnFolderBrowse.Text = "&Browse...";
            this.btnFolderBrowse.UseVisualStyleBackColor = true;
            this.btnFolderBrowse.Click += new System.EventHandler(this.btnFolderBrowse_Click);
            // 
            // _sourceFile
            // 
            this._sourceFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._sourceFile.Enabled = false;
            this._sourceFile.Location = new System.Drawing.Point(112, 57);
            this._sourceFile.Margin = new System.Windows.Forms.Padding(4);
            this._sourceFile.Name = "_sourceFile";
            this._sourceFile.Size = new System.Drawing.Size(722, 22);
            this._sourceFile.TabIndex = 9;
            // 
            // _sourceFolder
            // 
            this._sourceFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._sourceFolder.Enabled = false;
            this._sourceFolder.Location = new System.Drawing.Point(112, 57);
            this._sourceFolder.Margin = new System.Windows.Forms.Padding(4);
            this._sourceFolder.Name = "_sourceFolder";
            this._sourceFolder.Size = new System.Drawing.Size(722, 22);
            this._sourceFolder.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 60);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 17);
            this.label3.TabIndex = 8;
            this.label3.Text = "Source &Folder";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 60);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 17);
            this.label4.TabIndex = 8;
            this.label4.Text = "Source &File";
            // 
            // headerLabel3
            // 
            this.headerLabel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.headerLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.headerLabel3.Location = new System.Drawing.Point(0, 20);
            this.headerLabel3.Margin = new System.Windows.Forms.Padding(4);
            this.headerLabel3.MaximumSize = new System.Drawing.Size(99999, 24);
            this.headerLabel3.MinimumSize = new System.Drawing.Size(5, 24);
            this.headerLabel3.Name = "headerLabel3";
            this.headerLabel3.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.headerLabel3.Size = new System.Drawing.Size(954, 24);
            this.headerLabel3.TabIndex = 3;
            this.headerLabel3.TabStop = false;
            this.headerLabel3.Text = "Select the desired source folder:";
            this.headerLabel3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.headerLabel3.WordWrap = true;
            // 
            // headerLabel4
            // 
            this.headerLabel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.headerLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.headerLabel4.Location = new System.Drawing.Point(0, 20);
            this.headerLabel4.Margin = new System.Windows.Forms.Padding(4);
            this.headerLabel4.MaximumSize = new System.Drawing.Size(99999, 24);
            this.headerLabel4.MinimumSize = new System.Drawing.Size(5, 24);
            this.headerLabel4.Name = "headerLabel4";
            this.headerLabel4.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.headerLabel4.Size = new System.Drawing.Size(954, 24);
            this.headerLabel4.TabIndex = 3;
            this.headerLabel4.TabStop = false;
            this.headerLabel4.Text = "Select the desired source file:";
            this.headerLabel4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.headerLabel4.WordWrap = true;
            // 
            // SelectImportSource
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxDestination);
            this.Controls.Add(this._sourceFilePanel);
            this.Controls.Add(this._sourceFolderPanel);
            this.Controls.Add(this._lbSource);
            this.Controls.Add(this.headerLabel1);
            this.Controls.Add(this.headerSubLabel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SelectImportSource";
            this.Padding = new System.Windows.Forms.Padding(13, 12, 13, 12);
            this.Size = new System.Drawing.Size(980, 593);
            this.groupBoxDestination.ResumeLayout(false);
            this._noValidAccount.ResumeLayout(false);
            this._noValidAccount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._warn16)).EndInit();
            this._accountBound.ResumeLayout(false);
            this._accountBound.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._infoPicture)).EndInit();
            this._sourceFilePanel.ResumeLayout(false);
            this._sourceFilePanel.PerformLayout();
            this._sourceFolderPanel.ResumeLayout(false);
            this._sourceFolderPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox _lbSource;
        private System.Windows.Forms.ListBox _lbTarget;
        private PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel1;
        private PelvaVio.Client.Common.UI.Controls.HeaderLabel headerSubLabel1;
        private System.Windows.Forms.Panel groupBoxDestination;
        private PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel2;
        private System.Windows.Forms.PictureBox _infoPicture;
        private System.Windows.Forms.Panel _accountBound;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel _noValidAccount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox _warn16;
        private System.Windows.Forms.Panel _sourceFilePanel;
        private System.Windows.Forms.Panel _sourceFolderPanel;
        private System.Windows.Forms.Button btnFileBrowse;
        private System.Windows.Forms.Button btnFolderBrowse;
        private System.Windows.Forms.TextBox _sourceFile;
        private System.Windows.Forms.TextBox _sourceFolder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel3;
        private PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel4;
    }
}
