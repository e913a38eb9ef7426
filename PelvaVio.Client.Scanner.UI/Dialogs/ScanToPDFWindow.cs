/*
 * Hosts the scan-to-PDF window: a scan control and a name/description panel on the left feed pages
 * into a PDF builder on the right, and closing with Save writes the built PDF through the task
 * context. Scanned pages arrive through OnScanNow, which runs a ScanOperation under a modal
 * progress dialog and adds its temporary TIFF files to the builder. Picked files arrive through
 * OnAddFile. While the window is shown it also listens on a static scan-received event so that
 * files sent elsewhere can be taken in here. OnFormClosing decides whether to save, warn or stay
 * open, and drops that static subscription only once the close actually proceeds.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Common.UI.Panels;
using PelvaVio.Client.Scanner.UI.Events;
using PelvaVio.Client.Scanner.UI.Panels;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Scanner.UI.Dialogs
{
    /// <summary>
    /// Scan To PDF dialog window
    /// </summary>
    public class ScanToPDFWindow : DialogBox
    {
        /// <summary>
        /// The task context
        /// </summary>
        private readonly ScanDocumentTaskContext _ctx;

        private System.ComponentModel.IContainer components;
        private SplitContainer _splitter;
        /// <summary>
        /// Raises OnScanNow and OnAddFile, which are wired to this window in InitializeComponent.
        /// </summary>
        private ScanController ScanControl;
        private ToolStrip toolStrip1;
        /// <summary>
        /// Supplies the file name and description that OnFormClosing validates and copies into the
        /// context, and its own IsModified also counts when deciding whether to save or warn.
        /// </summary>
        private ScanPdfProperties _properties;
        /// <summary>
        /// Holds the pages being assembled; its IsModified and CanSavePdf gate the Save button and
        /// the save on close.
        /// </summary>
        private PdfBuilderPanel _builder;

        public ScanToPDFWindow()
            : base(DialogHeaderStyle.Icon, DialogFooterStyle.OkCancel)
        {
            InitializeComponent();
            TitleText = "Scan Document";
            SubTitleText = "Scan a document";
            HeaderImage = ClientArtwork.scansnap_48;

            // The toolstrip is laid out but hidden, and Save stays disabled until OnContentChanged
            // sees modified, savable content.
            toolStrip1.Visible = false;
            AcceptButton.Enabled = false;
            AcceptButton.Text = "&Save";

            AutoSaveOnClose = true;
            SavePosition = true;
        }

        /// <summary>
        /// Loads the context's existing files into a fresh builder document, then clears IsModified
        /// so that the preloaded pages alone do not count as a change on close.
        /// </summary>
        public ScanToPDFWindow(ScanDocumentTaskContext ctx)
            : this()
        {
            _ctx = ctx;
            TitleText = _ctx.DisplayTitle;
            SubTitleText = _ctx.DisplayDescription;

            // Builder errors go to HandleError, and content changes recompute the Save button
            // state.
            _builder.OnError += OnErrorEvent;
            _builder.ContentChanged += OnContentChanged;
            _builder.SelectionChanged += OnSelectionChanged;

            _builder.OpenFileNew();
            foreach (string s in _ctx.EditFiles)
            {
                _builder.AddDocument(s, true);
            }
            _builder.IsModified = false;

            _properties.Context = _ctx;
        }

        private void OnContentChanged(object sender, System.EventArgs e)
        {
			// Example: with a context, modified pages and CanSavePdf true, Save is enabled; a
			// window built without a context never enables it.
			AcceptButton.Enabled = _ctx != null && _builder.IsModified && _builder.CanSavePdf;
        }

        private void OnSelectionChanged(object sender, System.EventArgs e)
        {
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            // Announces the opening and starts taking files from the static scan-received event;
            // OnFormClosing's finally block removes this subscription only if the close goes
            // ahead.
            ScanWindowOpenRequestEventArgs.Publish(GetType());
            ScanReceivedTarget.ScanRecievedIntetrrupt += InterruptScanRecieved;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            try
            {
                // EndEditing runs before the modified flags are read so that an open edit is
                // settled first; a true result keeps the window open.
                if (_builder.EndEditing())
                {
                    e.Cancel = true;
                    return; // user cancelled the edit
                }

                // A change to either the pages or the name/description counts as a modification.
                bool isModified = _builder.IsModified || this._properties.IsModified;
                if (DialogResult == DialogResult.OK && isModified == true)
                {
                    // The thrown exception lands in the general catch below, which keeps the
                    // window open and shows the error.
                    if (_builder.CanSavePdf == false)
                        throw new InvalidOperationException();

                    _ctx.Name = _properties.FileName.Trim();
                    _ctx.Description = _properties.Description.Trim();
                    
                    // FixName serves as a check: if making the name file-system compatible changes
                    // it in any way, the name is refused and the user must edit it.
                    string fileSystemName = FileSystemCompatibleName.FixName(_ctx.Name);
                    if (string.IsNullOrEmpty(_ctx.Name))
                    {
                        MessageBox.Show(this, Resources.FileNameIsEmpty,
                                        Resources.InvalidName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);

                        e.Cancel = true;
                        return;
                    }
                    if (fileSystemName != _ctx.Name)
                    {
                        MessageBox.Show(this, Resources.FileNameNotValid,
                                        Resources.InvalidName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);

                        e.Cancel = true;
                        return;
                    }

                    // The PDF is written to a temporary file and handed to the context only after
                    // both name checks pass, and the properties panel then persists its
                    // autocomplete history.
                    string pdfFileName = _builder.SaveToTempFile();
                    _ctx.SaveDocument(pdfFileName);
                    _properties.SerializeAutoCompleteSource();
                }
                else if (isModified)
                {
                    // warn the user
                    var result = MessageBox.Show(this, Resources.ConfirmClose,
                                                 Resources.ConfirmationRequired,
                                                 MessageBoxButtons.YesNo,
                                                 MessageBoxIcon.Question,
                                                 MessageBoxDefaultButton.Button2);
                    e.Cancel = result != DialogResult.Yes;   // don't cancel if the user specifies "Yes" to discard PDF
                }
                // Publishes the close notification and lets the base form handle the event with
                // whatever Cancel value the branches above set.
                ScanWindowClosedRequestEventArgs.Publish(GetType());
                base.OnFormClosing(e);
            }
            catch (OperationCanceledException)
            {
                // A cancelled operation keeps the window open so the scanned pages are not lost.
                e.Cancel = true;
                return;
            }
            catch (Exception ex)
            {
                // Any other failure, including the InvalidOperationException above, keeps the
                // window open and is reported through HandleError.
                e.Cancel = true;
                HandleError(ex);
            }
            finally
            {
                // Only a close that proceeds drops the static subscription, so a refused close
                // keeps taking incoming files.
                if (!e.Cancel)
                {
                    ScanReceivedTarget.ScanRecievedIntetrrupt -= InterruptScanRecieved;
                }
            }
        }

        // The document was accidently sent to suite from editor but opened in here. 
        // So add image to the builder and delete the temp file
        private void InterruptScanRecieved(object sender, ScanFileReceivedEventArgs e)
        {
            // Acts only on events already marked Canceled whose temp file still exists and whose
            // original extension the builder accepts; a null OriginalPath yields an empty
            // extension.
            if (e.Canceled && File.Exists(e.File.Path) && _builder.CanAddFileByType(Path.GetExtension(e.OriginalPath ?? "") ?? ""))
            {
                try
                {
                    // Invoke runs AddDocument on the builder's UI thread and waits for it, so the
                    // file is added before Canceled is cleared and the temp file deleted; if
                    // adding fails, Canceled stays set and the file stays in place.
                    _builder.Invoke(new Action<string>(file => _builder.AddDocument(file, true)), e.File.Path);
                    e.Canceled = false;
                    File.Delete(e.File.Path);
                }
                catch (Exception ex)
                {
                    LogManager.GetLogger().Warn(ex);
                }
            }
        }

        private void OnErrorEvent(object sender, ErrorEventArgs err)
        {
            HandleError(err.GetException());   // handle the error
        }

        private void HandleError(Exception exception)
        {
            try
            {
                if (exception is System.Threading.ThreadAbortException || exception is OperationCanceledException)
                    return;     // don't show an error for an aborted/cancelled operation

                Logger.Error(exception);
                // The message box is owned by this form only when its handle exists and the call
                // is on the UI thread; otherwise it is shown without an owner.
                IWin32Window w = IsHandleCreated && InvokeRequired == false ? this : null;
                MessageBox.Show(w, exception.Message, exception.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch
            {
                // just eat the exception
            }
        }

        /// <summary>
        /// The progress dialog calls job.Run; afterwards the collected page files are added in scan
        /// order inside the using block, before the job disposes its temporary directory.
        /// </summary>
        private void OnScanNow(object sender, ScanNowEventArgs args)
        {
            // Run on background thread
            using (var job = new ScanOperation(args))
            {
                using (var progress = new ProgressDlg2(job.Run))
                {
                    progress.ShowDialog(this);
                }
                foreach (var filename in job.FileNames)
                {
                    _builder.AddDocument(filename, true);
                }
            }
            // Reactivation and focus are posted rather than run directly, so they execute after
            // this handler returns and the progress dialog has closed.
            BeginInvoke((MethodInvoker)Activate);
            BeginInvoke((MethodInvoker) (() => _builder.Focus()));
        }

        /// <summary>
        /// A single picked file is added the same way, with the focus change posted.
        /// </summary>
        private void OnAddFile(string filename)
        {
            _builder.AddDocument(filename, true);
            BeginInvoke((MethodInvoker)(() => _builder.Focus()));
        }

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

        /// <summary>
        /// In this layout, the splitter's Panel1 keeps a fixed width (minimum 280, starting at
        /// 300), with the scan control docked on top at a held height of 228 and the properties
        /// panel below it. Panel2 is filled by the builder. The ScanControl events are wired here,
        /// so scanning and adding files work even in a window built without a context.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._splitter = new System.Windows.Forms.SplitContainer();
            this._properties = new PelvaVio.Client.Scanner.UI.Panels.ScanPdfProperties();
            this.ScanControl = new PelvaVio.Client.Scanner.UI.Panels.ScanController();
            this._builder = new PelvaVio.Client.Common.UI.Panels.PdfBuilderPanel();
            this.DialogBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._splitter)).BeginInit();
            this._splitter.Panel1.SuspendLayout();
            this._splitter.Panel2.SuspendLayout();
            this._splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // DialogBody
            // 
            this.DialogBody.Controls.Add(this._splitter);
            this.DialogBody.Controls.Add(this.toolStrip1);
            this.DialogBody.Padding = new System.Windows.Forms.Padding(0);
            this.DialogBody.Size = new System.Drawing.Size(884, 462);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(884, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // _splitter
            // 
            this._splitter.BackColor = System.Drawing.Color.Silver;
            this._splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._splitter.Location = new System.Drawing.Point(0, 25);
            this._splitter.Name = "_splitter";
            // 
            // _splitter.Panel1
            // 
            this._splitter.Panel1.BackColor = System.Drawing.Color.White;
            this._splitter.Panel1.Controls.Add(this._properties);
            this._splitter.Panel1.Controls.Add(this.ScanControl);
            this._splitter.Panel1MinSize = 280;
            // 
            // _splitter.Panel2
            // 
            this._splitter.Panel2.Controls.Add(this._builder);
            this._splitter.Size = new System.Drawing.Size(884, 437);
            this._splitter.SplitterDistance = 300;
            this._splitter.SplitterWidth = 6;
            this._splitter.TabIndex = 1;
            // 
            // _properties
            // 
            this._properties.Dock = System.Windows.Forms.DockStyle.Top;
            this._properties.Location = new System.Drawing.Point(0, 228);
            this._properties.MinimumSize = new System.Drawing.Size(250, 140);
            this._properties.Name = "_properties";
            this._properties.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._properties.Size = new System.Drawing.Size(300, 140);
            this._properties.TabIndex = 1;
            // 
            // ScanControl
            // 
            this.ScanControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ScanControl.Location = new System.Drawing.Point(0, 0);
            this.ScanControl.MaximumSize = new System.Drawing.Size(1000, 228);
            this.ScanControl.MinimumSize = new System.Drawing.Size(200, 228);
            this.ScanControl.Name = "ScanControl";
            this.ScanControl.Size = new System.Drawing.Size(300, 228);
            this.ScanControl.TabIndex = 0;
            this.ScanControl.OnScanNow += new PelvaVio.Client.Scanner.UI.Events.ScanNowEventHandler(this.OnScanNow);
            this.ScanControl.OnAddFile += new System.Action<string>(this.OnAddFile);
            // 
            // _builder
            // 
            this._builder.AutoScroll = true;
            this._builder.AutoScrollMinSize = new System.Drawing.Size(20, 40);
            this._builder.ColSpacing = 20;
            this._builder.Dock = System.Windows.Forms.DockStyle.Fill;
            this._builder.IsModified = false;
            this._builder.Location = new System.Drawing.Point(0, 0);
            this._builder.Name = "_builder";
            this._builder.Padding = new System.Windows.Forms.Padding(20);
            this._builder.RowSpacing = 40;
            this._builder.Size = new System.Drawing.Size(578, 437);
            this._builder.TabIndex = 0;
            // 
            // ScanToPDFWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 562);
            this.Name = "ScanToPDFWindow";
            this.Text = "Scan Document - BelnoRen";
            this.DialogBody.ResumeLayout(false);
            this.DialogBody.PerformLayout();
            this._splitter.Panel1.ResumeLayout(false);
            this._splitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitter)).EndInit();
            this._splitter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
