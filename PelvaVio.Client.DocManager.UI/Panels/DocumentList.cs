/*
 * A list of the documents in a folder, shown as a details ListView under a tool bar. Each tool
 * button, double-click, item drag, Delete or Enter key press and file drop is turned into one of
 * the public events, and the control carries out none of these actions itself. SetContextInfo
 * fills the list and records the read and create rights. Each selection change then recalculates
 * the enabled buttons in UpdateTools and raises OnDocumentSelected with the first selected
 * document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.DocManager.UI.Controls;
using PelvaVio.Client.DocManager.UI.Events;

namespace PelvaVio.Client.DocManager.UI.Panels
{
	/// <summary>
	/// The list of documents of the current folder, with a tool bar for the actions on them. The
	/// panel only raises events; the dialog that holds it does the work.
	/// </summary>
	public class DocumentList : UserControl
	{
		/// <summary>
		/// Raised after each selection change and at the end of every SetContextInfo, with the
		/// first selected document or null.
		/// </summary>
		public event EventHandler<DocumentSelectedEventArgs> OnDocumentSelected;
		public event EventHandler OnAttachDocument;
		public event EventHandler OnDocumentSave;
		public event EventHandler OnDocumentOpen;
		public event EventHandler OnDocumentPrint;
		public event EventHandler OnContentDoubleClick;
		public event EventHandler OnDocumentDelete;
		public event EventHandler OnDragFiles;
		public event EventHandler OnDocumentGetLink;
		public event EventHandler OnBrowse;
		public event EventHandler OnSendLink;
		public event EventHandler<FileDropEventArgs> OnDropFiles;

		readonly ListView _list;
		readonly ImageList _images;
		readonly ToolStrip _tools;
		readonly ToolStripButton _attach, _open, _print, _save, _delete, _getLink, _sendLink, _browse;
		readonly FileDropTarget _dropTarget;
		/// <summary>
		/// Set only by SetContextInfo and false until it runs. _canCreate drives the Attach button,
		/// and _canRead decides whether any documents are listed.
		/// </summary>
		bool _canRead, _canCreate;

		public DocumentList()
		{
			_images = new ImageList();
			_images.ColorDepth = ColorDepth.Depth32Bit;

			_list = new ListView();
			_list.Name = "_list";
			_list.View = View.Details;
			_list.FullRowSelect = true;
			_list.HideSelection = false;
			_list.ShowItemToolTips = true;
			_list.SmallImageList = _images;
			_list.Dock = DockStyle.Fill;
			_list.AllowDrop = true;
			_list.Columns.Add("Name", 300);
			_list.Columns.Add("Size", 80, HorizontalAlignment.Right);
			_list.Columns.Add("Created", 130);
			_list.SelectedIndexChanged += delegate { SelectionChanged(); };
			_list.DoubleClick += delegate { Raise(OnContentDoubleClick); };
			_list.ItemDrag += delegate { Raise(OnDragFiles); };
			_list.KeyDown += list_KeyDown;

			_tools = new ToolStrip();
			_tools.Name = "_tools";
			_tools.GripStyle = ToolStripGripStyle.Hidden;
			_tools.Dock = DockStyle.Top;
			// Each button only raises its event; UpdateTools decides which buttons are enabled.
			_attach = AddTool("Attach", "Attach a document", delegate { Raise(OnAttachDocument); });
			_open = AddTool("Open", "Open the selected document", delegate { Raise(OnDocumentOpen); });
			_print = AddTool("Print", "Print the selected document", delegate { Raise(OnDocumentPrint); });
			_save = AddTool("Save As", "Save a copy of the selected document", delegate { Raise(OnDocumentSave); });
			_delete = AddTool("Delete", "Delete the selected documents", delegate { Raise(OnDocumentDelete); });
			_getLink = AddTool("Get Link", "Get a link to the selected document", delegate { Raise(OnDocumentGetLink); });
			_sendLink = AddTool("Send Link", "Email a link to the selected document", delegate { Raise(OnSendLink); });
			_browse = AddTool("Browse", "Browse for a folder", delegate { Raise(OnBrowse); });
			// the browse button is shown only by the views that can browse (SetBrowseButton).
			_browse.Visible = false;

			// The Fill control must come before the Top control in Controls, so that the tool bar
			// is docked first. Swapping these two adds would let the list run under the tool bar.
			Controls.Add(_list);
			Controls.Add(_tools);

			// File drops on the list reach dropTarget_FileDrop and are passed on as OnDropFiles.
			_dropTarget = new FileDropTarget(_list);
			_dropTarget.FileDrop += dropTarget_FileDrop;
			// With no rights and no selection yet, this disables every button until SetContextInfo
			// is called.
			UpdateTools();
		}

		ToolStripButton AddTool(string text, string tip, EventHandler click)
		{
			ToolStripButton b = new ToolStripButton(text);
			b.ToolTipText = tip;
			b.Click += click;
			_tools.Items.Add(b);
			return b;
		}

		/// <summary>
		/// Sends this panel as sender and no data, so listeners read CurrentDocument or
		/// CurrentDocuments themselves.
		/// </summary>
		void Raise(EventHandler handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Whether several documents may be selected at once.
		/// </summary>
		public bool MultiSelect
		{
			get { return _list.MultiSelect; }
			set { _list.MultiSelect = value; }
		}

		/// <summary>
		/// The first selected document, or null.
		/// </summary>
		public DocInfoInfo CurrentDocument
		{
			get
			{
				if (_list.SelectedItems.Count == 0)
					return null;
				// SetContextInfo adds every item as a DocInfoListItem, so this cast relies on
				// nothing else adding items to _list.
				return ((DocInfoListItem)_list.SelectedItems[0]).Document;
			}
		}

		/// <summary>
		/// All selected documents, empty when none is.
		/// </summary>
		public DocInfoInfo[] CurrentDocuments
		{
			get
			{
				List<DocInfoInfo> docs = new List<DocInfoInfo>();
				foreach (DocInfoListItem item in _list.SelectedItems)
					docs.Add(item.Document);
				return docs.ToArray();
			}
		}

		/// <summary>
		/// Shows the browse button on the tool bar.
		/// </summary>
		public void SetBrowseButton()
		{
			_browse.Visible = true;
		}

		/// <summary>
		/// Fills the list with the documents and sets which actions the rights allow.
		/// </summary>
		public void SetContextInfo(bool enable, bool canRead, bool canCreate, IDocInfoEnumerator documents)
		{
			// enable gates both rights: when it is false the list stays empty and Attach stays
			// off, whatever canRead and canCreate say.
			_canRead = enable && canRead;
			_canCreate = enable && canCreate;
			_list.BeginUpdate();
			try
			{
				// The list is emptied even when reading is not allowed, so a folder without read
				// rights shows nothing.
				_list.Items.Clear();
				if (_canRead && documents != null)
				{
					foreach (DocInfoInfo doc in documents)
						_list.Items.Add(new DocInfoListItem(_images, doc));
				}
			}
			finally
			{
				_list.EndUpdate();
			}
			Enabled = enable;
			// Called explicitly so that the tool bar and listeners catch up with the refilled
			// list, which has no selection at this point.
			SelectionChanged();
		}

		void SelectionChanged()
		{
			UpdateTools();
			EventHandler<DocumentSelectedEventArgs> handler = OnDocumentSelected;
			if (handler != null)
				handler(this, new DocumentSelectedEventArgs(CurrentDocument));
		}

		void UpdateTools()
		{
			int count = _list.SelectedItems.Count;
			_attach.Enabled = _canCreate;
			// Single-document actions need exactly one selected row, while Delete accepts any
			// nonzero count. For example, with 3 rows selected only Delete is enabled, plus Attach
			// when _canCreate is set.
			_open.Enabled = _print.Enabled = _save.Enabled = _getLink.Enabled = _sendLink.Enabled = count == 1;
			_delete.Enabled = count > 0;
		}

		void list_KeyDown(object sender, KeyEventArgs e)
		{
			// The key shortcuts follow the same counts as the buttons: Delete for one or more
			// rows, Enter for exactly one.
			if (e.KeyCode == Keys.Delete && _list.SelectedItems.Count > 0)
				Raise(OnDocumentDelete);
			else if (e.KeyCode == Keys.Enter && _list.SelectedItems.Count == 1)
				Raise(OnDocumentOpen);
		}

		void dropTarget_FileDrop(object sender, FileDropEventArgs e)
		{
			// The drop data is passed on unchanged, with this panel as sender.
			EventHandler<FileDropEventArgs> handler = OnDropFiles;
			if (handler != null)
				handler(this, e);
		}
	}
}
