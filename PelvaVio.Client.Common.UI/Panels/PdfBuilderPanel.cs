/*
 * Shows the pages of one or more PDF documents as a scrollable grid of thumbnails. Image files are
 * turned into PDF pages on the way in. The user can reorder pages by drag and drop, hide, delete
 * or rotate them, and add notes, highlights, text stamps and image stamps. Each page becomes a
 * PdfPageInfo in _pageInfos, and _hiddenPages holds indexes into that list. LayoutPages gives each
 * page a rectangle in unscrolled coordinates; painting adds the scroll position, and mouse and
 * drag handlers subtract it before hit testing. Opened documents, pages and annotations are
 * tracked in _disposables. SaveDocument merges every kept page into _document, reloads the panel
 * from it and writes it to disk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Common.UI.PageInfo;
using PelvaVio.Client.Common.UI.Utilities;
using PelvaVio.Client.Common.UI.VirtualDragDrop;
using PelvaVio.Client.PdfLibrary;
using static PelvaVio.Client.Win32;
using CSharpTest.Net.IO;
using PelvaVio.Client.Artwork;
using PelvaVio.Core.Services;
using PdfAnnotationType = PelvaVio.Client.PdfLibrary.PdfAnnotationType;

// ReSharper disable once CheckNamespace
namespace PelvaVio.Client.Common.UI.Panels {
	/// <summary>
	/// Because _hiddenPages stores positions in _pageInfos rather than page objects, every insert,
	/// removal or reorder of _pageInfos below also rewrites _hiddenPages so each entry still names
	/// the same page.
	/// </summary>
	public class PdfBuilderPanel : UserControl {
		
		
		
		/// <summary>
		/// Handle from the temp file service for the working directory; it stays null when the
		/// service call failed, and only a non-null handle is disposed in OnHandleDestroyed.
		/// </summary>
		private readonly IDisposable _managedTempDir;
		/// <summary>
		/// Holds copies of dropped or added files, PDFs converted from images and SaveToTempFile
		/// output, each named by a fresh GUID from CreateTempFile.
		/// </summary>
		private readonly string _tempDirectory;
		/// <summary>
		/// Used as the data format name on outgoing drags, so a drop can tell page indices from
		/// this same control apart from external files.
		/// </summary>
		private readonly string _windowGuid;
		/// <summary>
		/// Given a snapshot delegate and InvalidatePages as its redraw callback; its SyncRoot is
		/// held whenever pages are unloaded or removed.
		/// </summary>
		private readonly LazyPageLoader _pageLoader;

		/// <summary>
		/// Case-insensitive set of accepted extensions with a leading dot; only the keys are read
		/// in this class.
		/// </summary>
		private readonly Dictionary<string, string> _extensions;
		/// <summary>
		/// Disposed in reverse order when the handle is destroyed; entries are removed from it when
		/// a page or annotation is deleted or when a document must survive ClearContents.
		/// </summary>
		private readonly List<IDisposable> _disposables;


		/// <summary>
		/// Display order of all pages, hidden ones included; lock on it when taking snapshots.
		/// </summary>
		private readonly List<PdfPageInfo> _pageInfos;
		/// <summary>
		/// Hidden pages keep their slot in _pageInfos but get an empty Location in LayoutPages and
		/// are left out by SaveDocument.
		/// </summary>
		private List<int> _hiddenPages;
		/// <summary>
		/// Stays null if creation fails in OnHandleCreated.
		/// </summary>
		private VirtualDropTarget _dropTarget;
		private VirtualDragSource _dragSource;
		/// <summary>
		/// Target of SaveDocument: the first document opened or added, or a new empty document
		/// created at save time.
		/// </summary>
		private PdfDocument _document;
		/// <summary>
		/// Last drag position in unscrolled coordinates; OnDragTimer reads it to auto-scroll.
		/// </summary>
		private Point _dragPt;
		/// <summary>
		/// Zero-width rectangle of the insertion marker currently drawn, in unscrolled coordinates,
		/// so it can be repainted or erased.
		/// </summary>
		private Rectangle _prevHighlight;
		/// <summary>
		/// Anchor for Shift-click range selection; starts at 0 and is set to -1 by a drop.
		/// </summary>
		private int _focusedIx;

		/// <summary>
		/// Percentage passed as Scale to each page; annotation code divides by Scale / 100 to turn
		/// display pixels into page units.
		/// </summary>
		private int _zoom;
		private bool _modified;
		/// <summary>
		/// Page and unscrolled point of the last right-click on a page image; the note, stamp and
		/// image handlers place the new annotation there.
		/// </summary>
		private PdfPageInfo _contextPage;
		private Point _contextPt;
		/// <summary>
		/// Set by a right-click that hit a page image; enables the annotation menu items when
		/// exactly one page is selected.
		/// </summary>
		private bool _rightClickOnImage;

		/// <summary>
		/// Annotation being moved, resized or text-edited; FinishEditingAnnotation writes the
		/// editor's text into it.
		/// </summary>
		private PdfAnnotInfo _selectedAnnot;
		/// <summary>
		/// Unscrolled point where a left press armed an annotation drag or a highlight; Point.Empty
		/// means nothing is armed.
		/// </summary>
		private Point _dragOrigin;

		/// <summary>
		/// Page a highlight rectangle is being drawn on; set only while the Highlight menu item is
		/// checked.
		/// </summary>
		private PdfPageInfo _highlightPage;

		/// <summary>
		/// Floating note editor; while it is non-null, OnDeleteSelection does nothing.
		/// </summary>
		private Panel _editPanel;

		private IContainer components;
		private System.Windows.Forms.Timer _dragTimer;
		private ContextMenuStrip _contextMenu;
		private ToolStripMenuItem _addBookmark;
		private ToolStripMenuItem _viewPage;
		private ToolStripMenuItem zoomToToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripMenuItem toolStripMenuItem4;
		private ToolStripMenuItem toolStripMenuItem5;
		private ToolStripMenuItem stampToolStripMenuItem;
		private ToolStripMenuItem receivedToolStripMenuItem;
		private ToolStripMenuItem inProgressToolStripMenuItem;
		private ToolStripMenuItem reviewedToolStripMenuItem;
		private ToolStripMenuItem completedToolStripMenuItem;
		private ToolStripMenuItem filedToolStripMenuItem;
		private ToolStripMenuItem mailedToolStripMenuItem;
		private ToolStripMenuItem draftToolStripMenuItem;
		private ToolStripMenuItem approvedToolStripMenuItem;
		private ToolStripMenuItem rejectedToolStripMenuItem;
		private ToolStripMenuItem imageToolStripMenuItem;
		private ToolStripMenuItem greenCheckMarkToolStripMenuItem;
		private ToolStripMenuItem redToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem highlightToolStripMenuItem;
		private ToolStripMenuItem noteToolStripMenuItem;

		/// <summary>
		/// Sets up the temp directory, the default 25% zoom, the spacing and the accepted
		/// extensions, then creates the lazy page loader.
		/// </summary>
		public PdfBuilderPanel () {
			ShowAnnot = true;

			try {
				// If the service cannot be obtained or fails, a GUID-named folder under the system
				// temp path is used instead.
				var tempFileService = ServiceManager.Get<IManagedTempFileService>();
				var managedTempDir = tempFileService.CreateDirectory();

				_managedTempDir = managedTempDir;
				_tempDirectory = managedTempDir.Directory;
			} catch {
				_tempDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			}
			// Needed for the fallback path; it does nothing if the managed directory already
			// exists.
			Directory.CreateDirectory(_tempDirectory);

			_zoom = 25;
			// The "N" format gives 32 hex digits without hyphens, used as a clipboard format name.
			_windowGuid = Guid.NewGuid().ToString("N");
			_disposables = new List<IDisposable>();

			_pageInfos = new List<PdfPageInfo>();
			_hiddenPages = new List<int>();

			InitializeComponent();
			RowSpacing = 40;
			ColSpacing = 20;
			Padding = new Padding(20);

			AutoScroll = true;
			// Starts empty; LayoutPages sets it to the extent of the laid-out pages.
			AutoScrollMinSize = new Size();
			VerticalScroll.Visible = true;

			// you're not allowed to drag unsaved buffers/images, but we parse all of these file types:
			_extensions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			// The values are wildcard patterns keyed by extension; CanAddFileByType and the drop
			// handlers only test the keys.
			_extensions.Add(".pdf", "*.pdf");
			foreach (var ext in PdfImage.ImageExtensions)
				_extensions[ext] = "*" + ext;

			// The loader gets a delegate returning a copy of the page list, so it never enumerates
			// _pageInfos while it is being edited.
			_pageLoader = new LazyPageLoader(this, () => SafePageList, InvalidatePages);
		}

		/// <summary>
		/// Read by LayoutPages and SetDragPt; changing either does not relayout by itself.
		/// </summary>
		public int RowSpacing { get; set; }
		public int ColSpacing { get; set; }

		/// <summary>
		/// OnContentChanged sets this and SaveDocument clears it after writing.
		/// </summary>
		public bool IsModified {
			get { return _modified; }
			set { _modified = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanSavePdf {
			// Hidden pages count too, so a list whose pages are all hidden still passes this
			// check.
			get { return _pageInfos.Count > 0; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable<PdfPageInfo> SafePageList {
			// Returns an array copy made under the list lock, safe to enumerate on another thread
			// while the list changes.
			get {
				IEnumerable<PdfPageInfo> ret;
				lock (_pageInfos)
					ret = _pageInfos.ToArray();

				return ret;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Zoom {
			get { return _zoom; }
			// No range check; the value is a percent, so 50 halves every page's display size
			// relative to 100.
			set {
				_zoom = value;
				foreach (var page in _pageInfos)
					page.Scale = value;

				_pageLoader.Refresh();
				if (LayoutPages())
					Invalidate();
			}
		}

		/// <summary>
		/// Copied onto each PdfDocument when it is created and read by the mouse handlers; changing
		/// it later does not update documents already open.
		/// </summary>
		public bool ShowAnnot { get; set; }

		public event ErrorEventHandler OnError;

		/// <summary>
		/// Snapshot of selected pages in display order; an empty array when nothing is selected.
		/// </summary>
		private PdfPageInfo[] SelectedPages {
			get {
				PdfPageInfo[] ret;
				lock (_pageInfos)
					ret = _pageInfos.FindAll(p => p.Selected).ToArray();

				return ret;
			}
		}

		/// <summary>
		/// Forwards errors from the drag source and drop target to OnError subscribers.
		/// </summary>
		private void HandleError(object sender, ErrorEventArgs e) {
			if (OnError != null)
				OnError(sender, e);
		}

		/// <summary>
		/// Drag and drop objects need a window handle, so they are built here; a failure leaves the
		/// field null and that direction of drag and drop unavailable.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e) {
			// create controls which require an active window handle

			try {
				_dropTarget = new VirtualDropTarget(this);
				_dropTarget.OnError += HandleError;
				_dropTarget.CanDropData += OnCanDropData;
				_dropTarget.DropData += OnDropData;
			} catch {
				// nothing we can do about it if it fails...
			}

			try {
				_dragSource = new VirtualDragSource(this, PrepareDrag, 5);
				_dragSource.DefaultEffects = DragDropEffects.Move;
				_dragSource.CanDragFromPt += CanDragFromPt;
				_dragSource.OnError += HandleError;
			} catch {
				// nothing we can do about it if it fails...
			}

			try {
				if (DesignMode) {
				}
			} catch {
				// nothing we can do about it if it fails...
			}

			base.OnHandleCreated(e);
		}

		/// <summary>
		/// Stops the loader first, then clears the lists and disposes tracked objects newest first.
		/// Annotations were added after their pages and pages after their documents, so the
		/// documents are disposed last.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e) {
			if (_pageLoader != null)
				_pageLoader.Dispose();

			base.OnHandleDestroyed(e);
			_pageInfos.Clear();
			_hiddenPages.Clear();

			var toDispose = _disposables.ToArray();
			_disposables.Clear();
			Array.Reverse(toDispose);

			foreach (var disposable in toDispose) {
				// Each object is disposed separately, so one failure does not stop the rest from
				// being released.
				try {
					disposable.Dispose();
				} catch {
				}
			}

			if (_managedTempDir != null)
				_managedTempDir.Dispose();
		}

		/// <summary>
		/// Unloads and disposes every page under the loader's SyncRoot so the loader cannot render
		/// a page while it goes away. Tracked objects are disposed in the order they were added. It
		/// raises ContentChanged, as AddDocument does, so IsModified is true after any open until
		/// SaveDocument clears it.
		/// </summary>
		private void ClearContents () {
			PdfPageInfo[] prevPages;
			IDisposable[] toDispose;

			lock (_pageLoader.SyncRoot) {
				prevPages = _pageInfos.ToArray();
				_pageInfos.Clear();
				_hiddenPages.Clear();
				foreach (var info in prevPages)
					using (info)
						info.Unload();

				toDispose = _disposables.ToArray();
				_disposables.Clear();
				foreach (var disposable in toDispose)
					disposable.Dispose();
			}

			OnContentChanged(this, EventArgs.Empty);

			// this forces freeing of PDF files so we can overwrite them if necessary.
			GC.Collect(0, GCCollectionMode.Forced);

			LayoutPages();
			Invalidate();
		}

		/// <summary>
		/// A PDF is opened in place without a copy and becomes _document. Any other accepted file
		/// clears the panel and goes through AddDocument, which converts an image to a temp PDF.
		/// </summary>
		public void OpenFileExisting (string filename) {
			if (PdfDocument.IsExtensionPdf(filename)) {
				ClearContents();

				_document = new PdfDocument(filename, false) {ShowAnnot = ShowAnnot};
				_disposables.Add(_document);
				AddDocument(_document, 0);
			}
			else {
				OpenFileNew();
				// For a non-PDF file the copy argument has no effect, because AddDocument only
				// copies in its PDF branch.
				AddDocument(filename, true);
			}
		}

		public void OpenFileNew () {
			ClearContents();
		}

		/// <summary>
		/// Returns the path of a new PDF in the temp directory; throws InvalidOperationException
		/// through SaveDocument when there are no pages.
		/// </summary>
		public string SaveToTempFile () {
			var filename = CreateTempFile(".pdf");
			SaveDocument(filename);
			return filename;
		}

		/// <summary>
		/// Walks the display list while offset counts hidden pages seen so far, so pageNum is the
		/// page's position among kept pages. For [A, B, C] with index 1 hidden: A gets 0, B is
		/// skipped, C gets 1. Pages already in _document are renumbered or removed in place; pages
		/// from other documents are imported at pageNum.
		/// </summary>
		public void SaveDocument (string fileName) {
			if (!CanSavePdf)
				throw new InvalidOperationException();

			if (_document == null) {
				_document = new PdfDocument { ShowAnnot = ShowAnnot };
				_disposables.Add(_document);
			}

			lock (_pageLoader.SyncRoot) {
				int offset = 0;
				for (int i = 0; i < _pageInfos.Count; ++i) {
					// Contains is a linear search, so this loop costs pages times hidden pages.
					var deleted = _hiddenPages.Contains(i);
					var page = _pageInfos[i].PdfPage;

					if (deleted)
						++offset;

					int pageNum = i - offset;

					if (ReferenceEquals(_document, page.Document)) {
						if (deleted)
							page.RemovePage();
						else if (pageNum.CompareTo(page.PageNumber) != 0)
							page.PageNumber = pageNum;
					}
					else if (!deleted) {
						_document.ImportPages(pageNum, new[] {page});
					}
				}

				// Removes pages of _document past the kept count, starting from the end so the
				// lower page numbers stay valid; with 5 pages and 3 kept it removes pages 4 and
				// then 3.
				for (int i = _document.PageCount - 1; i >= _pageInfos.Count - offset; --i) {
					using (var page = _document.GetPage(i))
						page.RemovePage();
				}
				// Taken out of _disposables so ClearContents does not dispose it, then re-added so
				// it is still released later.
				_disposables.Remove(_document);
				ClearContents();
				_disposables.Add(_document);
				// Reloading from _document makes the display match the saved order; hidden pages
				// disappear because ClearContents emptied _hiddenPages.
				AddDocument(_document, 0);
				_document.SaveAs(fileName, FileSaveFlags.Incremental);
				// Must come after AddDocument, whose ContentChanged call sets _modified back to
				// true.
				_modified = false;
			}

			// this forces freeing of PDF files that were overwritten.. not sure it is
			// really necessary...
			GC.Collect(0, GCCollectionMode.Forced);
		}

		/// <summary>
		/// A null extension gives a file name with no extension.
		/// </summary>
		private string CreateTempFile (string extension) {
			return Path.Combine(_tempDirectory, Guid.NewGuid().ToString("N") + (extension ?? ""));
		}

		/// <summary>
		/// Expects the leading dot that Path.GetExtension returns; the match ignores case.
		/// </summary>
		public bool CanAddFileByType (string ext) {
			return ext != null && _extensions.ContainsKey(ext);
		}

		/// <summary>
		/// Appends after the last page, hidden pages included.
		/// </summary>
		public void AddDocument (string filename, bool copy = true) {
			AddDocument(_pageInfos.Count, filename, copy);
		}

		/// <summary>
		/// Images are converted to a temp PDF. PDFs are copied into the temp directory when copy is
		/// true, so the opened PdfDocument refers to the copy and not the caller's file.
		/// </summary>
		public void AddDocument (int insertAt, string filename, bool copy = true) {
			if (!PdfDocument.IsExtensionPdf(filename)) {
				using (var imgDoc = new PdfImage(filename)) {
					using (var doc = imgDoc.ToPdfDocument()) {
						var tempName = CreateTempFile(".pdf");
						doc.SaveAs(tempName, FileSaveFlags.Incremental);
						filename = tempName;
					}
				}
			}
			else if (copy) {
				var tempName = CreateTempFile(Path.GetExtension(filename));
				File.Copy(filename, tempName, true);
				filename = tempName;
			}

			var docInfo = new PdfDocument(filename, false) { ShowAnnot = ShowAnnot };
			_disposables.Add(docInfo);
			// The first document added to an empty panel becomes the save target.
			if (_document == null) {
				_document = docInfo;
			}

			AddDocument(docInfo, insertAt);
		}

		/// <summary>
		/// Shifts hidden indexes at or after insertAt by the new page count before inserting, so
		/// they still name the same pages. Hidden [2, 5] with 3 pages inserted at 3 becomes [2, 8].
		/// An insertAt beyond the list count makes List.Insert throw.
		/// </summary>
		private void AddDocument (PdfDocument document, int insertAt) {
			var parseStart = DateTime.UtcNow;

			var count = document.PageCount;
			_hiddenPages = _hiddenPages.ConvertAll(h => h >= insertAt ? h + count : h);
			for (int i = 0; i < count; ++i) {
				var pageInfo = document.GetPage(i);
				_disposables.Add(pageInfo);
				lock (_pageInfos) {
					var info = new PdfPageInfo(pageInfo, _zoom);
					// The post-increment keeps the document's own page order at the insertion
					// point.
					_pageInfos.Insert(insertAt++, info);
					foreach (var annot in info.AnnotInfos)
						_disposables.Add(annot.PdfAnnotation);
				}
			}

			OnContentChanged(this, EventArgs.Empty);
			if (LayoutPages())
				Invalidate();

			Trace.WriteLine(string.Format("Parsing PDF took {0} seconds.", (DateTime.UtcNow - parseStart).TotalSeconds));
		}

		/// <summary>
		/// Flows visible pages left to right and starts a new row when the next page would reach
		/// bounds.Width. Each row is as tall as its tallest page plus RowSpacing. With a 730 px
		/// wide client and 20 px padding, bounds.Width is 710; 200 px pages sit at x 20, 240 and
		/// 460, and the fourth wraps because 680 + 200 &gt;= 710. Returns true when any visible
		/// page moved.
		/// </summary>
		private bool LayoutPages () {
			// go through all documents adjusting accounting for rotation/layout
			// setting boundaries
			var bounds = ClientRectangle;
			bounds = new Rectangle(
				bounds.Left + Padding.Left,
				bounds.Top + Padding.Top,
				bounds.Width - Padding.Right,
				bounds.Height - Padding.Bottom);

			// do layout, starting with new row:
			int rowHeight = 0, y = bounds.Top, x = bounds.Left;
			var ret = false;

			int maxWidth = 0;
			for (int ix = 0; ix < _pageInfos.Count; ++ix) {
				var info = _pageInfos[ix];

				// A hidden page gets an empty rectangle, drops its rendered image and loses its
				// selection, so it cannot be hit, dragged or counted in SelectedPages.
				if (_hiddenPages.Contains(ix)) {
					info.Location = Rectangle.Empty;
					info.Unload();
					info.Selected = false;
					continue;
				}

				var size = info.DisplaySize;
				// The ix > 0 test keeps the first page on the first row however wide it is.
				if (ix > 0 && (x + size.Width) >= bounds.Width) {
					y += rowHeight;
					x = bounds.Left;
					rowHeight = 0;
				}
				var loc = new Rectangle(x, y, size.Width, size.Height);
				ret = ret || loc != info.Location;
				info.Location = loc;
				rowHeight = Math.Max(rowHeight, size.Height + RowSpacing);
				x += size.Width + ColSpacing;

				// x already includes the trailing ColSpacing, so the scroll width leaves that gap
				// after the widest row.
				maxWidth = Math.Max(maxWidth, x);
			}

			// Adds the height of the last, unfinished row.
			y += rowHeight;
			AutoScrollMinSize = new Size(
				maxWidth + Padding.Right,
				y + Padding.Bottom);

			// InitializeComponent sets Size, which runs OnSizeChanged and reaches this method
			// before the constructor has created _pageLoader.
			if (_pageLoader != null)
				_pageLoader.Refresh();

			return ret;
		}

		/// <summary>
		/// A width change changes where rows wrap, so pages are laid out again.
		/// </summary>
		protected override void OnSizeChanged (EventArgs e) {
			base.OnSizeChanged(e);
			if (LayoutPages())
				Invalidate();
		}

		/// <summary>
		/// Paints the given pages at once through a new Graphics instead of waiting for a paint
		/// message. The loader calls it when pages finish loading, and edit handlers call it
		/// afterwards. Pages outside the client area are skipped, and all exceptions are swallowed.
		/// </summary>
		private void InvalidatePages (IEnumerable<PdfPageInfo> pages) {
			try {
				// CreateGraphics storms pdfium with exceptions... is some resource being recreated per graphics?
				// I thought they were just heavyweight wrappers around hdc/gdi+... like font and pen.
				using (var g = CreateGraphics()) {
					var clipRect = ClientRectangle;
					foreach (var page in pages) {
						lock (page) {
							var loc = page.Location;
							// Locations are stored unscrolled; AutoScrollPosition is negative when
							// scrolled, so adding it gives client coordinates.
							loc.Offset(AutoScrollPosition);

							if (!clipRect.IntersectsWith(loc) || !g.IsVisible(loc))
								continue;

							page.DrawAt(g, loc, BackColor);
						}
					}
				}
			}
			catch {
				// not much we can do if this fails...
			}
		}

		/// <summary>
		/// Draws pages that meet the clip rectangle, then redraws the insertion marker so it
		/// survives repaints during a drag.
		/// </summary>
		protected override void OnPaint (PaintEventArgs e) {
			var clipRect = e.ClipRectangle;
			var g = e.Graphics;

			foreach (var page in _pageInfos) {
				lock (page) {
					var loc = page.Location;
					loc.Offset(AutoScrollPosition);

					if (!clipRect.IntersectsWith(loc) || !g.IsVisible(loc))
						continue;

					page.DrawAt(e.Graphics, loc, BackColor);
				}
			}

			var prevHighlight = _prevHighlight;
			if (prevHighlight != Rectangle.Empty) {
				prevHighlight.Offset(AutoScrollPosition);
				using (var p = new Pen(Color.Black, 2))
					g.DrawLine(p, prevHighlight.Left, prevHighlight.Top, prevHighlight.Right, prevHighlight.Bottom);
			}
		}

		/// <summary>
		/// Hit test when the index is not needed.
		/// </summary>
		private bool HitTest (Point location, out PdfPageInfo hit) {
			int ix;
			return HitTest(location, out hit, out ix);
		}

		/// <summary>
		/// Binary search over the visible pages in layout order, with the point carried by
		/// PointComparer and null as the search item. On a hit, index is converted to the page's
		/// position in the full _pageInfos list. On a miss, index keeps BinarySearch's negative
		/// complement of the insertion point within the visible list, which GetDropItem decodes.
		/// </summary>
		private bool HitTest (Point location, out PdfPageInfo hit, out int index) {
			var pageInfos = _pageInfos.FindAll(p => !_hiddenPages.Contains(_pageInfos.IndexOf(p)));
			index = pageInfos.BinarySearch(null, new PointComparer(location));
			if (index >= 0) {
				hit = pageInfos[index];
				index = _pageInfos.IndexOf(hit);
				return true;
			}
			hit = null;
			return false;
		}

		/// <summary>
		/// Ends an annotation move or resize, or a highlight drag, and commits it to the PDF
		/// annotation.
		/// </summary>
		protected override void OnMouseUp (MouseEventArgs e) {
			if ((_selectedAnnot != null && (_selectedAnnot.IsMoving || _selectedAnnot.ResizeAnchor != AnchorPoint.None))
			    || (_highlightPage != null && _highlightPage.Highlighting)) {
				var loc = e.Location;
				loc = new Point(loc.X - AutoScrollPosition.X, loc.Y - AutoScrollPosition.Y);

				if (_selectedAnnot != null) {
					ProcessAnnotMove(loc);
					ProcessAnnotResize(loc);

					// Turns the display box back into page units by removing the page origin and
					// dividing by Scale / 100; at Scale 50, a box 100 px right of the page origin
					// gets x 200.
					var modificationBox = _selectedAnnot.GetModificationBox(_selectedAnnot.PageInfo.Location.Location);
					var multiplyBy = _selectedAnnot.PageInfo.Scale / 100f;

					// Update the actual PdfAnnotation's position
					_selectedAnnot.PdfAnnotation.Location = new RectangleF(
						(modificationBox.X - _selectedAnnot.PageInfo.Location.X) / multiplyBy,
						(modificationBox.Y - _selectedAnnot.PageInfo.Location.Y) / multiplyBy,
						modificationBox.Width / multiplyBy,
						modificationBox.Height / multiplyBy);
					// Unloading drops the page's cached rendering so it is drawn again with the
					// changed annotation.
					_selectedAnnot.PageInfo.Unload();

					// Reset modification info
					_selectedAnnot.IsMoving = false;
					_selectedAnnot.ResizeAnchor = AnchorPoint.None;
					_selectedAnnot.ModificationPositionOffset = Point.Empty;
					_selectedAnnot.ModificationShapeOffset = Point.Empty;
				}
				else if (_highlightPage != null) {
					_highlightPage.Highlighting = false;

					var currentScale = _highlightPage.Scale / 100f;
					// Normalises the two drag corners and makes them page-relative. Dragging from
					// (150, 300) to (110, 260) on a page at (100, 200) gives (10, 60, 40, 40), and
					// at Scale 50 the scaled rectangle is (20, 120, 80, 80).
					_highlightPage.HighlightRect = new Rectangle(
						Math.Min(_dragOrigin.X, loc.X) - _highlightPage.Location.X,
						Math.Min(_dragOrigin.Y, loc.Y) - _highlightPage.Location.Y,
						Math.Abs(_dragOrigin.X - loc.X),
						Math.Abs(_dragOrigin.Y - loc.Y));
					var highlightRect = _highlightPage.HighlightRect;
					var scaledHighlightRect = new RectangleF(
						highlightRect.X / currentScale,
						_highlightPage.HighlightRect.Y / currentScale,
						_highlightPage.HighlightRect.Width / currentScale,
						_highlightPage.HighlightRect.Height / currentScale);

					var newHighlightAnnot = _highlightPage.CreateAnnotation(PdfAnnotationType.Highlight,
						scaledHighlightRect, _highlightPage.DisplaySize, -1);
					_disposables.Add(newHighlightAnnot.PdfAnnotation);
					newHighlightAnnot.PageInfo.DeselectAnnots();
					newHighlightAnnot.Selected = true;
					_selectedAnnot = newHighlightAnnot;
					// The quad points are the scaled rectangle's four corners, top pair first.
					newHighlightAnnot.PdfAnnotation.SetQuadPoints(
						new PointF(scaledHighlightRect.Left, scaledHighlightRect.Top),
						new PointF(scaledHighlightRect.Right, scaledHighlightRect.Top),
						new PointF(scaledHighlightRect.Left, scaledHighlightRect.Bottom),
						new PointF(scaledHighlightRect.Right, scaledHighlightRect.Bottom));
					newHighlightAnnot.PdfAnnotation.Color = Color.Yellow;
					newHighlightAnnot.PdfAnnotation.Opacity = 0.55f;

					// Reset highlight info
					_highlightPage.Unload();
					_highlightPage.HighlightRect = Rectangle.Empty;

					_highlightPage = null;
					// Highlight mode switches off after each highlight is created.
					highlightToolStripMenuItem.Checked = false;
				}

				_dragOrigin = Point.Empty;

				OnContentChanged(this, EventArgs.Empty);
				Refresh();
				LayoutPages();
				InvalidatePages(_pageInfos);
			}

			base.OnMouseUp(e);
		}

		/// <summary>
		/// Left and right presses on a page image change page and annotation selection, arm
		/// annotation drags or highlights, and record the right-click context. Other buttons only
		/// disarm any drag. Returns inside the try still run the finally block, so selection
		/// notifications go out on every path.
		/// </summary>
		protected override void OnMouseDown (MouseEventArgs e) {
			try {
				if (!Focused)
					Focus();
			} catch {
			}

			// if you don't do this, there's a silly division by zero somewhere
			// responsible for the ASPLZ windows error...
			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right) {
				var loc = e.Location;
				loc = new Point(loc.X - AutoScrollPosition.X, loc.Y - AutoScrollPosition.Y);

				var changedAny = new List<PdfPageInfo>();
				bool clicked = false;
				try {
					int hitIx = -1;
					PdfPageInfo hit;
					// A hit needs both a page under the point and the point on its image rather
					// than the surrounding margin.
					var hitPage = HitTest(loc, out hit, out hitIx) && hit.PointOnImage(loc);

					if (!hitPage) {
						// Clicking empty space with the left button clears every page selection; a
						// right-click there keeps the selection.
						if (e.Button == MouseButtons.Left)
							changedAny.AddRange(DeselectAll());

						_dragOrigin = Point.Empty;
						_selectedAnnot = null;
						_rightClickOnImage = false;
						return;
					}

					PdfAnnotInfo annotHit;
					AnchorPoint resizeAnchor;
					var hitAnnot = hit.HitTest(loc, out annotHit, out resizeAnchor);

					if (e.Button == MouseButtons.Left) {
						// A double-click without modifiers on a text or free-text annotation opens
						// the editor and then falls through to the plain-click handling below.
						// Elsewhere it opens the quick view. A double-click with Shift or Ctrl is
						// ignored.
						if (e.Clicks > 1) {
							if ((ModifierKeys & Keys.Shift) == 0
							    && (ModifierKeys & Keys.Control) == 0) {
								_dragOrigin = Point.Empty;
								if (ShowAnnot && hitAnnot) {
									if (annotHit.PdfAnnotation.Type == PdfAnnotationType.Text ||
									    annotHit.PdfAnnotation.Type == PdfAnnotationType.FreeText) {
										// Create temp text box for editing the body of this note annotation
										CreateNewEditPanel(annotHit);
									}
								}
								else {
									OnZoomPage(this, EventArgs.Empty);
									// Marks the click as handled so the finally block skips
									// base.OnMouseDown.
									clicked = true;
									return;
								}
							}
							else
								return;
						}

						// Shift selects every page between the anchor and the hit page, both ends
						// included, and leaves pages outside that range as they are. With no
						// anchor (-1) it anchors on the hit page.
						if ((ModifierKeys & Keys.Shift) != 0) {
							_dragOrigin = Point.Empty;
							_selectedAnnot = null;
							if (_focusedIx >= 0) {
								foreach (var page in PagesByRange(_focusedIx, hitIx)) {
									if (!page.Selected)
										page.Selected = true;

									page.DeselectAnnots();
									changedAny.Add(page);
								}
							}
							else {
								_focusedIx = hitIx;
								if (!hit.Selected) {
									hit.Selected = true;
									changedAny.Add(hit);
								}
							}
						}
						else if ((ModifierKeys & Keys.Control) != 0) {
							_dragOrigin = Point.Empty;
							_selectedAnnot = null;
							foreach (var page in SelectedPages)
								page.DeselectAnnots();
							_focusedIx = hitIx;
							hit.Selected = !hit.Selected;
							changedAny.Add(hit);
						}
						else {
							if (ShowAnnot) {
								//If we have hit an annot (Not the page, but an annot) - start dragging the annot
								clicked = hitAnnot || highlightToolStripMenuItem.Checked;
								_dragOrigin = clicked ? loc : Point.Empty;
								_selectedAnnot = annotHit;
								_highlightPage = highlightToolStripMenuItem.Checked ? hit : null;
							}
							else {
								_dragOrigin = Point.Empty;
								_selectedAnnot = null;
								_highlightPage = null;
							}
							_focusedIx = hitIx;
							changedAny.AddRange(DeselectAll(hit));
							hit.DeselectAnnots(_selectedAnnot);
							// With annotations shown and no annotation hit, the page is always
							// repainted, which clears any annotation selection it showed.
							if (!hit.Selected || (ShowAnnot && ((hitAnnot && !annotHit.Selected) || !hitAnnot))) {
								changedAny.Add(hit);
								if (!hit.Selected)
									hit.Selected = true;

								// There will always be pages generated for this annotation, since it
								// hit-tests true only if it's not empty, and a page mustn't be empty.
								if (ShowAnnot) {
									if (hitAnnot && !annotHit.Selected) {
										annotHit.Selected = true;
									}
								}
							}
						}
					}
					else {
						// deselect any existing selected annotations if they right-clicked a page that wasn't selected
						_dragOrigin = Point.Empty;
						_highlightPage = null;
						if (!hit.Selected || (ShowAnnot && hitAnnot && !annotHit.Selected)) {
							changedAny.Add(hit);
							if (!hit.Selected) {
								changedAny.AddRange(DeselectAll(hit));
								hit.Selected = true;
							}

							// No point in checking for hit.Selected again here
							if (ShowAnnot) {
								if (hitAnnot && !annotHit.Selected) {
									foreach (var page in SelectedPages) {
										if (page.DeselectAnnots())
											changedAny.Add(page);
									}
									annotHit.Selected = true;
									_selectedAnnot = annotHit;
								}
							}
						}
						_rightClickOnImage = true;
						_contextPt = loc;
						_contextPage = hit;
					}
				}
				finally {
					// Repaints and notifies only when some page's selection actually changed.
					if (changedAny.Count > 0) {
						OnSelectionChanged(this, EventArgs.Empty);
						Refresh();
						InvalidatePages(changedAny);
					}

					if (!clicked)
						base.OnMouseDown(e);
				}
			}
			else {
				_dragOrigin = Point.Empty;
				base.OnMouseDown(e);
			}
		}

		/// <summary>
		/// Once the pointer leaves the drag box around _dragOrigin with the left button down,
		/// chooses between move and resize by which selection-box anchor the press hit, or starts
		/// the highlight. Later moves update the offsets and repaint the affected pages. The cursor
		/// shape is updated on every move.
		/// </summary>
		protected override void OnMouseMove (MouseEventArgs e) {
			var loc = e.Location;
			loc = new Point(loc.X - AutoScrollPosition.X, loc.Y - AutoScrollPosition.Y);


			if (_selectedAnnot != null
			    && !_selectedAnnot.IsMoving && _selectedAnnot.ResizeAnchor == AnchorPoint.None
			    && e.Button == MouseButtons.Left && !_dragOrigin.IsEmpty && IsStartingDrag(loc)) {
				// We haven't set the annot to be moved or resized, but this should happen (from the mouse down event)
				var modificationAnchor = _selectedAnnot.SelectionBox.HitTest(_dragOrigin);
				if (modificationAnchor == AnchorPoint.None) {
					//If there the user clicked within the selection box, but it wasn't an anchor, it's probably a move
					_selectedAnnot.IsMoving = true;
				}
				else {
					//Otherwise it might be a resize
					_selectedAnnot.ResizeAnchor = modificationAnchor;
				}
			}
			
			if (_highlightPage != null && !_highlightPage.Highlighting
			    && e.Button == MouseButtons.Left && !_dragOrigin.IsEmpty && IsStartingDrag(loc))
				_highlightPage.Highlighting = true;

			SetCursor(loc);

			if ((_selectedAnnot != null
			    && (_selectedAnnot.IsMoving || _selectedAnnot.ResizeAnchor != AnchorPoint.None))
			    || (_highlightPage != null && _highlightPage.Highlighting)) {
				// If dragging a selected AnnotInfo, update the cursor position offset in the Annotinfo
				var affectedPages = new List<PdfPageInfo>();
				if (_selectedAnnot != null) {
					ProcessAnnotMove(loc);
					ProcessAnnotResize(loc);

					affectedPages.Add(_selectedAnnot.PageInfo);
				}

				if (_highlightPage != null) {
					if (_highlightPage.Highlighting) {
						// Normalised rectangle between the origin and the cursor; origin (150,
						// 300) and cursor (110, 260) give (110, 260, 40, 40).
						_highlightPage.HighlightRect = new Rectangle(
							Math.Min(_dragOrigin.X, loc.X),
							Math.Min(_dragOrigin.Y, loc.Y),
							Math.Abs(_dragOrigin.X - loc.X),
							Math.Abs(_dragOrigin.Y - loc.Y));
					}

					affectedPages.Add(_highlightPage);
				}

				Refresh();
				InvalidatePages(affectedPages);
			}

			base.OnMouseMove(e);
		}

		/// <summary>
		/// True once the point leaves a box of SystemInformation.DragSize centred on the origin.
		/// With a 4 x 4 size and origin (100, 100), the box is (98, 98, 4, 4), and (102, 100) is
		/// outside because Rectangle.Contains excludes the right edge.
		/// </summary>
		private bool IsStartingDrag(Point location) {
			var dragRect = new Rectangle(
				_dragOrigin.X - SystemInformation.DragSize.Width / 2,
				_dragOrigin.Y - SystemInformation.DragSize.Height / 2,
				SystemInformation.DragSize.Width, SystemInformation.DragSize.Height);
			return !dragRect.Contains(location); // So we know user is not within this rect
		}

		/// <summary>
		/// Highlight mode always shows a cross. During a resize the active anchor picks the cursor,
		/// so it stays the same even after the pointer leaves the annotation. Otherwise the
		/// selected annotation's page is hit-tested.
		/// </summary>
		private void SetCursor(Point point) {
			if (highlightToolStripMenuItem.Checked) {
				Cursor = Cursors.Cross;
			}
			else if (_selectedAnnot != null) {
				// Don't check hit testing if we are adjusting an annot as it can 
				// leave the AnnotInfo you're modifying
				PdfAnnotInfo a;
				AnchorPoint hitType;
				var hit = false;

				if (_selectedAnnot.ResizeAnchor != AnchorPoint.None)
					hitType = _selectedAnnot.ResizeAnchor;
				else
					hit = _selectedAnnot.PageInfo.HitTest(point, out a, out hitType);

				if (hitType != AnchorPoint.None) {
					switch (hitType) {
						case AnchorPoint.TopLeft:
						case AnchorPoint.BottomRight:
							Cursor = Cursors.SizeNWSE;
							return;
						case AnchorPoint.TopCenter:
						case AnchorPoint.BottomCenter:
							Cursor = Cursors.SizeNS;
							return;
						case AnchorPoint.TopRight:
						case AnchorPoint.BottomLeft:
							Cursor = Cursors.SizeNESW;
							return;
						case AnchorPoint.MidLeft:
						case AnchorPoint.MidRight:
							Cursor = Cursors.SizeWE;
							return;
						default:
							// Any anchor value not listed above is rejected with an exception.
							throw new ArgumentOutOfRangeException();
					}
				}
				else if (_selectedAnnot.IsMoving || hit)
					Cursor = Cursors.SizeAll;
				else
					Cursor = Cursors.Default;
			}
			else
				Cursor = Cursors.Default;
		}

		/// <summary>
		/// The position offset is cursor minus origin, so dragging 10 px right and 5 px up gives
		/// (10, -5) and no size change.
		/// </summary>
		private void ProcessAnnotMove(Point cursorPosition) {
			if (_selectedAnnot.IsMoving) {
				_selectedAnnot.ModificationPositionOffset = new Point(
					cursorPosition.X - _dragOrigin.X, cursorPosition.Y - _dragOrigin.Y);
				_selectedAnnot.ModificationShapeOffset = Point.Empty;
			}
		}

		/// <summary>
		/// Top and left anchors move the position by the drag and shrink the size by the same
		/// amount, so the opposite edge stays put. Dragging TopLeft by (-10, -5) gives position
		/// (-10, -5) and size (10, 5). Right and bottom anchors only change the size.
		/// </summary>
		private void ProcessAnnotResize(Point cursorPosition) {
			if (_selectedAnnot.ResizeAnchor != AnchorPoint.None) {
				var x = 0;           //Left
				var y = 0;           //Top
				var width = 0;       //Right
				var height = 0;      //Bottom

				//Process cursor position and which anchor
				switch (_selectedAnnot.ResizeAnchor) {
					case AnchorPoint.TopLeft:
						x = cursorPosition.X - _dragOrigin.X;
						y = cursorPosition.Y - _dragOrigin.Y;
						width = -x;
						height = -y;
						break;
					case AnchorPoint.TopCenter:
						x = 0;
						y = cursorPosition.Y - _dragOrigin.Y;
						width = 0;
						height = -y;
						break;
					case AnchorPoint.TopRight:
						x = 0;
						y = cursorPosition.Y - _dragOrigin.Y;
						width = cursorPosition.X - _dragOrigin.X;
						height = -y;
						break;
					case AnchorPoint.MidLeft:
						x = cursorPosition.X - _dragOrigin.X;
						y = 0;
						width = -x;
						y = 0;
						break;
					case AnchorPoint.MidRight:
						x = 0;
						y = 0;
						width = cursorPosition.X - _dragOrigin.X;
						height = 0;
						break;
					case AnchorPoint.BottomLeft:
						x = cursorPosition.X - _dragOrigin.X;
						y = 0;
						width = -x;
						height = cursorPosition.Y - _dragOrigin.Y;
						break;
					case AnchorPoint.BottomCenter:
						x = 0;
						y = 0;
						width = 0;
						height = cursorPosition.Y - _dragOrigin.Y;
						break;
					case AnchorPoint.BottomRight:
						x = 0;
						y = 0;
						width = cursorPosition.X - _dragOrigin.X;
						height = cursorPosition.Y - _dragOrigin.Y;
						break;
				}

				_selectedAnnot.ModificationPositionOffset = new Point(x, y);
				_selectedAnnot.ModificationShapeOffset = new Point(width, height);
			}
		}

		/// <summary>
		/// Annotation items are hidden while annotations are off; otherwise they are enabled only
		/// when turnOn is true.
		/// </summary>
		private void ToggleAnnotContextMenu(bool turnOn) {
			if (!ShowAnnot) {
				noteToolStripMenuItem.Visible = false;
				highlightToolStripMenuItem.Visible = false;
				stampToolStripMenuItem.Visible = false;
				imageToolStripMenuItem.Visible = false;
				toolStripSeparator3.Visible = false;
			}

			noteToolStripMenuItem.Enabled = turnOn;
			highlightToolStripMenuItem.Enabled = turnOn;
			stampToolStripMenuItem.Enabled = turnOn;
			imageToolStripMenuItem.Enabled = turnOn;
			toolStripSeparator3.Enabled = turnOn;
		}

		/// <summary>
		/// Yields indexes between start and stop in either order, both ends included, and stops at
		/// the list end; (5, 2) yields pages 2 to 5, hidden ones included.
		/// </summary>
		private IEnumerable<PdfPageInfo> PagesByRange (int start, int stop) {
			if (start > stop) {
				var temp = start;
				start = stop;
				stop = temp;
			}

			for (; start <= stop && start < _pageInfos.Count; ++start)
				yield return _pageInfos[start];
		}

		/// <summary>
		/// A lazy iterator: pages are deselected only as the result is enumerated, so callers must
		/// consume it fully, as AddRange does.
		/// </summary>
		private IEnumerable<PdfPageInfo> DeselectAll (PdfPageInfo exceptFor = null) {
			foreach (var page in _pageInfos)
				if (page.Selected && !ReferenceEquals(exceptFor, page)) {
					page.Deselect();
					yield return page;
				}
		}

		/// <summary>
		/// Draws the insertion marker and starts the timer that scrolls when the pointer nears an
		/// edge.
		/// </summary>
		protected override void OnDragEnter (DragEventArgs drgevent) {
			var pt = PointToClient(new Point(drgevent.X, drgevent.Y));
			pt = new Point(pt.X - AutoScrollPosition.X, pt.Y - AutoScrollPosition.Y);

			using (var g = CreateGraphics())
				SetDragPt(g, pt);

			base.OnDragEnter(drgevent);
			_dragTimer.Enabled = true;
		}
		protected override void OnDragOver (DragEventArgs drgevent) {
			var pt = PointToClient(new Point(drgevent.X, drgevent.Y));
			pt = new Point(pt.X - AutoScrollPosition.X, pt.Y - AutoScrollPosition.Y);

			using (var g = CreateGraphics())
				SetDragPt(g, pt);

			base.OnDragOver(drgevent);
			if (!_dragTimer.Enabled)
				_dragTimer.Enabled = true;
		}
		/// <summary>
		/// Stops auto-scrolling and erases the marker; passing Point.Empty leaves no page hit.
		/// </summary>
		protected override void OnDragLeave (EventArgs e) {
			_dragTimer.Enabled = false;

			using (var g = CreateGraphics())
				SetDragPt(g, Point.Empty);

			base.OnDragLeave(e);
		}
		protected override void OnDragDrop (DragEventArgs drgevent) {
			_dragTimer.Enabled = false;

			using (var g = CreateGraphics())
				SetDragPt(g, Point.Empty);

			base.OnDragDrop(drgevent);
		}

		/// <summary>
		/// When the drag point is inside the client area but within 50 px of an edge, scrolls by
		/// four times its depth into that band vertically. In a 500 px tall client, y 480 is 30 px
		/// past the inner bottom at 450, giving a scroll of 120. The horizontal figure is computed
		/// but ScrollBy ignores it.
		/// </summary>
		private void OnDragTimer (object sender, EventArgs e) {
			var pt = new Point(_dragPt.X + AutoScrollPosition.X, _dragPt.Y + AutoScrollPosition.Y);
			var clientRect = ClientRectangle;
			if (clientRect.Contains(pt)) {
				clientRect.Inflate(-50, -50);
				if (!clientRect.Contains(pt)) {
					var dist = new Point(
						pt.X < clientRect.Left ? -(2*(clientRect.Left - pt.X)) :
							pt.X > clientRect.Right ? 2*(pt.X - clientRect.Right) :
								0,
						pt.Y < clientRect.Top ? -(4*(clientRect.Top - pt.Y)) :
							pt.Y > clientRect.Bottom ? 4*(pt.Y - clientRect.Bottom) :
								0);
					Trace.WriteLine(string.Format("Scrolling from ({0}, {1}) to ({2}, {3})",
						AutoScrollPosition.X, AutoScrollPosition.Y, dist.X, dist.Y));

					ScrollBy(dist);
					// Converts back to unscrolled coordinates with the new scroll position, so the
					// marker tracks the page now under the pointer.
					pt = new Point(pt.X - AutoScrollPosition.X, pt.Y - AutoScrollPosition.Y);

					using (var g = CreateGraphics())
						SetDragPt(g, pt);
				}
			}
		}

		/// <summary>
		/// Applies only the vertical distance, clamped between the scroll bar's minimum and
		/// maximum.
		/// </summary>
		private void ScrollBy (Point distance) {
			if (distance != Point.Empty) {
				var newValue = Math.Min(VerticalScroll.Maximum,
					Math.Max(VerticalScroll.Minimum, VerticalScroll.Value + distance.Y));
				VerticalScroll.Value = newValue;
			}
		}

		/// <summary>
		/// Returns the page a drop would land next to, and after is true when the point is in its
		/// right half. An empty list gives index 0, so anything can be dropped into an empty panel.
		/// A miss between pages falls back to the page at the search insertion point or the one
		/// before it, if the point is within that page's rows. Otherwise the index is -1, which the
		/// drop handlers refuse.
		/// </summary>
		private PdfPageInfo GetDropItem (Point dragPt, out int ixHit, out bool after) {
			if (_pageInfos.Count == 0) {
				ixHit = 0;
				after = false;
				return null;
			}

			PdfPageInfo hit;
			if (HitTest(dragPt, out hit, out ixHit)) {
				after = dragPt.X > hit.Location.X + hit.Location.Width/2;
				return hit;
			}

			var visiblePages = _pageInfos.FindAll(p => !_hiddenPages.Contains(_pageInfos.IndexOf(p)));
			// ~ turns BinarySearch's miss result into the insertion point, so -4 becomes 3,
			// clamped to the visible range; with no visible pages it becomes -1.
			ixHit = Math.Min(visiblePages.Count - 1, Math.Max(0, ~ixHit));
			if (ixHit >= 0 && ixHit < visiblePages.Count) {
				hit = visiblePages[ixHit];
				if (dragPt.Y >= hit.Location.Top && dragPt.Y < hit.Location.Bottom) {
					after = dragPt.X > hit.Location.X + hit.Location.Width/2;
					ixHit = _pageInfos.IndexOf(hit);
					return hit;
				}

				if (ixHit > 0) {
					--ixHit;
					hit = visiblePages[ixHit];
					if (dragPt.Y >= hit.Location.Top && dragPt.Y < hit.Location.Bottom) {
						after = dragPt.X > hit.Location.X + hit.Location.Width/2;
						ixHit = _pageInfos.IndexOf(hit);
						return hit;
					}
				}
			}

			after = true;
			ixHit = -1;
			return null;
		}

		/// <summary>
		/// The marker is a zero-width line in the middle of the gap before the hit page, or after
		/// it. A page at x 240, 200 wide, with 20 px spacing and after set, puts the line at 240 +
		/// 200 + 20 - 10 = 450. A marker that has moved is erased by drawing it again in BackColor.
		/// </summary>
		private void SetDragPt (Graphics g, Point pt) {
			int ixHit;
			bool after;
			var hit = GetDropItem(pt, out ixHit, out after);

			var highlight = hit == null ? Rectangle.Empty : hit.Location;
			if (after) highlight.Offset(highlight.Width + ColSpacing, 0);
			highlight.Width = 0;
			highlight.Offset(-ColSpacing/2, 0);

			var prevHighlight = _prevHighlight;
			if (prevHighlight != Rectangle.Empty && prevHighlight != highlight) {
				prevHighlight.Offset(AutoScrollPosition);
				using (var p = new Pen(BackColor, 2))
					g.DrawLine(p, prevHighlight.Left, prevHighlight.Top, prevHighlight.Right, prevHighlight.Bottom);
				_prevHighlight = Rectangle.Empty;
			}

			if (highlight != Rectangle.Empty) {
				_prevHighlight = highlight;
				highlight.Offset(AutoScrollPosition);
				using (var p = new Pen(Color.Black, 2))
					g.DrawLine(p, highlight.Left, highlight.Top, highlight.Right, highlight.Bottom);
			}
			_dragPt = pt;
		}

		/// <summary>
		/// Only a page that is already selected can be dragged, and only from its image.
		/// </summary>
		private bool CanDragFromPt (Point location) {
			location = new Point(location.X - AutoScrollPosition.X, location.Y - AutoScrollPosition.Y);

			PdfPageInfo info;
			if (HitTest(location, out info) && info.PointOnImage(location) && info.Selected)
				return true;

			return false;
		}

		/// <summary>
		/// Payload is a count followed by that many ascending page indices, written under this
		/// control's GUID format; only Move is offered and the transfer is synchronous.
		/// </summary>
		private IDataObject PrepareDrag (VirutalFileDataObject data) {
			data.PreferredDropEffect = DragDropEffects.Move;
			data.AllowedDropEffect = DragDropEffects.Move;
			data.IsAsynchronous = false;

			var indices = new List<int>();
			for (int i = 0; i < _pageInfos.Count; ++i)
				if (_pageInfos[i].Selected)
					indices.Add(i);

			var ms = new MemoryStream();
			var bw = new BinaryWriter(ms);
			bw.Write(indices.Count);
			foreach (var ix in indices)
				bw.Write(ix);
			bw.Flush();

			// The stream is left positioned at its end; OnDropData rewinds it before reading.
			data.SetData(_windowGuid, ms);

			return data;
		}

		/// <summary>
		/// Accepts a move of this control's own pages, or a copy of files when every file is a
		/// non-directory with an accepted extension. Anything else, including a point with no drop
		/// position, gets None. An empty file list leaves the effect unchanged.
		/// </summary>
		private void OnCanDropData (object sender, DragEventArgs e) {
			var loc = PointToClient(new Point(e.X, e.Y));
			loc = new Point(loc.X - AutoScrollPosition.X, loc.Y - AutoScrollPosition.Y);

			int ix;
			bool after;
			GetDropItem(loc, out ix, out after);
			if (ix < 0) {
				e.Effect = DragDropEffects.None;
				return;
			}

			var data = VirutalFileDataObject.CreateFrom(e.Data);
			if (data.GetDataPresent(_windowGuid))
				e.Effect = DragDropEffects.Move;

			else if (data.HasFiles()) {
				var files = data.GetFiles();
				foreach (var file in files) {
					if ((file.Attributes & FileAttributes.Directory) != 0 ||
						!_extensions.ContainsKey(Path.GetExtension(file.FileName) ?? "")) {
						e.Effect = DragDropEffects.None;
						return;
					}
				}

				if (files.Length > 0)
					e.Effect = DragDropEffects.Copy;
			}
			else {
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Reorders this control's own pages or inserts dropped files at the drop position.
		/// </summary>
		private void OnDropData (object sender, DragEventArgs e) {
			_focusedIx = -1;
			var loc = PointToClient(new Point(e.X, e.Y));
			loc = new Point(loc.X - AutoScrollPosition.X, loc.Y - AutoScrollPosition.Y);

			int ix;
			bool after;
			GetDropItem(loc, out ix, out after);
			if (ix < 0) {
				e.Effect = DragDropEffects.None;
				return;
			}
			if (after)
				++ix;

			var data = VirutalFileDataObject.CreateFrom(e.Data);
			if (data.GetDataPresent(_windowGuid)) {
				var ms = (MemoryStream)data.GetData(_windowGuid);
				ms.Position = 0;

				var br = new BinaryReader((MemoryStream)data.GetData(_windowGuid));
				IList<int> indices = new List<int>();
				var count = br.ReadInt32();
				for (int i = 0; i < count; ++i)
					indices.Add(br.ReadInt32());

				var origPageInfos = new List<PdfPageInfo>(_pageInfos);
				((List<int>)indices).Sort((p1, p2) => p2.CompareTo(p1));
				var movingInfos = new PdfPageInfo[indices.Count];
				for (int i = 0; i < indices.Count; ++i) {
					var wat = indices[i];
					movingInfos[i] = origPageInfos[wat];
					origPageInfos.RemoveAt(wat);
					if (wat < ix)
						--ix;
				}
				Array.Reverse(movingInfos);

				origPageInfos.InsertRange(Math.Min(Math.Max(0, ix), _pageInfos.Count), movingInfos);

				// Hidden entries are turned into page objects before the list is rebuilt and back
				// into indexes afterwards, so hidden pages stay hidden in their new places.
				var hiddenInfos = _hiddenPages.ConvertAll(h => _pageInfos[h]);
				lock (_pageInfos) {
					_pageInfos.Clear();
					_pageInfos.AddRange(origPageInfos);
					_hiddenPages = hiddenInfos.ConvertAll(p => _pageInfos.IndexOf(p));
				}

				OnContentChanged(this, EventArgs.Empty);
				if (LayoutPages())
					Invalidate();
			}
			else if (data.HasFiles()) {
				var files = data.GetFiles();
				foreach (var file in files) {
					if ((file.Attributes & FileAttributes.Directory) != 0 ||
						!_extensions.ContainsKey(Path.GetExtension(file.FileName) ?? "")) {
						e.Effect = DragDropEffects.None;
						data.OperationPerformed(e.Effect);
						return;
					}
				}

				foreach (var file in files) {
					var tempPath = CreateTempFile(Path.GetExtension(file.FileName));
					using (var fs = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None)) {
						using (var ds = file.OpenStream())
							IOStream.CopyStream(ds, fs);
					}
					// Every file is inserted at the same ix, so each one lands in front of the
					// files added before it.
					AddDocument(ix, tempPath, false);
				}

				e.Effect = DragDropEffects.Copy;
				data.OperationPerformed(e.Effect);
			}
		}

		public event EventHandler ContentChanged;
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Every content edit passes through here, which is what sets IsModified.
		/// </summary>
		private void OnContentChanged (object sender, EventArgs e) {
			_modified = true;
			if (ContentChanged != null)
				ContentChanged(sender, e);
		}

		private void OnSelectionChanged (object sender, EventArgs e) {
			if (SelectionChanged != null)
				SelectionChanged(sender, e);
		}

		/// <summary>
		/// With no page selected the menu does not open. With one, view, bookmark and the
		/// annotation items are enabled, the annotation items only if the right-click hit a page
		/// image. With several, all of these are disabled.
		/// </summary>
		private void OnPrepareContext (object sender, CancelEventArgs e) {
			switch (SelectedPages.Length) {
				case 0:
					e.Cancel = true;
					break;

				case 1:
					_viewPage.Enabled = true;
					_addBookmark.Enabled = true;
					ToggleAnnotContextMenu(_rightClickOnImage);
					break;

				default:
					_viewPage.Enabled = false;
					_addBookmark.Enabled = false;
					ToggleAnnotContextMenu(false);
					break;
			}
		}

		/// <summary>
		/// Opens the quick view without blocking, and only when exactly one page is selected; the
		/// dialog gets the whole list and the selected index.
		/// </summary>
		private void OnZoomPage (object sender, EventArgs e) {
			var selectedPages = new List<int>();
			for (int i = 0; i < _pageInfos.Count; i++) {
				if (_pageInfos[i].Selected)
					selectedPages.Add(i);
			}

			if (selectedPages.Count == 1) {
				var dialog = new QuickViewPage(this, _pageInfos, selectedPages[0]);
				dialog.Show(this);
			}
		}

		/// <summary>
		/// Only marks the panel as changed; its menu item is hidden in InitializeComponent.
		/// </summary>
		private void OnEditBookmark (object sender, EventArgs e) {
			OnContentChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Rotates each selected page one step, then sets Location on every text annotation on it
		/// to its current value.
		/// </summary>
		private void OnRotateClockwise (object sender, EventArgs e) {
			foreach (var page in SelectedPages) {
				page.Rotate(1);

				foreach (var annot in page.AnnotInfos) {
					if (annot.PdfAnnotation.Type == PdfAnnotationType.Text) {
						var loc = annot.PdfAnnotation.Location;
						annot.PdfAnnotation.Location = loc;
					}
				}
			}

			OnContentChanged(this, EventArgs.Empty);
			LayoutPages();
			Invalidate();
		}

		/// <summary>
		/// Deletes the selected annotations on a page when it has any, otherwise deletes the page
		/// itself. Nothing happens while the note editor is open, so Delete typed into it removes
		/// no pages.
		/// </summary>
		private void OnDeleteSelection (object sender, EventArgs e) {
			// Remove any selected annotations
			if (_editPanel == null) {
				var selectedPages = SelectedPages;
				lock (_pageLoader.SyncRoot) {
					lock (_pageInfos) {
						foreach (var selectedPage in selectedPages) {
							var selectedAnnots = selectedPage.SelectedAnnots;
							if (selectedAnnots.Length == 0) {
								using (selectedPage) {
									// Taken out of _disposables because the page is disposed here,
									// so OnHandleDestroyed does not dispose it again.
									_disposables.Remove(selectedPage.PdfPage);
									foreach (var annot in selectedPage.AnnotInfos)
										_disposables.Remove(annot.PdfAnnotation);
									var removedIx = _pageInfos.IndexOf(selectedPage);
									_pageInfos.Remove(selectedPage);
									_hiddenPages.Remove(removedIx);
									// Hidden indexes above the removed page shift down one; hidden
									// [1, 4] after removing index 2 becomes [1, 3].
									_hiddenPages = _hiddenPages.ConvertAll(h => h > removedIx ? h - 1 : h);
								}
							}
							else {
								foreach (var annotInfo in selectedAnnots) {
									using (annotInfo) {
										_selectedAnnot = null;
										_disposables.Remove(annotInfo.PdfAnnotation);
										selectedPage.AnnotInfos.Remove(annotInfo);
										annotInfo.PdfAnnotation.Remove();
										selectedPage.Unload();
									}
								}
							}
						}
					}
				}
				OnContentChanged(this, EventArgs.Empty);
				OnSelectionChanged(this, EventArgs.Empty);
				LayoutPages();
				Invalidate();
			}
		}

		/// <summary>
		/// Selects every page and clears annotation selections, repainting and notifying only when
		/// something changed.
		/// </summary>
		private void OnSelectAll (object sender, EventArgs e) {
			var changed = new List<PdfPageInfo>();
			foreach (var page in _pageInfos) {
				// note: must the deselect always be called, to clean up UI elements?
				// it has to call it or DeselectAnnot won't trigger...
				if (page.DeselectAnnots() || !page.Selected) {
					page.Selected = true;
					changed.Add(page);
				}
			}

			if (changed.Count > 0) {
				InvalidatePages(changed);
				OnSelectionChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Parses menu text such as "75%" into 75; text that is not a number is ignored.
		/// </summary>
		private void OnZoomTo (object sender, ToolStripItemClickedEventArgs e) {
			try {
				var percent = e.ClickedItem.Text.TrimEnd('%');
				int value;
				if (int.TryParse(percent, out value))
					Zoom = value;
			} catch {
			}
		}

		/// <summary>
		/// Builds a dark green, centred free-text annotation reading the clicked item's text, "on"
		/// and today's short date. It starts as a 1 x 1 box at the right-click point and is laid
		/// out to fit its text. The position is then divided by Scale / 100, so a click 100 px into
		/// a page at 50% lands at x 200.
		/// </summary>
		private void OnStamp (object sender, ToolStripItemClickedEventArgs e) {
			var text = string.Format("{0} on {1}", e.ClickedItem.Text, DateTime.Now.ToShortDateString());

			var multipleBy = _contextPage.Scale / 100f;
			var stampRect = new RectangleF(new PointF(
				(_contextPt.X - _contextPage.Location.X), (_contextPt.Y - _contextPage.Location.Y)),
					new SizeF(1f, 1f));
			var ret = _contextPage.CreateAnnotation(PdfAnnotationType.FreeText,
				stampRect, _contextPage.DisplaySize);
			_disposables.Add(ret.PdfAnnotation);
			ret.PageInfo.DeselectAnnots();
			ret.Selected = true;
			_selectedAnnot = ret;
			ret.PdfAnnotation.Contents = text;
			ret.PdfAnnotation.TextAlign = HorizontalAlignment.Center;
			ret.PdfAnnotation.SetTextAttributes(new PdfLibrary.PdfFont(PdfLibrary.StandardFont.TimesRoman), 12, Color.DarkGreen);
			ret.PdfAnnotation.PerformLayout();
			ret.PdfAnnotation.Location = new RectangleF(
				stampRect.X / multipleBy, stampRect.Y / multipleBy,
				ret.PdfAnnotation.Location.Width, ret.PdfAnnotation.Location.Height);
			ret.PdfAnnotation.PerformLayout();
			_contextPage.Unload();
			OnContentChanged(this, EventArgs.Empty);
			if (LayoutPages())
				Invalidate();
		}

		/// <summary>
		/// The check-mark image is used when the clicked item's text contains the green check
		/// item's text, and the other image otherwise. The size is 32 times Scale / 100, so 16 at
		/// 50%.
		/// </summary>
		private void OnImage (object sender, ToolStripItemClickedEventArgs e) {
			var useGreenCheck = e.ClickedItem.Text.Contains(greenCheckMarkToolStripMenuItem.Text);

			var multipleBy = _contextPage.Scale / 100f;
			// Width and Height need to use the PdfBitmap size, but consider default
			// stamp size
			var stampRect = new RectangleF(new PointF(
				(_contextPt.X - _contextPage.Location.X), (_contextPt.Y - _contextPage.Location.Y)),
					new SizeF(32 * multipleBy, 32 * multipleBy));

			var ret = _contextPage.CreateAnnotation(PdfAnnotationType.Stamp,
				stampRect, _contextPage.DisplaySize);
			_disposables.Add(ret.PdfAnnotation);
			ret.PageInfo.DeselectAnnots();
			ret.Selected = true;
			_selectedAnnot = ret;

			var stampImage = (useGreenCheck) ? ClientArtwork.success_16 : ClientArtwork.trash_16;
			using (var bitmap = new PdfLibrary.PdfBitmap((Bitmap)stampImage))
				ret.PdfAnnotation.SetStampImage(bitmap);

			_contextPage.Unload();
			OnContentChanged(this, EventArgs.Empty);
			if (LayoutPages())
				Invalidate();
		}

		/// <summary>
		/// Toggles highlight mode. While it is on, a plain left press on a page arms a highlight,
		/// moving starts the rectangle, and release creates it and turns the mode off.
		/// </summary>
		private void OnHighlight (object sender, EventArgs e) {
			if (highlightToolStripMenuItem.Checked) {
				Cursor = Cursors.Default;
				highlightToolStripMenuItem.Checked = false;
			}
			else {
				Cursor = Cursors.Cross;
				highlightToolStripMenuItem.Checked = true;
			}
		}

		/// <summary>
		/// Adds a yellow text note, 16 times Scale / 100 square, at the right-click point and opens
		/// its editor at once.
		/// </summary>
		private void OnNote (object sender, EventArgs e) {
			var multipleBy = _contextPage.Scale / 100f;
			// Width and Height need to use the PdfBitmap size, but consider default
			// stamp size
			var noteRect = new RectangleF(new PointF(
				(_contextPt.X - _contextPage.Location.X), (_contextPt.Y - _contextPage.Location.Y)),
					new SizeF(16 * multipleBy, 16 * multipleBy));
			var ret = _contextPage.CreateAnnotation(PdfAnnotationType.Text,
				noteRect, _contextPage.DisplaySize);
			_disposables.Add(ret.PdfAnnotation);
			ret.PageInfo.DeselectAnnots();
			ret.Selected = true;
			_selectedAnnot = ret;
			ret.PdfAnnotation.Color = Color.Yellow;
			CreateNewEditPanel(ret);

			_contextPage.Unload();
			OnContentChanged(this, EventArgs.Empty);
			if (LayoutPages())
				Invalidate();
		}

		/// <summary>
		/// Places a multiline text box 8 px right of and below the annotation, converted to client
		/// coordinates. Its width is a quarter of the page's display width and its height half
		/// that, so a 400 px page gives 100 x 50. Losing focus commits the text. The TextBox must
		/// stay the panel's only child, because EndEditing passes Controls[0] as the sender.
		/// </summary>
		private void CreateNewEditPanel(PdfAnnotInfo annotHit) {
			_editPanel = new Panel();
			_editPanel.SuspendLayout();
			SuspendLayout();
			Controls.Add(_editPanel);

			var annotPt = annotHit.GetDisplayRect(annotHit.PageInfo.Location.Location).Location;
			annotPt = new Point(annotPt.X + AutoScrollPosition.X, annotPt.Y + AutoScrollPosition.Y);
			annotPt.Offset(8, 8);
			_editPanel.Location = annotPt;
			_editPanel.Anchor = AnchorStyles.None;
			_editPanel.Width = annotHit.PageInfo.DisplaySize.Width / 4;
			_editPanel.Height = _editPanel.Width / 2;

			var tb = new TextBox();
			_editPanel.Controls.Add(tb);
			tb.Dock = DockStyle.Fill;
			tb.Location = Point.Empty;
			tb.Multiline = true;
			tb.Text = annotHit.PdfAnnotation.Contents;
			tb.LostFocus += FinishEditingAnnotation;

			_editPanel.ResumeLayout(false);
			_editPanel.PerformLayout();
			ResumeLayout(false);

			tb.Focus();
		}

		/// <summary>
		/// Commits any open note editor; returns whether one was open.
		/// </summary>
		public bool EndEditing () {
			var ret = _editPanel != null;
			if (ret)
				FinishEditingAnnotation(_editPanel.Controls[0], EventArgs.Empty);

			return ret;
		}

		/// <summary>
		/// Writes the text into whatever _selectedAnnot is when focus leaves; does nothing when it
		/// is null. The sender must be the editor's TextBox.
		/// </summary>
		private void FinishEditingAnnotation(object sender, EventArgs e) {
			if (_selectedAnnot != null) {
				var tb = (TextBox)sender;
				_selectedAnnot.PdfAnnotation.Contents = tb.Text;
				_selectedAnnot.PdfAnnotation.PerformLayout();
				_selectedAnnot.PageInfo.Unload();
				RemoveEditPanel();
				OnContentChanged(this, EventArgs.Empty);
				Refresh();
				LayoutPages();
				InvalidatePages(new []{_selectedAnnot.PageInfo});
			}
		}

		private void RemoveEditPanel() {
			Controls.Remove(_editPanel);
			_editPanel.Dispose();
			_editPanel = null;
		}

		/// <summary>
		/// Index counts hidden pages; values out of range are ignored, and the Contains checks keep
		/// _hiddenPages free of duplicates. No ContentChanged is raised.
		/// </summary>
		public void TogglePage(bool turnOn, int index) {
			if (index >= 0 && index < _pageInfos.Count) {
				if (turnOn && _hiddenPages.Contains(index)) {
					_hiddenPages.Remove(index);
				}
				else if (!turnOn && !_hiddenPages.Contains(index)) {
					_hiddenPages.Add(index);
				}

				LayoutPages();
				Invalidate();
			}
		}

		/// <summary>
		/// Releases only the designer components; documents, pages and annotations are released in
		/// OnHandleDestroyed.
		/// </summary>
		protected override void Dispose (bool disposing) {
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent () {
			components = new Container();
			_viewPage = new ToolStripMenuItem();
			_dragTimer = new System.Windows.Forms.Timer(components);
			_contextMenu = new ContextMenuStrip(components);
			zoomToToolStripMenuItem = new ToolStripMenuItem();
			toolStripMenuItem2 = new ToolStripMenuItem();
			toolStripMenuItem3 = new ToolStripMenuItem();
			toolStripMenuItem4 = new ToolStripMenuItem();
			toolStripMenuItem5 = new ToolStripMenuItem();
			_addBookmark = new ToolStripMenuItem();
			noteToolStripMenuItem = new ToolStripMenuItem();
			highlightToolStripMenuItem = new ToolStripMenuItem();
			stampToolStripMenuItem = new ToolStripMenuItem();
			receivedToolStripMenuItem = new ToolStripMenuItem();
			inProgressToolStripMenuItem = new ToolStripMenuItem();
			reviewedToolStripMenuItem = new ToolStripMenuItem();
			completedToolStripMenuItem = new ToolStripMenuItem();
			filedToolStripMenuItem = new ToolStripMenuItem();
			mailedToolStripMenuItem = new ToolStripMenuItem();
			draftToolStripMenuItem = new ToolStripMenuItem();
			approvedToolStripMenuItem = new ToolStripMenuItem();
			rejectedToolStripMenuItem = new ToolStripMenuItem();
			imageToolStripMenuItem = new ToolStripMenuItem();
			greenCheckMarkToolStripMenuItem = new ToolStripMenuItem();
			redToolStripMenuItem = new ToolStripMenuItem();
			toolStripSeparator3 = new ToolStripSeparator();
			var deletePageToolStripMenuItem = new ToolStripMenuItem();
			var rotateLeftToolStripMenuItem = new ToolStripMenuItem();
			var selectAllToolStripMenuItem = new ToolStripMenuItem();
			var toolStripSeparator1 = new ToolStripSeparator();
			var toolStripSeparator2 = new ToolStripSeparator();
			_contextMenu.SuspendLayout();
			SuspendLayout();
			// 
			// deletePageToolStripMenuItem
			// 
			deletePageToolStripMenuItem.Name = "deletePageToolStripMenuItem";
			// Delete, Ctrl+R, Ctrl+A and Ctrl+B shortcuts run these handlers while the context
			// menu is attached.
			deletePageToolStripMenuItem.ShortcutKeys = Keys.Delete;
			deletePageToolStripMenuItem.Size = new Size(203, 22);
			deletePageToolStripMenuItem.Text = "&Delete selected...";
			deletePageToolStripMenuItem.Click += OnDeleteSelection;
			// 
			// rotateLeftToolStripMenuItem
			// 
			rotateLeftToolStripMenuItem.Name = "rotateLeftToolStripMenuItem";
			rotateLeftToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.R;
			rotateLeftToolStripMenuItem.Size = new Size(203, 22);
			rotateLeftToolStripMenuItem.Text = "&Rotate clockwise";
			rotateLeftToolStripMenuItem.Click += OnRotateClockwise;
			// 
			// selectAllToolStripMenuItem
			// 
			selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
			selectAllToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.A;
			selectAllToolStripMenuItem.Size = new Size(203, 22);
			selectAllToolStripMenuItem.Text = "Select all";
			selectAllToolStripMenuItem.Click += OnSelectAll;
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new Size(200, 6);
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new Size(200, 6);
			// 
			// _viewPage
			// 
			_viewPage.Name = "_viewPage";
			_viewPage.Size = new Size(203, 22);
			_viewPage.Text = "&View page...";
			_viewPage.Click += OnZoomPage;
			// 
			// _dragTimer
			// 
			_dragTimer.Tick += OnDragTimer;
			// 
			// _contextMenu
			// 
			_contextMenu.Items.AddRange(new ToolStripItem[] {
				_viewPage,
				zoomToToolStripMenuItem,
				_addBookmark,
				toolStripSeparator2,
				rotateLeftToolStripMenuItem,
				deletePageToolStripMenuItem,
				toolStripSeparator1,
				noteToolStripMenuItem,
				highlightToolStripMenuItem,
				stampToolStripMenuItem,
				imageToolStripMenuItem,
				toolStripSeparator3,
				selectAllToolStripMenuItem});
			_contextMenu.Name = "_contextMenu";
			_contextMenu.Size = new Size(204, 242);
			_contextMenu.Opening += OnPrepareContext;
			// 
			// zoomToToolStripMenuItem
			// 
			zoomToToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				toolStripMenuItem2,
				toolStripMenuItem3,
				toolStripMenuItem4,
				toolStripMenuItem5});
			zoomToToolStripMenuItem.Name = "zoomToToolStripMenuItem";
			zoomToToolStripMenuItem.Size = new Size(203, 22);
			zoomToToolStripMenuItem.Text = "Zoom to";
			zoomToToolStripMenuItem.DropDownItemClicked += OnZoomTo;
			// 
			// toolStripMenuItem2
			// 
			toolStripMenuItem2.Name = "toolStripMenuItem2";
			toolStripMenuItem2.Size = new Size(102, 22);
			// OnZoomTo parses the zoom item texts, so they must stay a number followed by "%".
			toolStripMenuItem2.Text = "25%";
			// 
			// toolStripMenuItem3
			// 
			toolStripMenuItem3.Name = "toolStripMenuItem3";
			toolStripMenuItem3.Size = new Size(102, 22);
			toolStripMenuItem3.Text = "50%";
			// 
			// toolStripMenuItem4
			// 
			toolStripMenuItem4.Name = "toolStripMenuItem4";
			toolStripMenuItem4.Size = new Size(102, 22);
			toolStripMenuItem4.Text = "75%";
			// 
			// toolStripMenuItem5
			// 
			toolStripMenuItem5.Name = "toolStripMenuItem5";
			toolStripMenuItem5.Size = new Size(102, 22);
			toolStripMenuItem5.Text = "100%";
			// 
			// _addBookmark
			// 
			_addBookmark.Name = "_addBookmark";
			_addBookmark.ShortcutKeys = Keys.Control | Keys.B;
			_addBookmark.Size = new Size(203, 22);
			_addBookmark.Text = "Add &bookmark...";
			_addBookmark.Visible = false;
			_addBookmark.Click += OnEditBookmark;
			// 
			// noteToolStripMenuItem
			// 
			noteToolStripMenuItem.Name = "noteToolStripMenuItem";
			noteToolStripMenuItem.Size = new Size(203, 22);
			noteToolStripMenuItem.Text = "Note";
			noteToolStripMenuItem.Click += OnNote;
			// 
			// highlightToolStripMenuItem
			// 
			highlightToolStripMenuItem.Name = "highlightToolStripMenuItem";
			highlightToolStripMenuItem.Size = new Size(203, 22);
			highlightToolStripMenuItem.Text = "Highlight";
			highlightToolStripMenuItem.Click += OnHighlight;
			// 
			// stampToolStripMenuItem
			// 
			stampToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				receivedToolStripMenuItem,
				inProgressToolStripMenuItem,
				reviewedToolStripMenuItem,
				completedToolStripMenuItem,
				filedToolStripMenuItem,
				mailedToolStripMenuItem,
				draftToolStripMenuItem,
				approvedToolStripMenuItem,
				rejectedToolStripMenuItem});
			stampToolStripMenuItem.Name = "stampToolStripMenuItem";
			stampToolStripMenuItem.Size = new Size(203, 22);
			stampToolStripMenuItem.Text = "Stamps";
			stampToolStripMenuItem.DropDownItemClicked += OnStamp;
			// 
			// receivedToolStripMenuItem
			// 
			receivedToolStripMenuItem.Name = "receivedToolStripMenuItem";
			receivedToolStripMenuItem.Size = new Size(133, 22);
			// The stamp item texts are written into the annotation by OnStamp.
			receivedToolStripMenuItem.Text = "Received";
			// 
			// inProgressToolStripMenuItem
			// 
			inProgressToolStripMenuItem.Name = "inProgressToolStripMenuItem";
			inProgressToolStripMenuItem.Size = new Size(133, 22);
			inProgressToolStripMenuItem.Text = "In Progress";
			// 
			// reviewedToolStripMenuItem
			// 
			reviewedToolStripMenuItem.Name = "reviewedToolStripMenuItem";
			reviewedToolStripMenuItem.Size = new Size(133, 22);
			reviewedToolStripMenuItem.Text = "Reviewed";
			// 
			// completedToolStripMenuItem
			// 
			completedToolStripMenuItem.Name = "completedToolStripMenuItem";
			completedToolStripMenuItem.Size = new Size(133, 22);
			completedToolStripMenuItem.Text = "Completed";
			// 
			// filedToolStripMenuItem
			// 
			filedToolStripMenuItem.Name = "filedToolStripMenuItem";
			filedToolStripMenuItem.Size = new Size(133, 22);
			filedToolStripMenuItem.Text = "Filed";
			// 
			// mailedToolStripMenuItem
			// 
			mailedToolStripMenuItem.Name = "mailedToolStripMenuItem";
			mailedToolStripMenuItem.Size = new Size(133, 22);
			mailedToolStripMenuItem.Text = "Mailed";
			// 
			// draftToolStripMenuItem
			// 
			draftToolStripMenuItem.Name = "draftToolStripMenuItem";
			draftToolStripMenuItem.Size = new Size(133, 22);
			draftToolStripMenuItem.Text = "Draft";
			// 
			// approvedToolStripMenuItem
			// 
			approvedToolStripMenuItem.Name = "approvedToolStripMenuItem";
			approvedToolStripMenuItem.Size = new Size(133, 22);
			approvedToolStripMenuItem.Text = "Approved";
			// 
			// rejectedToolStripMenuItem
			// 
			rejectedToolStripMenuItem.Name = "rejectedToolStripMenuItem";
			rejectedToolStripMenuItem.Size = new Size(133, 22);
			rejectedToolStripMenuItem.Text = "Rejected";
			// 
			// imageToolStripMenuItem
			// 
			imageToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				greenCheckMarkToolStripMenuItem,
				redToolStripMenuItem});
			imageToolStripMenuItem.Name = "imageToolStripMenuItem";
			imageToolStripMenuItem.Size = new Size(203, 22);
			imageToolStripMenuItem.Text = "Images";
			imageToolStripMenuItem.DropDownItemClicked += OnImage;
			// 
			// greenCheckMarkToolStripMenuItem
			// 
			greenCheckMarkToolStripMenuItem.Name = "greenCheckMarkToolStripMenuItem";
			greenCheckMarkToolStripMenuItem.Size = new Size(171, 22);
			// OnImage compares the clicked item's text with this text to choose the image.
			greenCheckMarkToolStripMenuItem.Text = "Green Check Mark";
			// 
			// redToolStripMenuItem
			// 
			redToolStripMenuItem.Name = "redToolStripMenuItem";
			redToolStripMenuItem.Size = new Size(171, 22);
			redToolStripMenuItem.Text = "Red X Mark";
			// 
			// toolStripSeparator3
			// 
			toolStripSeparator3.Name = "toolStripSeparator3";
			toolStripSeparator3.Size = new Size(200, 6);
			// 
			// PdfBuilderPanel
			// 
			ContextMenuStrip = _contextMenu;
			Name = "PdfBuilderPanel";
			// Setting Size runs OnSizeChanged during construction.
			Size = new Size(730, 574);
			_contextMenu.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
