/*
 * A WinForms panel offering three ways to pick a document source: a scanner, local files, or the
 * inbox. When the window handle is created, it loads scan sources from the service manager and
 * reselects the last-used scanner from saved options. Only after that does it listen for selection
 * changes, which save the choice and sync the Color and Duplex boxes. The Color and Duplex boxes
 * and the settings dialog write straight into the selected source's options. Scanning, uploading
 * and inbox browsing happen elsewhere: clicks raise OnScanNow, OnUploadFile, OnUploadFiles or
 * OnBrowseInbox, and a scan keeps the panel disabled until its task reports completion.
 */
namespace PelvaVio.Client.Scanner.UI.Panels
{
	#region Using Directives

	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using Common.Interfaces.Events;
	using Core;
	using Core.Services;
	using Core.Threading.Interfaces;
	using Csla;
	using Events;
	using Scanner;
	using Scanner.Interfaces;
	using Common.Interfaces.Tasks;
	using Core.Log;
	using Common.Interfaces;
	using Common.UI.Controls;
	using Common.UI.Dialogs;
	using System.Collections.Generic;
	using BusinessObjects;
	using System.IO;
	using Client.Common;
	using PelvaVio.Client.Artwork;
	using Resources = PelvaVio.Client.Scanner.UI.Resources;
	using Client.Common.Interfaces.Events;
	#endregion Using Directives

	/// <summary>
	/// The <see cref="ScanControl"/> panel control lets a user select a document
	/// to associate to this document.  They can either use a local file,
	/// get one from the scanner or browse the inbox.
	/// </summary>
	internal class ScanControl : UserControl
	{
		#region Static Fields

		private static ILog Logger = LogManager.GetLogger( );
		/// <summary>
		/// Static, so all instances share it; after each successful pick it becomes the folder of
		/// the first chosen file, and the next file dialog opens there.
		/// </summary>
		private static string START_DIR = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		#endregion Static Fields

		#region Fields

		private readonly IDocument _document;
		/// <summary>
		/// Read by HandleInboxState to decide whether the inbox row is hidden, shown disabled, or
		/// shown enabled.
		/// </summary>
		private InboxDetails _inboxDataDetails;

		private IContainer components;
		private ComboBox _sources;
		private ImageButton _scanNow;
		private Label _lblScanner;
		private Label _rdoFile;
		private Label _txtFilePath;
		private Label _txtBrowseInboxMsg;
		private ImageButton _btnFilePicker;
		private CheckBox _duplex;
		private LinkLabel _settings;
		private CheckBox _useColor;
		private Label _lblBrowseInbox;
		private ImageButton _btnInboxItemPicker;

		#endregion Fields

		#region Constructors

        /// <summary>
        /// Parameterless form used by the designer, with a new DocUpload and default inbox details.
        /// </summary>
        public ScanControl() : this(DocUpload.New(), new InboxDetails()) { }

		public ScanControl( IDocument document, InboxDetails inboxDataDetails )
		{
			_document = document;
            _inboxDataDetails = inboxDataDetails;
			InitializeComponent();
            // Must run after InitializeComponent because it sets properties on controls created
            // there.
            HandleInboxState();

			_scanNow.SetImages(ClientArtwork.btn_scan_64, ClientArtwork.btn_scan_64_down, ClientArtwork.btn_scan_64_hot, ClientArtwork.btn_scan_64_dis);
            _btnFilePicker.SetImages(ClientArtwork.btn_browse_64, ClientArtwork.btn_browse_64_down, ClientArtwork.btn_browse_64_hot, ClientArtwork.btn_browse_64_dis);
            _txtFilePath.Text = Resources.ClickBrowseMessage;
            _txtBrowseInboxMsg.Text = Resources.ClickBrowseInboxMessage;
			_txtFilePath.BorderStyle = BorderStyle.None;

			// Device loading waits for the handle, which BeginInvoke in the handler needs.
			HandleCreated += ScanControl_HandleCreated;
		}

