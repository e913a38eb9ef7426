/*
 * Hosts a scan control docked at the top and a scan-properties view filling the rest, both built
 * around one document. The panel re-raises the scan control's scan, upload and browse events to
 * its own subscribers and adds one step of its own: it reveals the properties view once content
 * exists. That happens when a single-file upload is forwarded or when a scan's completion reports
 * success. The properties view starts visible only if the document already has attachments.
 */
using System;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Scanner.UI.Events;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Scanner.UI.Panels
{
    public class ScannerPanel : UserControl
    {
        private IDocument _document;
        private InboxDetails _inboxDataDetails;
        private ScanControl _scanControl;
        private ScanProperties _scanProperties;
        private System.ComponentModel.IContainer components;

        public event ScanNowEventHandler OnScanNow;
        public event UploadFileEventHandler OnUploadFile;
        public event UploadFilesEventHandler OnUploadFiles;
        public event EventHandler OnBrowseInbox;

        /// <summary>
        /// Starts with a fresh document from DocUpload.New(), scanning enabled and empty inbox
        /// details.
        /// </summary>
        public ScannerPanel()
            : this(DocUpload.New(), true, new InboxDetails())
        {
        }

        public ScannerPanel(IDocument document, bool allowScan, InboxDetails inboxDataDetails)
        {
            _inboxDataDetails = inboxDataDetails;

            _document = document;
            // Layout is suspended while both child controls are created, so the panel lays out
            // once at the end.
            SuspendLayout();

            InitializeComponent();
            LayoutControls(document, allowScan, inboxDataDetails);

            ResumeLayout(false);
            PerformLayout();
        }

        private void LayoutControls(IDocument document, bool allowScan, InboxDetails inboxDataDetails)
        {
            // When allowScan is false the scan control is disabled but still shown.
            _scanControl = new ScanControl(document, inboxDataDetails);
            _scanControl.Name = "_scanControl";
            _scanControl.Dock = DockStyle.Top;
            _scanControl.Visible = true;
            _scanControl.Enabled = allowScan;
            _scanControl.OnScanNow += _scanControl_OnScanNow;
            _scanControl.OnUploadFile += _scanControl_OnUploadFile;
            _scanControl.OnUploadFiles += _scanControl_OnUploadFiles;
            _scanControl.OnBrowseInbox += _scanControl_OnBrowseInbox;

            _scanProperties = new ScanProperties(document);
            _scanProperties.Name = "_scanProperties";
            _scanProperties.Dock = DockStyle.Fill;
            // A document with no attachments has nothing to show yet, so the properties view stays
            // hidden.
            _scanProperties.Visible = document.DocAttachments.Count > 0;

            // The Fill control is added before the Top one so that docking places the scan strip
            // first and the properties view takes the remaining space.
            Controls.Add(_scanProperties);
            Controls.Add(_scanControl);
        }

        private void _scanControl_OnBrowseInbox(object sender, EventArgs e)
        {
            OnBrowseInbox(sender, e);
        }

        public void SetScanPropertiesVisibility(bool visibilty)
        {
            _scanProperties.Visible = visibilty;
        }

        /// <summary>
        /// Any result other than Success leaves the properties view as it was.
        /// </summary>
        private void ScanTask_OnCompleted(object sender, CompleteEventArgs args)
        {
            if (args.Data.Success == CompleteStatus.Success)
            {
                _scanProperties.Visible = true;
            }
        }

        private void _scanControl_OnScanNow(object sender, ScanNowEventArgs args)
        {
            // Hooks this scan's own status object before forwarding, so the completion of each
            // scan reaches this panel.
            args.Status.OnComplete += ScanTask_OnCompleted;
            OnScanNow(sender, args);
        }

        public void UploadFile(UploadFileEventArgs args)
        {
            _scanControl.UploadFile(args);
        }

        private void _scanControl_OnUploadFile(object sender, UploadFileEventArgs args)
        {
            OnUploadFile(sender, args);
            // Runs after subscribers have handled the upload, so the view appears once the file
            // has been passed on.
            _scanProperties.Visible = true;
        }

        private void _scanControl_OnUploadFiles(object sender, UploadFilesEventArgs args)
        {
            OnUploadFiles(sender, args);
        }

        internal void SetScanControlSize(System.Drawing.Size size)
        {
            // Batches the resize into a single layout pass.
            SuspendLayout();

            _scanControl.Size = size;

            ResumeLayout();
            PerformLayout();
        }

        internal void SetScanPropertyControlSize(System.Drawing.Size size)
        {
            SuspendLayout();

            _scanProperties.Size = size;

            ResumeLayout();
            PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            MinimumSize = new System.Drawing.Size(300, 200);
            Name = "ScannerPanel";
            Size = new System.Drawing.Size(300, 200);
            ResumeLayout(false);
        }
    }
}
