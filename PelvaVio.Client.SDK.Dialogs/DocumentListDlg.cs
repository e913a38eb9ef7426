/*
 * Shows the documents of one list with an editor for the selected document below it, and opens or
 * shares a document from a context menu or a double-click. Selecting a row passes the document to
 * the editor, and saving in the editor reloads the list. Opening saves a copy into a private temp
 * folder and starts it. That folder is deleted with everything in it when the dialog is disposed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.SDK.Dialogs.Events;
using PelvaVio.Client.SDK.Dialogs.IO;
using PelvaVio.Client.SDK.Dialogs.Panels.Documents;
using PelvaVio.Client.SDK.Dialogs.Utilities;
using PelvaVio.Client.SDK.Implementation.ObjectModel;
using PelvaVio.Core;

namespace PelvaVio.Client.SDK.Dialogs
{
    /// <summary>
    /// The documents of the host's current item: the list (files dropped on it are attached), the
    /// selected document's name and description (editable), and a menu to open it or send a link to
    /// it. Double-click opens a document.
    /// </summary>
    public class DocumentListDlg : DocListContainerDlg
    {
        private readonly IContextDocumentList _documents;
        private readonly DocumentProperties _properties;
        /// <summary>
        /// Holds the copies made by opening, so files that started programs have open stay on disk
        /// for as long as the dialog exists.
        /// </summary>
        private readonly TempDirectory _temp;

        public DocumentListDlg(IContextDocumentList documents)
            : base(DialogFooterStyle.Close)
        {
            _documents = documents;
            _temp = new TempDirectory();

            Icon = ClientArtwork.ico_document_16;
            HeaderImage = ClientArtwork.folder_document_48;
            DialogBody.Padding = new Padding(0);
            DialogBody.Size = new System.Drawing.Size(560, 340);

            _properties = new DocumentProperties();
            _properties.Dock = DockStyle.Bottom;
            // Reloads the list after an edit is saved so the rows reflect the saved values.
            _properties.OnDocumentSaved += delegate { ListPanel.RefreshContents(); };

            var menu = new ContextMenuStrip();
            var open = menu.Items.Add("Open", null, delegate { OpenDocument(ListPanel.CurrentDocument); });
            var sendLink = menu.Items.Add("Send Link...", null, delegate { SendLink(ListPanel.CurrentDocument); });
            // With nothing selected the menu is cancelled. Otherwise Open needs a document whose
            // state is DocumentAvailable, and Send Link needs a ContextDocument, the same type
            // SendLink requires.
            menu.Opening += delegate(object sender, System.ComponentModel.CancelEventArgs e)
            {
                IContextDocument doc = ListPanel.CurrentDocument;
                e.Cancel = doc == null;
                if (doc != null)
                {
                    open.Enabled = doc.DocumentState == DocumentState.DocumentAvailable;
                    sendLink.Enabled = doc is ContextDocument;
                }
            };
            ListPanel.ContextMenuStrip = menu;
            ListPanel.CanUseAttach = documents.CanAttach;
            ListPanel.OnDocumentSelected += ListPanelOnDocumentSelected;
            ListPanel.DoubleClick += delegate { OpenDocument(ListPanel.CurrentDocument); };
            // Double-clicks on child controls do not reach the panel's own DoubleClick, so each
            // child present now gets the same handler. Children added later are not covered.
            foreach (Control c in ListPanel.Controls)
                c.DoubleClick += delegate { OpenDocument(ListPanel.CurrentDocument); };

            DialogBody.Controls.Add(ListPanel);
            // Added after the list, the editor sits further back in the z-order, so docking gives
            // it its bottom strip before the list is laid out.
            DialogBody.Controls.Add(_properties);

            SetContext(documents.AutoName, documents.AutoDescription, documents);
            Disposed += delegate { _temp.Dispose(); };
        }

        private void ListPanelOnDocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            _properties.CurrentDocument = args.Data;
        }

        /// <summary>
        /// Downloads the document to a temp folder and opens it with its program.
        /// </summary>
        private void OpenDocument(IContextDocument document)
        {
            if (document == null)
                return;
            using (new DialogActivity(this))
            {
                try
                {
                    // Only the last segment of the name is used, so the copy lands directly in the
                    // temp folder.
                    string path = Path.Combine(_temp.TempPath, Path.GetFileName(document.Name));
                    var progress = new ProgressMonitor();
                    document.SaveAs(path, progress);
                    // A failed save becomes an exception so it reaches the same error handler as
                    // other failures and nothing is started.
                    if (!progress.Succeeded)
                        throw new IOException(progress.Message);
                    Process.Start(path);
                }
                catch (Exception ex)
                {
                    ExceptionHandling.Instance.OnError(ex);
                }
            }
        }

        private void SendLink(IContextDocument document)
        {
            var contextDocument = document as ContextDocument;
            if (contextDocument == null)
                return;
            using (var dlg = new SendLinkDlg(contextDocument))
            {
                dlg.ShowDialog(this);
            }
        }
    }
}
