/*
 * Lets the user produce one file to attach to a document list, by scanning, by uploading a file,
 * or by uploading several files at once, or lets them move an item in from the inbox. Scanned
 * pages arrive as TIFF temp files in _attachments, and after each scan or rotation RebuildPdfFile
 * merges them into one PDF that becomes the only entry in _files. Accept is enabled only while the
 * document binding is valid and _files holds exactly one file, and OnOK attaches that file.
 * SetActiveView shows one of four right-docked panels at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using sharpPDF;
using sharpPDF.Enumerators;
using BelnoRen.Client;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Client.SDK.Dialogs.Bases;
using PelvaVio.Client.SDK.Dialogs.Events;
using PelvaVio.Client.SDK.Dialogs.IO;
using PelvaVio.Client.SDK.Dialogs.Objects;
using PelvaVio.Client.SDK.Dialogs.Panels.Scanning;
using PelvaVio.Client.SDK.Dialogs.Serialization;
using PelvaVio.Client.SDK.Dialogs.Serialization.StorageClasses;
using PelvaVio.Client.SDK.Dialogs.Utilities;
using PelvaVio.Core;

namespace PelvaVio.Client.SDK.Dialogs
{
	public class ScannerDlg : DialogBox
	{
		readonly IContextDocumentList _documents;
		/// <summary>
		/// May be null. When it is null or empty, the inbox arguments to ScannerPanel and
		/// InstructionPanel are false and ScannerOnBrowseInbox returns at once.
		/// </summary>
		readonly IContextDocumentList _inbox;
		/// <summary>
		/// Every path that fills this list clears it first, so it holds zero or one file, and that
		/// file is what OnOK attaches.
		/// </summary>
		readonly List<TempFile> _files;
		/// <summary>
		/// Holds one TIFF temp file per scanned page in arrival order, and is the source for each
		/// rebuilt PDF and for page rotation.
		/// </summary>
		readonly ImageCollection _attachments;
		/// <summary>
		/// Its checked state is persisted as ShowPreviewAfterScan; while it is checked and Accept
		/// is enabled, SetActiveView(_preview) and ScanningCompleted click Accept automatically.
		/// </summary>
		readonly CheckBox _skipPreview;
		readonly ScanPreview _preview;
		readonly InstructionPanel _instructions;
		readonly InboxItemInfo _inboxItemInfo;
		readonly ScanProgressPanel _progress;
		readonly ScannerPanel _scanner;
		readonly DocumentBinding _docInfo;
		readonly INameValueStore _storage;
		/// <summary>
		/// Holds the running scan or null; starting a new scan or closing the form disposes it.
		/// </summary>
		ScanActivity _scanning;
		private System.ComponentModel.IContainer components;

		public ScannerDlg()
			: this(null, null)
		{ }

		public ScannerDlg(IContextDocumentList documents, IContextDocumentList inbox)
			: base(DialogHeaderStyle.Default, DialogFooterStyle.AcceptCancel)
		{
			Icon = ClientArtwork.ico_document_16;
			_storage = new RegistryStorage();
			_files = new List<TempFile>();
			_attachments = new ImageCollection();
			// The binding starts from the list's automatic name and description, and each change
			// re-evaluates whether Accept is enabled.
			_docInfo = new DocumentBinding(documents.AutoName, documents.AutoDescription);
			_docInfo.PropertyChanged += DocInfoPropertyChanged;
			Disposed += ScannerDlg_Disposed;

			_documents = documents;
			_inbox = inbox;

			try
			{
				DialogBody.Padding = new Padding(0);

				SuspendLayout();

				InitializeComponent();

				AcceptButton.Text = Resources.AcceptBtn;
				HeaderImage = ClientArtwork.attach_48;
				TitleText = Resources.AttachDlgTitle;
				SubTitleText = _documents.AutoDescription;

				_skipPreview = new CheckBox();
				_skipPreview.Checked = ShowPreviewAfterScan;
				_skipPreview.CheckedChanged += OnPreviewAfterScanCheckChanged;
				_skipPreview.Name = "_showPreview";
				_skipPreview.Text = Resources.ShowPreviewChkBx;
				_skipPreview.AutoSize = true;
				_skipPreview.Location = new System.Drawing.Point(10, 10);
				_skipPreview.BackColor = System.Drawing.Color.Transparent;
				DialogButtonPanel.Controls.Add(_skipPreview);

				_skipPreview.TabIndex = 0;
				AcceptButton.TabIndex = 1;
				CancelButton.TabIndex = 2;

				// Both counts are read while _files is still empty, so the second argument is true
				// and the third is true only when a non-empty inbox was passed.
				_scanner = new ScannerPanel(_docInfo, 0 == _files.Count, 0 == _files.Count && null != _inbox && 0 < _inbox.Count);
				_scanner.Dock = DockStyle.Fill;
				DialogBody.Controls.Add(_scanner);
				_scanner.OnScanNow += ScannerOnScanNow;
				_scanner.OnUploadFile += ScannerOnUploadFile;
				_scanner.OnUploadFiles += ScannerOnUploadFiles;
				_scanner.OnBrowseInbox += ScannerOnBrowseInbox;

				_inboxItemInfo = new InboxItemInfo();
				_inboxItemInfo.Dock = DockStyle.Right;
				DialogBody.Controls.Add(_inboxItemInfo);

				_instructions = new InstructionPanel(null != _inbox && 0 < _inbox.Count);
				_instructions.Dock = DockStyle.Right;
				DialogBody.Controls.Add(_instructions);

				_progress = new ScanProgressPanel();
				_progress.Dock = DockStyle.Right;
				_progress.Visible = false;
				DialogBody.Controls.Add(_progress);

				_preview = new ScanPreview();
				_preview.Name = "_previewPanel";
				_preview.Dock = DockStyle.Right;
				_preview.Visible = false;
				_preview.OnAllowRotateImage += PreviewOnAllowRotateImage;
				_preview.OnRotateImage += PreviewOnRotateImage;
				DialogBody.Controls.Add(_preview);

				// Both handlers set Accept from IsValid; ScannerDlg_Load then shows the preview if
				// pages already exist, otherwise the instructions.
				Load += DocInfoPropertyChanged;
				Load += ScannerDlg_Load;

				// Crazy component thing not sizing correctly, so we b00g it
				// up.
				DialogBody.MinimumSize = new System.Drawing.Size(
					_scanner.MinimumSize.Width + _instructions.Width,
					Math.Max(_scanner.MinimumSize.Height, _instructions.MinimumSize.Height));

				RecalcMinSize();
			}
			finally
			{
				ResumeLayout(true);
			}

			FormClosing += ScannerDlg_FormClosing;
		}

		/// <summary>
		/// Attaches only when exactly one file exists, with the progress panel for reporting;
		/// cancel is always false.
		/// </summary>
		protected override void OnOK(out bool cancel)
		{
			if (1 == _files.Count)
				_documents.AttachDocument(_docInfo.Name, _docInfo.Description, _files[0].TempPath, _progress);

			cancel = false;
		}

		void ScannerDlg_Load(object sender, EventArgs e)
		{
			AcceptButton.Enabled = IsValid;
			if (0 < _attachments.Count) SetActiveView(_preview);
			else SetActiveView(_instructions);
		}

		/// <summary>
		/// Disposes the page images, then the listed temp files in reverse list order, then the
		/// preview; the list is copied and cleared first so it never holds disposed entries.
		/// </summary>
		void ScannerDlg_Disposed(object sender, EventArgs e)
		{
			_attachments.Dispose();
			var temps = _files.ToArray();
			_files.Clear();
			Array.Reverse(temps);

			foreach (var temp in temps)
			{
				temp.Dispose();
			}
			_preview.Dispose();
		}

		/// <summary>
		/// A confirmed move closes this dialog with DialogResult.Cancel rather than going through
		/// Accept and OnOK.
		/// </summary>
		void ScannerOnBrowseInbox(object sender, EventArgs e)
		{
			if (null == _inbox) return;
			using (var browser = new MoveDocumentDlg(_inbox, _documents))
			{
				if (DialogResult.OK == browser.ShowDialog(this))
				{
					DialogResult = DialogResult.Cancel;
					Close();
				}
			}
		}

		public bool IsValid
		{
			get { return _docInfo.IsValid && 1 == _files.Count; }
		}

		private void DocInfoPropertyChanged(object sender, EventArgs e)
		{
			AcceptButton.Enabled = IsValid;
		}

		void OnPreviewAfterScanCheckChanged(object sender, EventArgs args)
		{
			ShowPreviewAfterScan = _skipPreview.Checked;
		}

		/// <summary>
		/// Stored under the dialog's full type name; a missing or unparsable value reads as false.
		/// </summary>
		bool ShowPreviewAfterScan
		{
			get
			{
				bool value;
				string flag;
				if (!_storage.Read(GetType().FullName, "ShowPreviewAfterScan", out flag)
					|| !bool.TryParse(flag, out value))
				{
					return false;
				}
				return value;
			}
			set { _storage.Write(GetType().FullName, "ShowPreviewAfterScan", value.ToString()); }
		}

		/// <summary>
		/// On Yes, pending pages and any single file are dropped, all paths go to AttachDocuments
		/// with the list's automatic description, and the dialog closes with OK.
		/// </summary>
		void ScannerOnUploadFiles(object sender, UploadFilesEventArgs args)
		{
			try
			{
				if (DialogResult.Yes == MessageBox.Show(this, Resources.WarnMultipleUpload(args.FilePaths.Length), Resources.ConfirmationRequired, MessageBoxButtons.YesNo))
				{
					_files.Clear();
					_attachments.Clear();
					_documents.AttachDocuments(_documents.AutoDescription, args.FilePaths, null);
					DialogResult = DialogResult.OK;
					Close();
				}
				// On No the dialog stays open, so the user can pick a single file instead.
			}
			catch (Exception err)
			{
				ExceptionHandling.Instance.OnError(Resources.UploadDocFailed, err);
			}
		}

		/// <summary>
		/// Copies the chosen file into a temp file, names the document after it (C:\docs\a.pdf
		/// gives a.pdf), shows the preview and re-evaluates Accept; failures are reported and the
		/// dialog stays open.
		/// </summary>
		void ScannerOnUploadFile(object sender, UploadFileEventArgs args)
		{
			try
			{
				_attachments.Clear();
				_files.Clear();
				_files.Add(TempFile.FromCopy(args.FilePath));
				_docInfo.Name = Path.GetFileName(args.FilePath);
				SetActiveView(_preview);
				DocInfoPropertyChanged(this, EventArgs.Empty);
			}
			catch (Exception err)
			{
				ExceptionHandling.Instance.OnError(Resources.UploadDocFailed, err);
			}
		}

		/// <summary>
		/// Showing the preview may click Accept at once when auto-accept is on, otherwise it
		/// displays the single file. Layout is suspended so the four visibility changes apply
		/// together, and Update repaints immediately.
		/// </summary>
		void SetActiveView(Control view)
		{
			SuspendLayout();
			_preview.Visible = ReferenceEquals(_preview, view);

			if (_preview.Visible)
			{
				if (AcceptButton.Enabled && _skipPreview.Checked)
				{
					AcceptButton.PerformClick();
				}
				else if (1 == _files.Count)
				{
					_preview.DisplayResults(_files[0].TempPath, true);
				}
			}

			_instructions.Visible = ReferenceEquals(_instructions, view);
			_progress.Visible = ReferenceEquals(_progress, view);
			_inboxItemInfo.Visible = ReferenceEquals(_inboxItemInfo, view);
			ResumeLayout();
			Update();
		}

		void ScannerDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (null != _scanning)
			{
				_scanning.Dispose();
			}
		}

		/// <summary>
		/// Any earlier scan is disposed before the new one starts; each scanned image then goes
		/// both to the progress panel and to ScanTask_OnImageRecieved.
		/// </summary>
		void ScannerOnScanNow(object sender, ScanNowEventArgs args)
		{
			if (null != _scanning)
			{
				_scanning.Dispose();
			}
			_scanning = null;
			_progress.Reset();
			SetActiveView(_progress);

			_scanning = new ScanActivity(this, args.Source);
			_scanning.ProgressChanged += _progress.OnStatusMessage;
			_scanning.ImageScanned += _progress.OnImageRecieved;
			_scanning.ImageScanned += ScanTask_OnImageRecieved;

			_scanning.Completed += ScanningCompleted;
			_scanning.Run();
		}

		/// <summary>
		/// Cancellation and errors return to the instructions; an error is wrapped in
		/// ScanFailedException so the general catch below reports it. On success the pages become a
		/// PDF, which is either auto-accepted or handed back to the scanner panel. The finally
		/// block disposes the activity on every path.
		/// </summary>
		void ScanningCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			try
			{
				if (e.Cancelled)
				{
					SetActiveView(_instructions);
					return;
				}

				if (null != e.Error)
				{
					throw new ScanFailedException(e.Error.Message, e.Error);
				}

				RebuildPdfFile();

				if (AcceptButton.Enabled && _skipPreview.Checked)
				{
					AcceptButton.PerformClick();
					return;
				}

				_scanner.ScanComplete();
			}
			catch (OperationCanceledException)
			{
				SetActiveView(_instructions);
			}
			catch (Exception exx)
			{
				ExceptionHandling.Instance.OnError(exx);
				SetActiveView(_instructions);
			}
			finally
			{
				_scanning.Dispose();
			}
		}

		/// <summary>
		/// Each page is saved as its own TIFF temp file; a page that fails is reported and skipped,
		/// so fewer pages than were scanned can end up in the PDF.
		/// </summary>
		void ScanTask_OnImageRecieved(object sender, ImageScannedEventArgs args)
		{
			try
			{
				var format = ImageFormat.Tiff;
				var temp = TempFile.FromExtension(".tiff");
				args.Image.SaveTo(temp.TempPath, format);
				_attachments.Add(ref temp);
			}
			catch (Exception ex)
			{
				ExceptionHandling.Instance.OnError(Resources.UploadDocFailed, ex);
			}
		}

		/// <summary>
		/// Replaces the single file with a new PDF built from all pages, using the list's automatic
		/// description and the PdfAuthor resource. If writing fails, the partial PDF is disposed
		/// and the error rethrown, which leaves _files empty.
		/// </summary>
		void RebuildPdfFile()
		{
			_files.Clear();
			var pdf = TempFile.FromExtension(".pdf");
			try
			{
				var _client = Resources.PdfAuthor;
				using (var output = pdf.Open())
				{
					_attachments.SavePdfTo(_documents.AutoDescription, _client, output, _progress);
				}
				_files.Add(pdf);
			}
			catch
			{
				pdf.Dispose();
				throw;
			}
			SetActiveView(_preview);
			DocInfoPropertyChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The preview numbers pages from 1 and _attachments from 0, so page 3 rotates element 2;
		/// the PDF is then rebuilt and shown again.
		/// </summary>
		void PreviewOnRotateImage(object sender, ImageRotateEventArgs args)
		{
			SuspendLayout();
			try
			{
				_attachments.Rotate(args.ImageIndex - 1, args.RotateAngle);
				RebuildPdfFile();
			}
			catch (Exception err)
			{
				ExceptionHandling.Instance.OnError(Resources.UploadDocFailed, err);
			}
			finally
			{
				ResumeLayout(true);
			}
		}

		/// <summary>
		/// Only indexes 1 through Count are allowed: with 4 pages, 0 and 5 are refused.
		/// </summary>
		void PreviewOnAllowRotateImage(object sender, AllowImageRotateEventArgs args)
		{
			args.Allowed = 0 < args.ImageIndex && args.ImageIndex <= _attachments.Count;
		}

		protected override string SpecificHelpTopic
		{
			get { return Resources.ScannerDlgHelpTopic; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		private void InitializeComponent()
		{
			SuspendLayout();

			DialogBody.Size = new System.Drawing.Size(677, 380);

			ClientSize = new System.Drawing.Size(677, 480);
			Name = "ScannerDlg";
			ResumeLayout(false);
		}
	}
}
