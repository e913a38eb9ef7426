/*
 * Lets the user attach documents to an upload task by scanning pages, choosing one file or
 * choosing several files, with a scanner panel filling the dialog body beside four right-docked
 * side panels (instructions, progress, preview, inbox info), of which SetActiveView shows one.
 * Scanned pages are saved as temp image files into a shared image collection, then merged into one
 * PDF that occupies the document's first attachment slot; rotating a previewed page rebuilds that
 * PDF. The Accept button follows the document's validity through PropertyChanged, and having both
 * buttons disabled marks the dialog busy, so the upload and new-context handlers ignore input.
 * _source records how the attachment arrived, so that closing with OK reports the matching
 * feature-tracking success. The dialog subscribes to the event broker on Load and unsubscribes on
 * Disposed, and it closes itself when the connection drops or the context closes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.Interfaces;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Client.Scanner.UI.Panels;
using PelvaVio.Client.Scanner.UI.Events;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Scanner.UI.Dialogs
{
    using FeatureTracking = PelvaVio.Client.Common.Interfaces.FeatureTracking;

    public class ScannerDlg : DialogBox, IHaveUserContext
    {
        /// <summary>
        /// Records how the current attachment was obtained. It is read only in
        /// ScannerDlg_FormClosing, where None reports no success.
        /// </summary>
        enum FileSource
        {
            None,
            Scanner,
            Browse,
            ScanSnap
        }

        /// <summary>
        /// The task's upload document. Its attachments, name and description are edited in place
        /// here and are also handed to the child panels.
        /// </summary>
        protected IDocument _document;

        /// <summary>
        /// Its checked state mirrors the persisted AutoAcceptScans option. When it is checked and
        /// Accept is enabled, switching to the preview clicks Accept instead of rendering the
        /// preview.
        /// </summary>
        protected CheckBox _skipPreview;
        protected ScanPreview _preview;
        protected InstructionPanel _instructions;
        protected InboxItemInfo _inboxItemInfo;
        protected ScanProgressPanel _progress;
        protected ScannerPanel _scanner;
        /// <summary>
        /// Page images from the current scan, taken from the service manager. The collection is
        /// cleared before each new scan or file choice, feeds the PDF rebuild, bounds which pages
        /// can be rotated, and is disposed with the dialog.
        /// </summary>
        protected IImageCollection _attachments;
        protected IDocUploadTask _context;
        protected InboxDetails _inboxDataDetails;

        /// <summary>
        /// Starts at None, so closing with OK before anything is attached reports no feature
        /// success.
        /// </summary>
        private FileSource _source = FileSource.None;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Layout is suspended while the panels are built and is resumed in the finally block, so a
        /// failure part way through does not leave layout suspended.
        /// </summary>
        public ScannerDlg(IDocUploadTask context)
            : base(DialogHeaderStyle.Compact, DialogFooterStyle.OkCancel)
        {
            Icon = ClientArtwork.ico_document_16;
            Disposed += new EventHandler(ScannerDlg_Disposed);
            _document = context.DocUpload;
            _attachments = PelvaVio.ServiceManager.Instance.Get<IImageCollection>();

            try
            {
                _context = context;
                // True only when the inbox access grants both Create and Read. The resulting
                // AllowInbox state selects the window text and configures the instruction panel.
                _inboxDataDetails = new InboxDetails(_context.InboxAccess.Create && _context.InboxAccess.Read);

                DialogBody.Padding = new Padding(0, 0, 0, 0);
                this.SuspendLayout();

                InitializeComponent();

                AcceptButton.Text = Resources.AcceptBtn;
                HeaderImage = ClientArtwork.attach_48;
                TitleText = string.IsNullOrEmpty(context.OperationName) ? Resources.AttachDlgTitle : context.OperationName;
                SubTitleText = string.IsNullOrEmpty(context.OperationType) ? string.Empty : context.OperationType;

                // With full inbox access, the window text set in InitializeComponent is replaced
                // and the document description is blanked.
                if (_inboxDataDetails.AllowInbox == InboxState.AllowAllInbox)
                {
                    this.Text = "Upload Documents - BelnoRen";
                    _document.Description = string.Empty;
                }

                _skipPreview = new CheckBox();
                // Checked is set before CheckedChanged is hooked, so loading the saved value does
                // not write it straight back to the options store.
                _skipPreview.Checked = ShowPreviewAfterScan;
                _skipPreview.CheckedChanged += new EventHandler(OnPreviewAfterScanCheckChanged);
                _skipPreview.Name = "_showPreview";
                _skipPreview.Text = Resources.ShowPreviewChkBx;
                _skipPreview.AutoSize = true;
                _skipPreview.Location = new Point(10, 10);
                _skipPreview.BackColor = Color.Transparent;
                DialogButtonPanel.Controls.Add(_skipPreview);
                _skipPreview.TabIndex = 0;
                AcceptButton.TabIndex = 1;
                CancelButton.TabIndex = 2;

                // The second argument is true only when the document arrives with no attachments.
                _scanner = new ScannerPanel(_document, _document.DocAttachments.Count == 0, _inboxDataDetails);

                // Attachments already present on arrival are counted as coming from the
                // pre-attached source, not from a browse or a scan.
                if (_document.DocAttachments.Count != 0)
                {
                    _source = FileSource.ScanSnap;
                }

                _scanner.Dock = DockStyle.Fill;
                DialogBody.Controls.Add(_scanner);
                _scanner.OnScanNow += new ScanNowEventHandler(scanner_OnScanNow);
                _scanner.OnUploadFile += new UploadFileEventHandler(scanner_OnUploadFile);
                _scanner.OnUploadFiles += new UploadFilesEventHandler(scanner_OnUploadFiles);
                _scanner.OnBrowseInbox += new EventHandler(_scanner_OnBrowseInbox);

                // The side panels all dock right. The progress and preview panels start hidden,
                // and Load then picks the first visible panel through SetActiveView.
                _inboxItemInfo = new InboxItemInfo(_document);
                _inboxItemInfo.Dock = DockStyle.Right;
                DialogBody.Controls.Add(_inboxItemInfo);

                _instructions = new InstructionPanel(_inboxDataDetails.AllowInbox);
                _instructions.Dock = DockStyle.Right;
                DialogBody.Controls.Add(_instructions);

                _progress = new ScanProgressPanel();
                _progress.Dock = DockStyle.Right;
                _progress.Visible = false;
                DialogBody.Controls.Add(_progress);

                _preview = new ScanPreview(_document);
                _preview.Name = "_previewPanel";
                _preview.Dock = DockStyle.Right;
                _preview.Visible = false;
                _preview.OnAllowRotateImage += new AllowImageRotateEventHandler(preview_OnAllowRotateImage);
                _preview.OnRotateImage += new ImageRotateEventHandler(preview_OnRotateImage);
                DialogBody.Controls.Add(_preview);

                _document.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_document_PropertyChanged);
                Load += new EventHandler(ScannerDlg_Load);
                // The minimum width is the scanner's minimum plus the instruction panel's width,
                // and the minimum height is the larger of the two minimums. For example, a 400x300
                // scanner minimum and a 250-wide instruction panel with a 350 minimum height give
                // a 650x350 body.
                DialogBody.MinimumSize = new Size(_scanner.MinimumSize.Width + _instructions.Width, Math.Max(_scanner.MinimumSize.Height, _instructions.MinimumSize.Height));
                RecalcMinSize();
            }
            finally
            {
                this.ResumeLayout(true);
            }

            FormClosing += new FormClosingEventHandler(ScannerDlg_FormClosing);
        }

        #region IHaveUserContext

        /// <summary>
        /// Exposes the user context of the task's queue.
        /// </summary>
        IUserContext IHaveUserContext.Context
        {
            get { return _context.Queue.Context; }
        }

        #endregion

        #region BrowserInbox Handling/Refactor

        /// <summary>
        /// Opens a move dialog for the document's parent story. If that dialog returns OK, this one
        /// closes with Cancel.
        /// </summary>
        void _scanner_OnBrowseInbox(object sender, EventArgs e)
        {
            var story = BrowserInbox.Get(_document.ParentId);
            using (var dlg = DocManager.UI.DocManagerDlg.CreateMoveDlg(story, _context.Queue, _document))
            {
                if (DialogResult.OK == dlg.ShowDialog(this))
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
        }

        #endregion

        /// <summary>
        /// Accept starts in line with the document's validity. The preview is shown when
        /// attachments already exist, and the instructions otherwise.
        /// </summary>
        private void ScannerDlg_Load(object sender, EventArgs e)
        {
            this.Activate();
            AcceptButton.Enabled = _document.IsValid;

            // attachment may exist if coming from Copier
            if (_document.DocAttachments.Count > 0)
            {
                SetActiveView(_preview);
            }
            else
            {
                SetActiveView(_instructions);
            }

            // register to recieve events
            PelvaVio.ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }

        /// <summary>
        /// True only while both buttons are disabled, which is the span from scanner_OnScanNow
        /// until ScanTask_OnCompleted re-enables Cancel.
        /// </summary>
        protected bool IsDialogBusy
        {
            get { return !AcceptButton.Enabled && !CancelButton.Enabled; }
        }

        #region Preview After Scan

        private void OnPreviewAfterScanCheckChanged(object sender, EventArgs args)
        {
            ShowPreviewAfterScan = _skipPreview.Checked;
        }

        /// <summary>
        /// Reads and writes the persisted options on every access instead of caching them. A failed
        /// save is only logged, so the checkbox can then differ from the stored value.
        /// </summary>
        private bool ShowPreviewAfterScan
        {
            get
            {
                OptionsConfig optionsConfig = OptionsConfig.Fetch();
                return optionsConfig.AutoAcceptScans;
            }
            set
            {
                try
                {
                    OptionsConfig optionsConfig = OptionsConfig.Fetch();
                    optionsConfig.AutoAcceptScans = value;
                    optionsConfig.ApplyEdit();
                    optionsConfig.Save();
                }
                catch( Exception ex )
                {
                    LogManager.GetLogger().Error( ex );
                }
            }
        }

        #endregion

        #region IDialogContext Implementation

        /// <summary>
        /// Does nothing if shutdown has already been cancelled. Otherwise it brings this dialog to
        /// the front and vetoes the shutdown with a message that includes the window text.
        /// </summary>
        protected override void OnShutdownRequested(object sender, PelvaVio.Client.Common.Interfaces.Events.ShutdownRequestEventArgs args)
        {
            if (args.Cancel)
            {
                return;
            }

            Activate();
            args.CancelShutdown(Resources.ScanCancelShutdown(Text));
        }

        #endregion

        #region Event Subscriptions/Handlers

        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            // The dialog closes as Cancel once the connection reports that it can no longer
            // connect.
            if (!args.Data.CanConnect)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        [EventSubscription("event://PelvaVio/QuickBooks/CloseDatabase")]
        [EventSubscription("event://PelvaVio/ContextClosing")]
        public void OnContextClosing(object sender, EventArgs args)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Event handler that is triggered when there is a new context available. Loads the first attachment
        /// of the new context into the scanner panel.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="args">context that had updated attachments (if 'valid')</param>
        [EventSubscription("event://ScannerDlg/UpdateContext")]
        public void OnNewContext(object sender, UITaskContextEventArgs args)
        {
            // A new context is ignored after disposal and while a scan is running.
            if (IsDisposed || IsDialogBusy)
            {
                return;
            }

            IDocUploadTask newContext = args.Data as IDocUploadTask;
            if ((newContext == null) || newContext.DocUpload == null)
            {
                return;
            }

            var doc = newContext.DocUpload;
            if (doc.DocAttachments.Count == 0)
            {
                return;
            }

            // Only the first attachment of the new context is used, and it is passed to the
            // scanner panel as a file to upload.
            _source = FileSource.ScanSnap;
            var attachment = doc.DocAttachments[0];
            _scanner.UploadFile(new UploadFileEventArgs(attachment.File.Path));
        }

        #endregion

        /// <summary>
        /// Removing a freshly created delegate still detaches the handler, because delegate
        /// equality compares the target and the method.
        /// </summary>
        private void ScannerDlg_Disposed(object sender, EventArgs e)
        {
            PelvaVio.ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
            _document.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_document_PropertyChanged);

            if (_attachments != null)
            {
                _attachments.Dispose();
            }
            _attachments = null;

            if (_preview != null)
            {
                _preview.Dispose();
                _preview = null;
            }
        }

        /// <summary>
        /// Handles several chosen files only for a DocUpload document, and only after the user
        /// confirms a warning that states the file count. On Yes, the attachments are replaced with
        /// one per path and the document is set to automatic naming. The dialog closes after both
        /// answers, including No and a non-DocUpload document.
        /// </summary>
        void scanner_OnUploadFiles(object sender, UploadFilesEventArgs args)
        {
            FeatureTracking.Handler attachFileHandler = null;
            if ( IsDisposed || IsDialogBusy || args.FilePaths == null || args.FilePaths.Length == 0 )
            {
                return;
            }

            try
            {
                if ( _document is DocUpload && DialogResult.Yes == MessageBox.Show(this, Resources.WarnMultipleUpload(args.FilePaths.Length), Resources.ConfirmationRequired, MessageBoxButtons.YesNo) )
                {
                    // The body is disabled while the attachments are rebuilt, and the finally
                    // block re-enables it even if adding a path throws.
                    DialogBody.Enabled = false;
                    try
                    {
                        _attachments.Clear();
                        _document.DocAttachments.Clear();
                        _document.Name = DocUpload.UseAutomaticNaming;
                        foreach( string path in args.FilePaths )
                        {
                            _document.DocAttachments.Add( DocAttachment.New( path ) );
                        }

                        // The queue upload, run with a NullStatus, is wrapped in a handler that is
                        // passed to the browse tracking entry.
                        attachFileHandler = attachFileHandler ?? new FeatureTracking.Handler( () => PelvaVio.ServiceManager.Instance.Get<IQueueManager>().Upload( new NullStatus(), _context.Queue, (DocUpload)_document ) );
                        FeatureTracking.CreateAttachByBrowse( attachFileHandler );
                    }
                    finally
                    {
                        DialogBody.Enabled = true;
                    }
                }

                Close();
            }
            catch( Exception ex )
            {
                ExceptionHandling.Instance.OnError( Resources.UploadDocFailed, ex );
            }
        }

        /// <summary>
        /// Replaces the attachments with the single chosen file. The document takes the file name,
        /// so C:\docs\invoice.pdf becomes invoice.pdf, unless the path is a managed temp file, in
        /// which case the task's auto title is used.
        /// </summary>
        private void scanner_OnUploadFile(object sender, UploadFileEventArgs args)
        {
            if( IsDisposed || IsDialogBusy )
            {
                return;
            }

            try
            {
                _attachments.Clear();
                if( !PelvaVio.ServiceManager.Get<IManagedTempFileService>().IsTempPath( args.FilePath ) )
                {
                    _document.Name = Path.GetFileName( args.FilePath );
                }
                else
                {
                    _document.Name = _context.AutoTitle;
                }

                _document.DocAttachments.Clear();
                _document.DocAttachments.Add( DocAttachment.New( args.FilePath ) );
                // Showing the preview can click Accept straight away when the auto-accept checkbox
                // is checked.
                SetActiveView( _preview );
                _source = FileSource.Browse;
            }
            catch( Exception ex )
            {
                ExceptionHandling.Instance.OnError( Resources.UploadDocFailed, ex );
            }
        }

        private void SetActiveView(Control view)
        {
            this.SuspendLayout();
            // The assignment inside the condition both sets the preview's visibility and tests it.
            if (_preview.Visible = object.ReferenceEquals(_preview, view))
            {
                // When auto-accept is on and the document is valid, Accept is clicked instead of
                // the results being rendered.
                if ((AcceptButton.Enabled) && (_skipPreview.Checked))
                {
                    AcceptButton.PerformClick();
                }
                else
                {
                    _preview.DisplayResults( _document );
                }
            }

            _instructions.Visible = object.ReferenceEquals(_instructions, view);
            _progress.Visible = object.ReferenceEquals(_progress, view);
            _inboxItemInfo.Visible = object.ReferenceEquals(_inboxItemInfo, view);
            this.ResumeLayout();
            // Update repaints at once, so the new panel appears before any long work that follows.
            this.Update();
        }

        /// <summary>
        /// Success is reported only for an OK close, and only for a source other than None. The
        /// progress panel is cancelled on every close.
        /// </summary>
        private void ScannerDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if( DialogResult == DialogResult.OK )
            {
                switch( _source )
                {
                    case FileSource.Browse:
                        FeatureTracking.CreateAttachByBrowse( null ).OnSuccess();
                        break;

                    case FileSource.Scanner:
                        FeatureTracking.CreateAttachByTwainScanner().OnSuccess();
                        break;

                    case FileSource.ScanSnap:
                        FeatureTracking.CreateAttachByScanSnap().OnSuccess();
                        break;
                }
            }

            _progress.Cancel();
        }

        /// <summary>
        /// Both buttons are disabled so the dialog counts as busy during the scan. The status and
        /// image handlers are attached before PerformScan starts, so early events are not missed.
        /// </summary>
        private void scanner_OnScanNow(object sender, ScanNowEventArgs args)
        {
            SetActiveView(_progress);
            _attachments.Clear();

            AcceptButton.Enabled = false;
            CancelButton.Enabled = false;

            // hookup ops
            args.Status.OnComplete += new EventHandler<CompleteEventArgs>(ScanTask_OnCompleted);
            args.Status.OnError += new EventHandler<PelvaVio.Core.Threading.Interfaces.ErrorEventArgs>(Status_OnError);
            args.OnImageReceived += new ImageScannedEventHandler(ScanTask_OnImageRecieved);

            // start the svc
            _progress.PerformScan(sender, args);
        }

        /// <summary>
        /// Each page is saved as a TIFF temp file, with the extension taken from the format's
        /// ToString, and added to the image collection. A failing page is reported, and later pages
        /// are still handled.
        /// </summary>
        private void ScanTask_OnImageRecieved(object sender, ImageScannedEventArgs args)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                // capture to temp file
                var storage = ImageFormat.Tiff;

                IManagedTempFile temp = PelvaVio.ServiceManager.Get<IManagedTempFileService>().CreateWithExtension(storage.ToString());
                args.Image.SaveTo(temp.Path, storage);

                // add the file
                _attachments.Add(temp);
                _source = FileSource.Scanner;
            }
            catch (Exception ex)
            {
                ExceptionHandling.Instance.OnError(Resources.UploadDocFailed, ex);
            }
        }

        private void Status_OnError(object sender, PelvaVio.Core.Threading.Interfaces.ErrorEventArgs args)
        {
            if (IsDisposed)
            {
                return;
            }

            ExceptionHandling.Instance.OnError(args.Data.Message, args.Data.Error);
        }

        /// <summary>
        /// On failure the attachments are cleared and the instructions are shown again. On success
        /// the name is set first, because RebuildPdfFile passes it as the PDF title. Only Cancel is
        /// re-enabled here, and Accept follows the document's validity.
        /// </summary>
        private void ScanTask_OnCompleted(object sender, CompleteEventArgs args)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                if (args.Data.Success != CompleteStatus.Success)
                {
                    _document.DocAttachments.Clear();
                    SetActiveView(_instructions);
                }
                else
                {
                    _document.Name = _context.AutoTitle;
                    RebuildPdfFile();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandling.Instance.OnError(Resources.UploadDocFailed, ex);
            }
            finally
            {
                CancelButton.Enabled = true;
            }
        }

        /// <summary>
        /// Writes every collected image into a new PDF attachment, with an author string built from
        /// the user's id, name and email. If writing fails, the new attachment is disposed and the
        /// error rethrown, leaving the existing attachments unchanged.
        /// </summary>
        private void RebuildPdfFile()
        {
            DocAttachment attachment = DocAttachment.NewExtension("pdf");

            try
            {
                UserInfo userInfo = UserInfo.Get();
                string author = Resources.PdfAuthorFormat( userInfo.Id, userInfo.Name, userInfo.Email);

                using( Stream stream = attachment.File.OpenWrite() )
                {
                    _attachments.SavePdfTo( _document.Name, author, stream );
                }
            }
            catch
            {
                attachment.Dispose();
                throw;
            }

            // replace existing Attachment
            if (_document.DocAttachments.Count == 0)
            {
                _document.DocAttachments.Add(attachment);
            }
            else
            {
                _document.DocAttachments[0] = attachment;
            }

            SetActiveView(_preview);
        }

        private void preview_OnRotateImage(object sender, ImageRotateEventArgs args)
        {
            this.SuspendLayout();

            try
            {
                // Preview page numbers start at 1 and collection indexes at 0, so page 1 rotates
                // image 0. The whole PDF is then rebuilt.
                _attachments.Rotate(args.ImageIndex - 1, args.RotateAngle);
                RebuildPdfFile();
            }
            catch (Exception ex)
            {
                ExceptionHandling.Instance.OnError(Resources.UploadDocFailed, ex);
            }
            finally
            {
                this.ResumeLayout(true);
            }
        }

        private void preview_OnAllowRotateImage(object sender, AllowImageRotateEventArgs args)
        {
            // With 3 images, pages 1 to 3 can be rotated, and 0 or 4 are refused.
            args.Allowed = ((args.ImageIndex > 0) && (args.ImageIndex <= _attachments.Count));
        }

        private void _document_PropertyChanged(object sender, EventArgs e)
        {
            // Property changes can be raised off the UI thread, so they are re-posted with
            // BeginInvoke before the button is touched.
            if (InvokeRequired)
            {
                // forward onto the main thread
                BeginInvoke(new System.ComponentModel.PropertyChangedEventHandler(_document_PropertyChanged), sender, e);
                return;
            }

            // Guards against a change being raised before the footer buttons exist.
            if( AcceptButton != null )
            {
                AcceptButton.Enabled = _document.IsValid;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only designer components are released here. The broker subscription, the image
            // collection and the preview are released in ScannerDlg_Disposed.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        #region InitializeComponent

        private void InitializeComponent()
        {
            //
            // ScannerDlg
            //
            this.SuspendLayout();
            DialogBody.Size = new System.Drawing.Size(677, 380);
            this.ClientSize = new System.Drawing.Size(677, 480);
            this.Name = "ScannerDlg";
            this.Text = "Attach Documents - BelnoRen";
            this.ResumeLayout(false);
        }

        #endregion //InitializeComponent
    }
}