        private void HandleInboxState()
        {
            // The row is visible unless NoAccess but enabled only for FullAccess, so any other
            // state shows it greyed out.
            _lblBrowseInbox.Visible = _btnInboxItemPicker.Visible = _txtBrowseInboxMsg.Visible = !(_inboxDataDetails.AllowInbox == InboxState.NoAccess);
            _btnInboxItemPicker.Enabled = (_inboxDataDetails.AllowInbox == InboxState.FullAccess);

            _lblBrowseInbox.Text = Resources.BrowseInboxText;
            _btnInboxItemPicker.SetImages(ClientArtwork.btn_browse_inbox_64, ClientArtwork.btn_browse_inbox_64_down, ClientArtwork.btn_browse_inbox_64_hot, ClientArtwork.btn_browse_inbox_64_dis);
        }

		void ScanControl_HandleCreated( object sender, EventArgs e )
		{
			// Skipped in the designer so no scanner services are queried.
			if(this.DesignMode)
				return;

			var scanController = ServiceManager.Instance.Get<IScanController>();
			var devices = new List<IScanSource>(scanController.Devices);
			if(devices.Count > 0)
			{
				// load the available scanning devices
				_sources.DataSource = devices;
				// Clears the selection made by data binding, so only a match with the last-used
				// scanner ends up selected; with no match nothing is selected and scanning does
				// nothing.
				_sources.SelectedIndex = -1;

				// default to the last used scanner
				try
				{
					// If reading the options fails, a warning is logged and the list stays
					// unselected.
					var cfg = OptionsConfig.Fetch();

					foreach(var src in devices)
					{
						if(cfg.LastScannerUsed == src.Name)
						{
							_sources.SelectedItem = src;
							break;
						}
					}
				}
				catch(Exception ex)
				{
					Logger.Warn(ex);
				}

				// now set for further change events
				_sources.SelectedIndexChanged += _sources_SelectedIndexChanged;

				// The change handler is attached only after the default selection, so setup does
				// not re-save it. It is then queued once with BeginInvoke to sync the checkboxes
				// after handle creation finishes.
				if(_sources.SelectedIndex >= 0)
				{
					BeginInvoke(new EventHandler(_sources_SelectedIndexChanged), new object[]{ sender, e });
				}
			}
			else
			{
				_scanNow.Enabled = false;
				_sources.Enabled = false;
				_lblScanner.Enabled = false;
				_settings.Enabled = false;
				_useColor.Enabled = false;
				_duplex.Enabled = false;
				
				// The placeholder is a string, not an IScanSource, so SelectedScanner stays null
				// and the scanner handlers do nothing.
				_sources.Items.Add(Resources.NoScannerFound);
				_sources.SelectedIndex = 0;
			}
		}

		#endregion Constructors

		#region Events

		public event ScanNowEventHandler OnScanNow;
		public event UploadFileEventHandler OnUploadFile;
		public event UploadFilesEventHandler OnUploadFiles;
        public event EventHandler OnBrowseInbox;

		#endregion Events

		#region Methods

		/// <summary>
		/// Null when nothing is selected or the placeholder string is shown.
		/// </summary>
		private IScanSource SelectedScanner => _sources.SelectedItem as IScanSource;

        private void _sources_SelectedIndexChanged( object sender, EventArgs e )
		{
			try
			{
				if(SelectedScanner != null)
				{
					// Each selection is saved as the last scanner used; ApplyEdit commits the CSLA
					// edit before Save. Any failure here is swallowed below.
					var config = OptionsConfig.Fetch();
					config.LastScannerUsed = SelectedScanner.Name;
					config.ApplyEdit();
					config.Save();

					_useColor.Checked = SelectedScanner.Options.PixelType == PixelType.Color;
					// The assignment inside the condition shows Duplex only when the source
					// supports it; the checked state is synced only in that case.
					if(_duplex.Visible = SelectedScanner.Options.Duplex != Duplex.None)
					{
						_duplex.Checked = SelectedScanner.Options.DuplexEnabled;
					}
				}
			}
			catch
			{
				//if we had a problem updating the default scanner just keep going.
			}
		}

