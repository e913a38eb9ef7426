/*
 * Adds an inbox folder browser to the document list dialog and keeps the list in step with the
 * browser's selection. Every path that changes what is shown (a selection change, SetSelection, a
 * refresh or a queue-updated broker event) goes through SyncBrowser, which calls SetContext with
 * the selected folder's permissions and documents. The upload, attach and browse hooks all act on
 * the selected folder and throw OperationCanceledException when none is selected. The dialog is a
 * broker subscriber while open and closes itself when the connection can no longer be made.
 */
using System;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DocManager.UI.Panels;
using PelvaVio.Core.EventBroker;
using PelvaVio.Resources;

namespace PelvaVio.Client.DocManager.UI.Dialogs
{
    /// <summary>
    /// Base dialog for browsing inbox folders.
    /// </summary>
	internal abstract class InboxBaseViewDlg : DocListContainerDlg
    {
        protected readonly BrowseInboxFolder _browser;

        /// <summary>
        /// Supplied by the concrete dialog; it is the target of every upload and the queue passed
        /// to SetContext.
        /// </summary>
        protected abstract QueueName QueueName { get; }

        private void InitializeComponent()
        {
            DialogBody.Size = new System.Drawing.Size(670, 380);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(670, 480);
            Name = "InboxDocManagerDlg";
            ResumeLayout(false);
        }

        /// <summary>
        /// The title and icon are set before InitializeComponent fixes the body and client sizes;
        /// the browser is created here but added to DialogBody by a subclass.
        /// </summary>
        protected InboxBaseViewDlg(DialogFooterStyle footerStyle)
            : base(footerStyle)
        {
            TitleText = Resources.DocumentListTitle;
            SubTitleText = String.Empty;
            Text = Resources.DocumentListTitle;
            Icon = PelvaVio.Resources.Artwork.ico_document_16;
            InitializeComponent();
            Disposed += Form_Disposed;
            Load += Form_Load;

            HeaderImage = PelvaVio.Resources.Artwork.folder_document_48;

            DialogBody.Padding = new Padding(0);
            _browser = new BrowseInboxFolder();
            _browser.SelectionChanged += browser_SelectionChanged;
            _listPanel.SetBrowseButton();

        }

        /// <summary>
        /// By default, upload permission is the folder's CanCreateFiles; the result becomes
        /// canCreate in SetContext, which also gates file drops.
        /// </summary>
        protected virtual bool CanUploadTo(BrowserInfo item)
        {
            return item.CanCreateFiles;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            try
            {
                // The inbox view state is saved only when a folder is selected; any exception is
                // logged as a warning, so it does not stop the form from closing.
                if (_browser.SelectedItem != null)
                {
                    // remember the current inbox view
                    _browser.SaveInboxViewState();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }

            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Sets the default selected inbox.
        /// </summary>
        /// <param name="selection"></param>
        protected void SetSelection(BrowserInfo selection)
        {
            _browser.SetSelection(selection);
            SyncBrowser();
        }

        private void browser_SelectionChanged(object sender, DataEventArgs<BrowserInfo> e)
        {
            SyncBrowser();
        }

        private void SyncBrowser()
        {
            // Browser index 0 is treated as the all-folders view and gets its own subtitle; any
            // other index uses the inbox subtitle.
            string subtitle = _browser.SelectedIndex == 0 ? Resources.AllFoldersTabSubTitle : Resources.InboxTabSubTitle;

            BrowserInfo info = _browser.SelectedItem;
            // Without a selection, the context is disabled with no read or create rights and an
            // empty document set.
            if (info == null)
                SetContext(info != null, Resources.ShoeboxDocListTile, subtitle, QueueName, false, false, DocInfoEnumerator.Empty);
            else
                SetContext(true, Resources.ShoeboxDocListTile, subtitle, QueueName, info.CanRead, CanUploadTo(info), info.GetDocuments());
        }

        /// <summary>
        /// OK moves the browser to the picked folder; otherwise, if the dialog reports a newly
        /// created folder, the browser moves to that folder instead.
        /// </summary>
        protected override void BrowseClick()
        {
            if (_browser.SelectedItem == null)
                throw new OperationCanceledException();

            using (var dlg = new FolderBrowserDlg(_browser.SelectedItem))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _browser.SetBrowserItem(dlg.SelectedItem);
                }
                else if (dlg.SelectNewFolder)
                {
                    _browser.SetBrowserItem(dlg.NewFolder);
                }
            }
        }

        /// <summary>
        /// Every upload built here goes to this dialog's QueueName, whatever folder is selected.
        /// </summary>
        protected override DocUpload CreateDocUpload(out QueueName qname)
        {
            if (_browser.SelectedItem == null)
                throw new OperationCanceledException();

            qname = QueueName;
            return _browser.SelectedItem.CreateUpload();
        }

        /// <summary>
        /// The upload context targets the selected folder, defaults to an empty description and the
        /// upload's own name, and allows every inbox option.
        /// </summary>
        protected override void RequestAttach()
        {
            if (_browser.SelectedItem == null)
                throw new OperationCanceledException();

            DocUpload upload = _browser.SelectedItem.CreateUpload();
            // also set arguments for name and description based on repository details and document name

            DocUploadContextImpl context = new DocUploadContextImpl(this, QueueName, upload,
                Resources.InboxDocumentOperationName(_browser.SelectedItem.Name), new DynamicData(""), new DynamicData(upload.Name));
            context.InboxDataDetails.AllowInbox = InboxState.All;

            context.Show();
        }

        /// <summary>
        /// A queue update re-reads the selected folder's documents, so queued uploads and deletes
        /// appear without a manual refresh.
        /// </summary>
        [EventSubscription("event://PelvaVio/DataQueueUpdated")]
        public void OnQueueUpdate(object sender, DataQueueUpdatedEventArgs args)
        {
            SyncBrowser();
        }

        protected override void RefreshContents()
        {
            // this will pull the data again 
            SyncBrowser();
        }

        private void Form_Load(object sender, EventArgs e)
        {
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }

        private void Form_Disposed(object sender, EventArgs e)
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            // Losing the ability to connect cancels and closes the dialog.
            if (!args.Data.CanConnect)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Left and Right are handled here only while the browser's navigation menu has focus:
            // Left goes to the parent folder when there is one and otherwise falls through; Right
            // always browses the last menu and consumes the key.
            if (!_browser.NavMenuHasFocus)
                return base.ProcessCmdKey(ref msg, keyData);

            if (keyData == Keys.Left)
            {
                // Left navigates up to the parent folder.
                if (_browser.SelectedItem != null && _browser.SelectedItem.Parent != null)
                {
                    _browser.SetBrowserItem(_browser.SelectedItem.Parent);
                    return true;
                }
            }
            else if (keyData == Keys.Right)
            {
                _browser.BrowseLastMenu();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
