/*
 * Hosts a panel with three ways to bring in a document: scan from a device supplied by the scan
 * controller, pick files from disk, or browse an inbox. The control does no scanning or uploading
 * itself; it checks the input and raises OnScanNow, OnUploadFile, OnUploadFiles or OnBrowseInbox
 * for its owner to handle. Once the window handle exists, it fills the scanner list, restores the
 * last used scanner from name/value storage, and only then starts listening for selection changes.
 * The Color and Duplex boxes mirror the selected scanner's options and write changes back to them.
 */
namespace PelvaVio.Client.SDK.Dialogs.Panels.Scanning
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    using PelvaVio.Client.Artwork;
    using PelvaVio.Client.Scanner.Interfaces;
    using PelvaVio.Client.SDK.Dialogs.Controls;
    using PelvaVio.Client.SDK.Dialogs.Events;
    using PelvaVio.Client.SDK.Dialogs.Serialization;
    using PelvaVio.Client.SDK.Dialogs.Serialization.StorageClasses;
    using PelvaVio.Client.SDK.Dialogs.Utilities;
    using PelvaVio.Core;
    using PelvaVio.Core.Log;

    internal class ScanControl : UserControl
    {
        #region Fields

        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Upper limit in bytes for a picked file: 2147483648 is 2^31. A file whose length is above
        /// this is rejected, while a file of exactly this size passes.
        /// </summary>
        private const long MaxFileSize = 2147483648L; // 2 gig
        /// <summary>
        /// Static, so every ScanControl instance shares the folder that the file dialog opens in.
        /// After each accepted pick it moves to the folder of the chosen file.
        /// </summary>
        private static string _startDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <summary>
        /// Holds the last-used scanner name, read and written through LastScanner.
        /// </summary>
        private readonly INameValueStore _storage;

        #endregion

        #region Controls

        private ComboBox _sources;
        private ImageButton _scanNow;
        private Label _lblScanner;
        private Label _rdoFile;
        private Label _txtFilePath;
        private ImageButton _btnFilePicker;
        private CheckBox _duplex;
        private LinkLabel _settings;
        private CheckBox _useColor;
        private Label _lblBrowseInbox;
        private ImageButton _btnInboxItemPicker;

        #endregion

        #region Events

        /// <summary>
        /// Each event is raised directly and is not checked for subscribers first, so the owner
        /// attaches handlers before the user can click.
        /// </summary>
        public event ScanNowEventHandler OnScanNow;
        public event UploadFileEventHandler OnUploadFile;
        public event UploadFilesEventHandler OnUploadFiles;
        public event EventHandler OnBrowseInbox;

        #endregion

        #region Constructors

        /// <summary>
        /// Without an argument the inbox button is enabled.
        /// </summary>
        public ScanControl()
            : this(true)
        {
            
        }

        public ScanControl(bool allowInbox)
        {
            _storage = new RegistryStorage();

            // Must run before HandleInboxState and the SetImages calls, because those use the
            // controls created here.
            InitializeComponent();

            HandleInboxState(allowInbox);

            _scanNow.SetImages(
                ClientArtwork.btn_scan_64,
                ClientArtwork.btn_scan_64_down,
                ClientArtwork.btn_scan_64_hot,
                ClientArtwork.btn_scan_64_dis
                );

            _btnFilePicker.SetImages(
                ClientArtwork.btn_browse_64,
                ClientArtwork.btn_browse_64_down,
                ClientArtwork.btn_browse_64_hot,
                ClientArtwork.btn_browse_64_dis
                );

            _txtFilePath.Text = Resources.ClickBrowseMessage;
            _txtFilePath.BorderStyle = BorderStyle.None;

            // Scanner discovery waits for the handle so that BeginInvoke can later be used to post
            // the first selection sync.
            HandleCreated += ScanControl_HandleCreated;
        }

        /// <summary>
        /// The inbox label and button are always visible; allowInbox only sets whether they are
        /// enabled, and they then show the disabled image.
        /// </summary>
        private void HandleInboxState(bool allowInbox)
        {
            _lblBrowseInbox.Visible = _btnInboxItemPicker.Visible = true;

            _btnInboxItemPicker.Enabled = allowInbox;
            _lblBrowseInbox.Enabled = allowInbox;

            _lblBrowseInbox.Text = Resources.BrowseInboxText;

            _btnInboxItemPicker.SetImages(
                ClientArtwork.btn_browse_inbox_64,
                ClientArtwork.btn_browse_inbox_64_down,
                ClientArtwork.btn_browse_inbox_64_hot,
                ClientArtwork.btn_browse_inbox_64_dis
            );
        }

        #endregion

        /// <summary>
        /// Keyed by the runtime type's full name, so a subclass keeps its own remembered scanner.
        /// Returns null when the store has no value.
        /// </summary>
        protected string LastScanner
        {
            get
            {
                string value;
                if(_storage.Read(GetType().FullName, "LastScanner", out value))
                {
                    return value;  
                }
                return null;
            }
            set
            {
                _storage.Write(GetType().FullName, "LastScanner", value);
            }
        }

        #region Event Overrides

        private void ScanControl_HandleCreated(object sender, EventArgs e)
        {
            if(DesignMode)
            {
                return;
            }

            var controller = ServiceManager.Instance.Get<IScanController>();
            var sources = new List<IScanSource>(controller.Devices);
            if (sources.Count > 0)
            {
                // Binding a data source selects its first item. Resetting to -1 means a scanner
                // ends up selected only if it matches the stored name.
                _sources.DataSource = sources;
                _sources.SelectedIndex = -1;

                try
                {
                    // Matching is by exact Name. If no device has that name, nothing stays
                    // selected and the user has to pick one.
                    var lastScanner = LastScanner;
                    foreach (var source in sources)
                    {
                        if (lastScanner == source.Name)
                        {
                            _sources.SelectedItem = source;
                            break;
                        }
                    }
                }
                catch (Exception x)
                {
                    Logger.Warn(x);
                }

                // Subscribed only after the restore, so restoring the selection does not write
                // LastScanner back or sync the checkboxes inside the loop.
                _sources.SelectedIndexChanged += SourcesSelectedIndexChanged;

                if (_sources.SelectedIndex >= 0)
                {
                    // Runs the sync handler once on the UI thread after this handler returns, so
                    // the checkboxes reflect the restored scanner.
                    BeginInvoke(new EventHandler(SourcesSelectedIndexChanged), new[] { sender, e });
                }
            }
            else
            {
                // With no devices, everything scanner-related is disabled and only the file and
                // inbox paths stay usable.
                _scanNow.Enabled = false;
                _sources.Enabled = false;
                _lblScanner.Enabled = false;
                _settings.Enabled = false;
                _useColor.Enabled = false;
                _duplex.Enabled = false;

                // The placeholder is a string, so SelectedScanner (an "as" cast) yields null, and
                // each scanner handler does nothing.
                _sources.Items.Add(Resources.NoScannerFound);
                _sources.SelectedIndex = 0;
            }
        }

        #endregion

        /// <summary>
        /// Null when nothing is selected or when the list holds the no-scanner placeholder.
        /// </summary>
        private IScanSource SelectedScanner
        {
            get
            {
                return _sources.SelectedItem as IScanSource;
            }
        }

        #region Control Events

        /// <summary>
        /// Saves the chosen scanner's name and pulls its options into the checkboxes. Setting
        /// Checked fires the CheckedChanged handlers, but they write nothing when the option
        /// already matches.
        /// </summary>
        private void SourcesSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if(SelectedScanner != null)
                {
                    LastScanner = SelectedScanner.Name;
                    
                    // Options.PixelType 2 is the value that this control treats as colour.
                    _useColor.Checked = (SelectedScanner.Options.PixelType == 2);

                    // A Duplex value of 0 hides the box. Its Checked state is only refreshed while
                    // it is visible.
                    _duplex.Visible = (SelectedScanner.Options.Duplex != 0);

                    if(_duplex.Visible)
                    {
                        _duplex.Checked = SelectedScanner.Options.DuplexEnabled;
                    }
                }
            }
            catch (Exception x)
            {
                Logger.Warn(x);
            }
        }

        /// <summary>
        /// The options dialog gets the scanner itself, so it can change the options directly.
        /// </summary>
        private void SettingsClick(object sender, EventArgs e)
        {
            using (new DialogActivity(_settings))
            {
                if (SelectedScanner != null)
                {
                    var dlg = new ScanOptionsDlg(SelectedScanner);
                    dlg.ShowDialog(this);
                    // Re-syncs the checkboxes with any options the dialog changed.
                    SourcesSelectedIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Example: checked with PixelType 2 writes nothing; unchecked with PixelType 2 writes 1;
        /// unchecked with any other value leaves it as it is.
        /// </summary>
        private void UseColorCheckedChanged(object sender, EventArgs e)
        {
            var scanner = SelectedScanner;
            using (new DialogActivity(_useColor))
            {
                if (scanner != null)
                {
                    if (_useColor.Checked && (scanner.Options.PixelType != 2))
                    {
                        scanner.Options.PixelType = 2;
                    }
                    else if (!_useColor.Checked && (scanner.Options.PixelType == 2))
                    {
                        scanner.Options.PixelType = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Writes straight through to the scanner's options; nothing is stored locally.
        /// </summary>
        private void DuplexCheckedChanged(object sender, EventArgs e)
        {
            var scanner = SelectedScanner;
            using (new DialogActivity(_duplex))
            {
                if (scanner != null)
                {
                    scanner.Options.DuplexEnabled = _duplex.Checked;
                }
            }
        }

        /// <summary>
        /// Abort and cancel exceptions from the scan handler end the click silently. Any other
        /// exception goes to the shared error handler.
        /// </summary>
        private void ScanNowClick(object sender, EventArgs e)
        {
            try
            {
                if (SelectedScanner != null)
                {
                    // The whole control stays disabled while the OnScanNow handlers run, which
                    // blocks repeated clicks. The finally block turns it back on on every path.
                    Enabled = false;
                    var args = new ScanNowEventArgs(SelectedScanner);
                    OnScanNow(this, args);
                }
            }
            catch (OperationAbortedException) { }
            catch (OperationCanceledException) { }
            catch (ThreadAbortException) { }
            catch (Exception x)
            {
                ExceptionHandling.Instance.OnError(x);
            }
            finally
            {
                Enabled = true;   
            }
        }

        /// <summary>
        /// Lets the user pick one or more files. It checks every file first and rejects the whole
        /// batch on the first bad one.
        /// </summary>
        private void OpenFileClick(object sender, EventArgs e)
        {
            try
            {
                string initialFile = _txtFilePath.Text;

                // The placeholder prompt text is not a real path, so it is not offered as the
                // initial file name.
                if (Resources.ClickBrowseMessage == initialFile)
                {
                    initialFile = null;
                }

                using (new DialogActivity(_btnFilePicker))
                {
                    using (var dlg = new OpenFileDialog())
                    {
                        dlg.Title = Resources.SelectFileUploadTitle;
                        dlg.ShowReadOnly = false;
                        dlg.Multiselect = true;
                        dlg.InitialDirectory = _startDir;
                        if (initialFile != null)
                        {
                            dlg.FileName = initialFile;
                        }
                        dlg.Filter = "All Files|*.*";
                        dlg.FilterIndex = 0;
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            // FileName holds the first selected file, so the next dialog opens in
                            // that file's folder.
                            _startDir = Path.GetDirectoryName(dlg.FileName);

                            string[] files = dlg.FileNames;
                            foreach (string filePath in files)
                            {
                                var info = new FileInfo(filePath);
                                // Files that are missing or empty are refused.
                                if (!info.Exists || info.Length == 0)
                                {
                                    MessageBox.Show(this, Resources.InvalidFileNameText(filePath), Resources.InvalidFileNameTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    // Returning here means no file from the selection is uploaded,
                                    // not even the ones that already passed.
                                    return;
                                }

                                if (info.Length > MaxFileSize)
                                {
                                    MessageBox.Show(this, Resources.FileTooLong(filePath), Resources.FileTooLongTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    return;
                                }
                            }

                            // A single file goes through UploadFile, which also shows its path.
                            // Several files raise OnUploadFiles, and the path label is left
                            // unchanged.
                            if (files.Length == 1)
                            {
                                UploadFile(new UploadFileEventArgs(files[0]));
                            }
                            else
                            {
                                OnUploadFiles(this, new UploadFilesEventArgs(files));
                            }
                        }
                    }
                }
            }
            catch (OperationAbortedException) { }
            catch (OperationCanceledException) { }
            catch (ThreadAbortException) { }
            catch (Exception x)
            {
                ExceptionHandling.Instance.OnError(x);
            }
        }

        #endregion

        /// <summary>
        /// Programmatic call for those that want to go around the scanner and 
        /// load in a file. 
        /// </summary>
        /// <param name="args"></param>
        public void UploadFile(UploadFileEventArgs args)
        {
            // Enables the path label, which starts disabled, once a real path is shown.
            _txtFilePath.Text = args.FilePath;
            _txtFilePath.Enabled = true;
            using (new DialogActivity(_btnFilePicker))
            {
                OnUploadFile(this, args);
            }
        }

        private void BtnInboxItemPickerClick(object sender, EventArgs e)
        {
            using (new DialogActivity(_btnInboxItemPicker))
            {
                // Passes on the button's own sender and event args, not this control.
                OnBrowseInbox(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        /// <summary>
        /// Builds and lays out the child controls. Duplex starts hidden and the path label starts
        /// disabled until scanner options or an upload change them. The header label is kept only
        /// in Controls, with no field of its own.
        /// </summary>
        private void InitializeComponent()
        {
            this._duplex = new System.Windows.Forms.CheckBox();
            this._settings = new System.Windows.Forms.LinkLabel();
            this._scanNow = new ImageButton();
            this._sources = new System.Windows.Forms.ComboBox();
            this._lblScanner = new System.Windows.Forms.Label();
            this._rdoFile = new System.Windows.Forms.Label();
            this._txtFilePath = new System.Windows.Forms.Label();
            this._btnFilePicker = new ImageButton();
            this._useColor = new System.Windows.Forms.CheckBox();
            this._lblBrowseInbox = new System.Windows.Forms.Label();
            this._btnInboxItemPicker = new ImageButton();
            HeaderLabel label = new HeaderLabel();

            this.SuspendLayout();
            // 
            // headerLabel1
            // 
            label.Dock = System.Windows.Forms.DockStyle.Top;
            label.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            label.Location = new System.Drawing.Point(0, 0);
            label.MaximumSize = new System.Drawing.Size(99999, 24);
            label.MinimumSize = new System.Drawing.Size(5, 24);
            label.Name = "headerLabel1";
            label.Padding = new System.Windows.Forms.Padding(12, 2, 2, 2);
            label.Size = new System.Drawing.Size(380, 24);
            label.TabIndex = 0;
            label.TabStop = false;
            label.Text = "Document Source";
            label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _duplex
            // 
            this._duplex.AutoSize = true;
            this._duplex.Location = new System.Drawing.Point(71, 80);
            this._duplex.Name = "_duplex";
            this._duplex.Size = new System.Drawing.Size(59, 17);
            this._duplex.TabIndex = 2;
            this._duplex.Text = "Duplex";
            this._duplex.UseVisualStyleBackColor = true;
            this._duplex.Visible = false;
            this._duplex.CheckedChanged += DuplexCheckedChanged;
            
            // 
            // _settings
            // 
            this._settings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._settings.AutoSize = true;
            this._settings.Location = new System.Drawing.Point(214, 81);
            this._settings.Name = "_settings";
            this._settings.Size = new System.Drawing.Size(81, 13);
            this._settings.TabIndex = 3;
            this._settings.TabStop = true;
            this._settings.Text = "Other settings...";
            this._settings.Click += SettingsClick;

            //
            // _scanNow
            // 
            this._scanNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._scanNow.BackColor = System.Drawing.Color.Transparent;
            this._scanNow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._scanNow.DialogResult = System.Windows.Forms.DialogResult.None;
            this._scanNow.Location = new System.Drawing.Point(301, 30);
            this._scanNow.Name = "_scanNow";
            this._scanNow.Size = new System.Drawing.Size(64, 64);
            this._scanNow.TabIndex = 4;
            this._scanNow.TabStop = false;
            this._scanNow.DisablesControl = false;
            this._scanNow.Click += ScanNowClick;
            // 
            // _sources
            // 
            this._sources.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._sources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._sources.FormattingEnabled = true;
            this._sources.Location = new System.Drawing.Point(15, 53);
            this._sources.Name = "_sources";
            this._sources.Size = new System.Drawing.Size(280, 21);
            this._sources.TabIndex = 1;
            // 
            // lblScanner
            // 
            this._lblScanner.AutoSize = true;
            this._lblScanner.Location = new System.Drawing.Point(12, 37);
            this._lblScanner.Name = "_lblScanner";
            this._lblScanner.Size = new System.Drawing.Size(47, 13);
            this._lblScanner.TabIndex = 5;
            this._lblScanner.TabStop = true;
            this._lblScanner.Text = "Scanner";
            // 
            // _rdoFile
            // 
            this._rdoFile.AutoSize = true;
            this._rdoFile.Location = new System.Drawing.Point(12, 127);
            this._rdoFile.Name = "_rdoFile";
            this._rdoFile.Size = new System.Drawing.Size(66, 13);
            this._rdoFile.TabIndex = 5;
            this._rdoFile.Text = "Browse Files";
            // 
            // _txtFilePath
            // 
            this._txtFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtFilePath.AutoEllipsis = true;
            this._txtFilePath.Enabled = false;
            this._txtFilePath.Location = new System.Drawing.Point(15, 143);
            this._txtFilePath.Name = "_txtFilePath";
            this._txtFilePath.Size = new System.Drawing.Size(280, 13);
            this._txtFilePath.TabIndex = 6;
            // 
            // _btnFilePicker
            // 
            this._btnFilePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnFilePicker.BackColor = System.Drawing.Color.Transparent;
            this._btnFilePicker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._btnFilePicker.DialogResult = System.Windows.Forms.DialogResult.None;
            this._btnFilePicker.Location = new System.Drawing.Point(301, 117);
            this._btnFilePicker.Name = "_btnFilePicker";
            this._btnFilePicker.Size = new System.Drawing.Size(64, 64);
            this._btnFilePicker.TabIndex = 4;
            this._btnFilePicker.TabStop = false;
            this._btnFilePicker.Click += OpenFileClick;

            // 
            // _useColor
            // 
            this._useColor.AutoSize = true;
            this._useColor.Location = new System.Drawing.Point(15, 80);
            this._useColor.Name = "_useColor";
            this._useColor.Size = new System.Drawing.Size(50, 17);
            this._useColor.TabIndex = 2;
            this._useColor.Text = "Color";
            this._useColor.UseVisualStyleBackColor = true;
            this._useColor.CheckedChanged += UseColorCheckedChanged;
            // 
            // _lblBrowseInbox
            // 
            this._lblBrowseInbox.AutoSize = true;
            this._lblBrowseInbox.Location = new System.Drawing.Point(12, 227);
            this._lblBrowseInbox.Name = "_lblBrowseInbox";
            this._lblBrowseInbox.Size = new System.Drawing.Size(71, 13);
            this._lblBrowseInbox.TabIndex = 7;
            this._lblBrowseInbox.Text = "Browse Inbox";
            // 
            // _btnInboxItemPicker
            // 
            this._btnInboxItemPicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnInboxItemPicker.BackColor = System.Drawing.Color.Transparent;
            this._btnInboxItemPicker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._btnInboxItemPicker.DialogResult = System.Windows.Forms.DialogResult.None;
            this._btnInboxItemPicker.Location = new System.Drawing.Point(301, 209);
            this._btnInboxItemPicker.Name = "_btnInboxItemPicker";
            this._btnInboxItemPicker.Size = new System.Drawing.Size(64, 64);
            this._btnInboxItemPicker.TabIndex = 8;
            this._btnInboxItemPicker.TabStop = false;
            this._btnInboxItemPicker.Click += BtnInboxItemPickerClick;
            // 
            // scanControl
            // 
            this.Controls.Add(_txtFilePath);
            this.Controls.Add(_rdoFile);
            this.Controls.Add(_lblScanner);
            this.Controls.Add(_btnFilePicker);
            this.Controls.Add(_scanNow);
            this.Controls.Add(_settings);
            this.Controls.Add(_useColor);
            this.Controls.Add(_duplex);
            this.Controls.Add(_sources);
            this.Controls.Add(label);
            this.Controls.Add(_btnInboxItemPicker);
            this.Controls.Add(_lblBrowseInbox);
            this.MinimumSize = new System.Drawing.Size(320, 72);
            this.Name = "ScanControl";
            this.Size = new System.Drawing.Size(380, 281);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
