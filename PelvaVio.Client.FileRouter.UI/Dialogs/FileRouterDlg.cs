namespace PelvaVio.Client.FileRouter.UI.Dialogs
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Artwork;
    using Common.Interfaces.Events;
    using Common.Interfaces.Tasks;
    using Common.UI.Dialogs;
    using Core.EventBroker;
    using Panels;

    /// <summary>
    /// The File Router dialog: shown for each file dropped into the Upload to BelnoRen folder, it
    /// offers the routes of FileRouterOptionsPanel. A chosen route closes it with OK; Cancel (or a
    /// route that failed and set RouteCanceled) hands the file back through
    /// RouteFileTo.OnCancelUpload, which moves it out of the watched folder.
    /// </summary>
    public sealed class FileRouterDlg : DialogBox
    {
        private readonly FileRouterTask _context;
        private FileRouterOptionsPanel _optionsPanel;
        private bool _completed;

        public FileRouterDlg(FileRouterTask context)
            : base(DialogHeaderStyle.Standard, DialogFooterStyle.CancelOnly)
        {
            _context = context;

            InitializeComponent();

            TitleText = Resources.RouterDialogTitle;
            SubTitleText = Resources.RouterDialogSubTitle(Path.GetFileName(context.Filename));
            HeaderImage = ClientArtwork.inbox_48;
            TopMost = true;

            // DialogBox registers this form with the broker and unregisters it on Dispose.
            Disposed += OnDisposed;
            FormClosing += OnFormClosing;
        }

        /// <summary>
        /// Set by a route that could not deliver the file; the file is then handed back as
        /// cancelled when the dialog completes.
        /// </summary>
        public bool RouteCanceled { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _optionsPanel = new FileRouterOptionsPanel(this, _context);
            DialogBody.Controls.Add(_optionsPanel);
        }

        /// <summary>
        /// Called by the options panel once a route took the file.
        /// </summary>
        public void FileRouteCompleted(FileRouterRequestEventArgs args)
        {
            _completed = true;

            if (RouteCanceled)
            {
                RouteFileTo.OnCancelUpload(args.Filename);
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                FileRouterRequestEventArgs.Publish(this, args);
                DialogResult = DialogResult.OK;
            }

            Close();
        }

        /// <summary>
        /// Closing without a route (Cancel, the close box) cancels the file, unless BelnoRen is
        /// exiting: then the file stays where it is for the exit notice.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (_completed || _context.IsExiting)
                return;

            _completed = true;
            RouteFileTo.OnCancelUpload(_context.Filename);
        }

        [EventSubscription(@"event://PelvaVio/FileRouteExitedEventArgs")]
        public void FileRouteExitedEvent(object sender, FileRouteExitedEventArgs args)
        {
            if (!IsHandleCreated || !Visible)
                return;

            _context.IsExiting = true;
            BeginInvoke(new MethodInvoker(Close));
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            FormClosing -= OnFormClosing;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            DialogBody.Padding = new Padding(3);
            DialogBody.Size = new Size(420, 330);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(420, 430);
            MaximizeBox = false;
            MinimumSize = new Size(436, 468);
            Name = @"FileRouterDlg";
            StartPosition = FormStartPosition.CenterScreen;
            Text = @"Upload to BelnoRen";
            ResumeLayout(false);
        }
    }
}