		private void _settings_Click( object sender, EventArgs e )
		{
			if(SelectedScanner != null)
			{
				var dlg = new Dialogs.ScanOptionsDlg( SelectedScanner, DialogFooterStyle.OKCancel );
				dlg.ShowDialog(this);

				// Runs the selection handler again whatever the dialog result, so the checkboxes
				// reflect options the dialog may have changed.
				_sources_SelectedIndexChanged( this, EventArgs.Empty );
			}
		}

		private void _useColor_CheckedChanged( object sender, EventArgs e )
		{
			var src = SelectedScanner;
			if(src != null)
			{
				// The guards make this a no-op when the selection handler sets Checked to match.
				// Unchecking always sets Gray, not the source's earlier pixel type.
				if(_useColor.Checked && src.Options.PixelType != PixelType.Color)
				{
					src.Options.PixelType = PixelType.Color;
				}
				else if(!_useColor.Checked && src.Options.PixelType == PixelType.Color)
				{
					src.Options.PixelType = PixelType.Gray;
				}
			}
		}

		private void _duplex_CheckedChanged( object sender, EventArgs e )
		{
			var src = SelectedScanner;

			if(src != null)
			{
				src.Options.DuplexEnabled = _duplex.Checked;
			}
		}

		private void scanNow_Click( object sender, EventArgs e )
		{
			try
			{
				if(SelectedScanner == null)
					return;

				// The whole panel stays disabled until task_OnCompleted. The completion handler is
				// attached before raising the event so the finish is not missed. Every catch below
				// re-enables the panel.
				this.Enabled = false;
				var args = new ScanNowEventArgs( SelectedScanner );
				args.Status.OnComplete += task_OnCompleted;
				OnScanNow( this, args );
			}
			catch(OperationAbortedException)
			{
				//user cancelled an action
				this.Enabled = true;
			}
			catch(OperationCanceledException)
			{
				//user cancelled an action
				this.Enabled = true;
			}
			catch(ThreadAbortException)
			{
				//task was aborted (user exiting app most like)
				this.Enabled = true;
			}
			catch(Exception ex)
			{
				this.Enabled = true;
				ExceptionHandling.Instance.OnError( ex );
			}
		}

		private void task_OnCompleted( object sender, CompleteEventArgs args )
		{
			this.Enabled = true;
		}

