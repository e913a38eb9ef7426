/*
 * Lists the documents of one document list in a detail view with a single selection, and tells
 * listeners which document is selected each time the selection changes. RefreshContents rebuilds
 * all rows from the list and reselects the previous document by Id. Dragging a row starts a copy
 * drag of that document. Files dropped on the view are attached to the list when both this panel
 * and the list allow it, and the rows are then rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.SDK.Dialogs.Controls;
using PelvaVio.Client.SDK.Dialogs.Events;
using PelvaVio.Client.SDK.Dialogs.Utilities;
using PelvaVio.Core;

namespace PelvaVio.Client.SDK.Dialogs.Panels.Documents
{
    /// <summary>
    /// The documents of one list (an item's documents, or the inbox) as a list view of
    /// <see cref="DocumentListItem"/>s: name, size and date. Selecting raises OnDocumentSelected;
    /// documents can be dragged out (downloaded on drop) and, when attaching is allowed, files
    /// dropped on the list are attached to it.
    /// </summary>
    public class DocumentsPanel : UserControl
    {
        private readonly ListViewDropTarget _list;
        private readonly ImageList _images;
        private IContextDocumentList _documents;
        /// <summary>
        /// Checked together with the list's own CanAttach; a drop attaches only when both are true.
        /// </summary>
        private bool _canUseAttach = true;

        public event EventHandler<DocumentSelectedEventArgs> OnDocumentSelected;

        public DocumentsPanel()
        {
            _images = new ImageList();
            _images.ColorDepth = ColorDepth.Depth32Bit;

            _list = new ListViewDropTarget();
            _list.Name = "_list";
            _list.Dock = DockStyle.Fill;
            _list.View = View.Details;
            _list.FullRowSelect = true;
            // Single selection lets CurrentDocument read just the first selected item.
            _list.MultiSelect = false;
            // Keeps the selected row visible while another control has focus.
            _list.HideSelection = false;
            _list.ShowItemToolTips = true;
            _list.SmallImageList = _images;
            _list.Columns.Add("Name", 260);
            _list.Columns.Add("Size", 80, HorizontalAlignment.Right);
            _list.Columns.Add("Date", 120);
            _list.SelectedIndexChanged += ListSelectedIndexChanged;
            _list.ItemDrag += ListItemDrag;
            _list.FileDrop += ListFileDrop;

            Controls.Add(_list);
            Name = "DocumentsPanel";
            MinimumSize = new System.Drawing.Size(300, 120);
            Size = new System.Drawing.Size(460, 240);
        }

        /// <summary>
        /// When false, files dropped on the list are not attached to it.
        /// </summary>
        public bool CanUseAttach
        {
            get { return _canUseAttach; }
            set { _canUseAttach = value; }
        }

        /// <summary>
        /// The selected document, or null.
        /// </summary>
        public IContextDocument CurrentDocument
        {
            get
            {
                var item = _list.SelectedItems.Count > 0 ? _list.SelectedItems[0] as DocumentListItem : null;
                return item == null ? null : item.Document;
            }
        }

        /// <summary>
        /// Shows the documents of <paramref name="documents"/> (none for null).
        /// </summary>
        public void SetContext(IContextDocumentList documents)
        {
            _documents = documents;
            RefreshContents();
        }

        /// <summary>
        /// Reads the list again, keeping the selection when the document is still there.
        /// </summary>
        public void RefreshContents()
        {
            // The Id is taken before the rows are cleared because every row is rebuilt. For
            // example, if Id X was selected and X is still in the list after the refresh, its new
            // row is selected again; if X is gone, nothing is selected.
            IContextDocument selected = CurrentDocument;
            string selectedId = selected == null ? null : selected.Id;

            // Drawing is suspended during the rebuild, and the finally resumes it even when
            // reading the list throws.
            _list.BeginUpdate();
            try
            {
                _list.Items.Clear();
                if (_documents != null)
                {
                    // Refreshed before Count is read so the ordinals match the list's current
                    // content.
                    _documents.Refresh();
                    var items = new List<ListViewItem>();
                    for (int i = 0; i < _documents.Count; i++)
                    {
                        IContextDocument doc;
                        // Ordinals that cannot be fetched are skipped, so there can be fewer rows
                        // than Count.
                        if (_documents.TryGetByOrdinal(i, out doc))
                            items.Add(new DocumentListItem(_images, doc));
                    }
                    _list.Items.AddRange(items.ToArray());
                    foreach (DocumentListItem item in _list.Items)
                    {
                        if (selectedId != null && item.Document.Id == selectedId)
                            item.Selected = true;
                    }
                }
            }
            finally
            {
                _list.EndUpdate();
            }
        }

        private void ListSelectedIndexChanged(object sender, EventArgs e)
        {
            // With no subscribers the change is ignored; a cleared selection reports null.
            if (OnDocumentSelected != null)
                OnDocumentSelected(this, new DocumentSelectedEventArgs(CurrentDocument));
        }

        private void ListItemDrag(object sender, ItemDragEventArgs e)
        {
            var item = e.Item as DocumentListItem;
            if (item == null || item.Document == null)
                return;
            // DoDragDrop returns only when the drag ends, so the data object is disposed after any
            // drop has used it. Only Copy is offered as the effect.
            using (var data = new FileBeingDragged(item.Document))
            {
                DoDragDrop(data, DragDropEffects.Copy);
            }
        }

        private void ListFileDrop(object sender, FileDropEventArgs e)
        {
            if (!_canUseAttach || _documents == null || !_documents.CanAttach)
                return;
            using (new DialogActivity(this))
            {
                try
                {
                    var progress = new ProgressMonitor();
                    // Every dropped file is attached with the list's AutoDescription.
                    _documents.AttachDocuments(_documents.AutoDescription, e.FileNames, progress);
                }
                catch (Exception ex)
                {
                    ExceptionHandling.Instance.OnError(ex);
                }
            }
            // Runs after a failure too, so the rows show what the list holds once the attach ends.
            RefreshContents();
        }
    }
}