		private void openFile_Click( object sender, EventArgs e )
		{
			try
			{
				string fileName = _txtFilePath.Text;
				// While the label still shows the prompt, the dialog starts in START_DIR with a
				// *.* pattern; otherwise it starts from the last shown path.
				if(Resources.ClickBrowseMessage == fileName)
				{
					fileName = Path.Combine( START_DIR, "*.*" );
				}

				string[] fileNames = new string[] { fileName };

				// fileNames is passed by ref and replaced with the user's selection.
				if(FileOpenTask.Show(this, Resources.SelectFileUploadTitle, ref fileNames, FileOpenTask.WellKnownFilters.None)
					&& fileNames.Length > 0)
				{
					START_DIR = Path.GetDirectoryName( fileNames[0] );
					FileInfo fi;
					// All files are checked before any upload, so one missing, empty or oversized
					// file shows an error and cancels the whole batch.
					foreach(var path in fileNames)
					{
						fi = new FileInfo(path);
						if(!fi.Exists || fi.Length == 0)
						{
							MessageBox.Show(this, Resources.InvalidFileNameText(path), Resources.InvalidFileNameTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return; //exit before taking any action
						}

						if(fi.Length > ServerInfo.Get().MaxFileSize)
						{
							MessageBox.Show(this, Resources.FileTooLong(path), Resources.FileTooLongTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return; //exit before taking any action
						}
					}

					// A single file goes through UploadFile, which also updates the path label;
					// several files raise OnUploadFiles and leave the label unchanged.
					if(fileNames.Length == 1)
					{
						this.UploadFile(new UploadFileEventArgs(fileNames[0]));
					}
					else
					{
						OnUploadFiles(this, new UploadFilesEventArgs(fileNames));
					}
				}
			}
			catch(OperationAbortedException)
			{
				//user cancelled an action
			}
			catch(OperationCanceledException)
			{
				//user cancelled an action
			}
			catch(ThreadAbortException)
			{
				//task was aborted (user exiting app most like)
			}
			catch(Exception ex)
			{
				ExceptionHandling.Instance.OnError( ex );
			}
		}

		/// <summary>
		/// Public, so the host can push a path in directly; the path is shown and enabled before
		/// OnUploadFile is raised.
		/// </summary>
		public void UploadFile(UploadFileEventArgs args)
		{
			_txtFilePath.Text = args.FilePath;
			_txtFilePath.Enabled = true;

			OnUploadFile(this, args);
		}

        private void _btnInboxItemPicker_Click(object sender, EventArgs e)
        {
            // Passes on the button's sender rather than this control.
            OnBrowseInbox(sender, e); 
        }

		#region IContainer Implementation

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "components", Justification = "The component container manages standard object lifetimes.")]
		protected override void Dispose( bool disposing )
		{
			// components is never assigned in InitializeComponent, so the null check guards this
			// call.
			if(disposing && (components != null))
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#endregion IContainer Implementation

		#region Component Designer generated code

		/// <summary>
		/// Wires every control's events except _sources, which is wired in
		/// ScanControl_HandleCreated once the device list is loaded.
		/// </summary>
		private void InitializeComponent()
		{
			_duplex = new CheckBox();
			_settings = new LinkLabel();
			_scanNow = new ImageButton();
			_sources = new ComboBox();
			_lblScanner = new Label();
			_rdoFile = new Label();
			_txtFilePath = new Label();
			_txtBrowseInboxMsg = new Label();
			_btnFilePicker = new ImageButton();
			_useColor = new CheckBox();
			_lblBrowseInbox = new Label();
			_btnInboxItemPicker = new ImageButton();
			HeaderLabel headerLabel1 = new HeaderLabel();
			this.SuspendLayout();
			// 
			// headerLabel1
			// 
			headerLabel1.Dock = DockStyle.Top;
			headerLabel1.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
			headerLabel1.ForeColor = Color.FromArgb(51, 51, 153);
			headerLabel1.Location = new Point(0, 0);
			headerLabel1.MaximumSize = new Size(99999, 24);
			headerLabel1.MinimumSize = new Size(5, 24);
			headerLabel1.Name = "headerLabel1";
			headerLabel1.Padding = new Padding(12, 2, 2, 2);
			headerLabel1.Size = new Size(380, 24);
			headerLabel1.TabIndex = 0;
			headerLabel1.TabStop = false;
			headerLabel1.Text = "Document Source";
			headerLabel1.TextAlign = ContentAlignment.BottomLeft;
			// 
			// _duplex
			// 
			_duplex.AutoSize = true;
			_duplex.Location = new Point(71, 80);
			_duplex.Name = "_duplex";
			_duplex.Size = new Size(59, 17);
			_duplex.TabIndex = 2;
			_duplex.Text = "Duplex";
			_duplex.UseVisualStyleBackColor = true;
			_duplex.Visible = false;
			_duplex.CheckedChanged += new EventHandler(_duplex_CheckedChanged);
			// 
			// _settings
			// 
			_settings.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_settings.AutoSize = true;
			_settings.Location = new Point(214, 81);
			_settings.Name = "_settings";
			_settings.Size = new Size(81, 13);
			_settings.TabIndex = 3;
			_settings.TabStop = true;
			_settings.Text = "Other settings...";
			_settings.Click += new EventHandler(_settings_Click);
			// 
			// _scanNow
			// 
			_scanNow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_scanNow.BackColor = Color.Transparent;
			_scanNow.BackgroundImageLayout = ImageLayout.Center;
			_scanNow.DialogResult = DialogResult.None;
			_scanNow.Location = new Point(301, 30);
			_scanNow.Name = "_scanNow";
			_scanNow.Size = new Size(64, 64);
			_scanNow.TabIndex = 4;
			_scanNow.TabStop = false;
			_scanNow.Click += new EventHandler(scanNow_Click);
			// 
			// _sources
			// 
			_sources.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_sources.DropDownStyle = ComboBoxStyle.DropDownList;
			_sources.FormattingEnabled = true;
			_sources.Location = new Point(15, 53);
			_sources.Name = "_sources";
			_sources.Size = new Size(280, 21);
			_sources.TabIndex = 1;
			// 
			// _lblScanner
			// 
			_lblScanner.AutoSize = true;
			_lblScanner.Location = new Point(12, 37);
			_lblScanner.Name = "_lblScanner";
			_lblScanner.Size = new Size(47, 13);
			_lblScanner.TabIndex = 5;
			_lblScanner.TabStop = true;
			_lblScanner.Text = "Scanner";
			// 
			// _rdoFile
			// 
			_rdoFile.AutoSize = true;
			_rdoFile.Location = new Point(12, 127);
			_rdoFile.Name = "_rdoFile";
			_rdoFile.Size = new Size(88, 13);
			_rdoFile.TabIndex = 5;
			_rdoFile.Text = "Browse local files";
			// 
			// _txtFilePath
			// 
			_txtFilePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_txtFilePath.AutoEllipsis = true;
			_txtFilePath.Enabled = false;
			_txtFilePath.Location = new Point(15, 143);
			_txtFilePath.Name = "_txtFilePath";
			_txtFilePath.Size = new Size(280, 13);
			_txtFilePath.TabIndex = 6;
			// 
			// _txtBrowseInboxMsg
			// 
			_txtBrowseInboxMsg.AutoEllipsis = true;
			_txtBrowseInboxMsg.Enabled = false;
			_txtBrowseInboxMsg.Location = new Point(15, 243);
			_txtBrowseInboxMsg.Name = "_txtBrowseInboxMsg";
			_txtBrowseInboxMsg.Size = new Size(310, 13);
			_txtBrowseInboxMsg.TabIndex = 9;
			// 
			// _btnFilePicker
			// 
			_btnFilePicker.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnFilePicker.BackColor = Color.Transparent;
			_btnFilePicker.BackgroundImageLayout = ImageLayout.Center;
			_btnFilePicker.DialogResult = DialogResult.None;
			_btnFilePicker.Location = new Point(301, 117);
			_btnFilePicker.Name = "_btnFilePicker";
			_btnFilePicker.Size = new Size(64, 64);
			_btnFilePicker.TabIndex = 4;
			_btnFilePicker.TabStop = false;
			_btnFilePicker.Click += new EventHandler(openFile_Click);
			// 
			// _useColor
			// 
			_useColor.AutoSize = true;
			_useColor.Location = new Point(15, 80);
			_useColor.Name = "_useColor";
			_useColor.Size = new Size(50, 17);
			_useColor.TabIndex = 2;
			_useColor.Text = "Color";
			_useColor.UseVisualStyleBackColor = true;
			_useColor.CheckedChanged += new EventHandler(_useColor_CheckedChanged);
			// 
			// _lblBrowseInbox
			// 
			_lblBrowseInbox.AutoSize = true;
			_lblBrowseInbox.Location = new Point(12, 227);
			_lblBrowseInbox.Name = "_lblBrowseInbox";
			_lblBrowseInbox.Size = new Size(71, 13);
			_lblBrowseInbox.TabIndex = 7;
			_lblBrowseInbox.Text = "Browse Inbox";
			// 
			// _btnInboxItemPicker
			// 
			_btnInboxItemPicker.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnInboxItemPicker.BackColor = Color.Transparent;
			_btnInboxItemPicker.BackgroundImageLayout = ImageLayout.Center;
			_btnInboxItemPicker.DialogResult = DialogResult.None;
			_btnInboxItemPicker.Location = new Point(301, 209);
			_btnInboxItemPicker.Name = "_btnInboxItemPicker";
			_btnInboxItemPicker.Size = new Size(64, 64);
			_btnInboxItemPicker.TabIndex = 8;
			_btnInboxItemPicker.TabStop = false;
			_btnInboxItemPicker.Click += new EventHandler(_btnInboxItemPicker_Click);
			// 
			// ScanControl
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
			this.Controls.Add(headerLabel1);
			this.Controls.Add(_btnInboxItemPicker);
			this.Controls.Add(_lblBrowseInbox);
			this.Controls.Add(_txtBrowseInboxMsg);
			this.MinimumSize = new Size(320, 72);
			this.Name = "ScanControl";
			this.Size = new Size(380, 281);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Component Designer generated code

		#endregion Methods
	}
}
