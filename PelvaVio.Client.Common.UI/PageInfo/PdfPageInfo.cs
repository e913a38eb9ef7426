/*
 * PdfAnnotInfo wraps one PdfAnnotation on a page: it converts the annotation's page-unit location
 * to display pixels using the page scale and tracks selection. It also holds an in-progress move
 * or resize as offsets and derives a preview rectangle from them that stays inside the page.
 * PdfPageInfo is the BasePageInfo for a PdfPage: Load renders a bitmap at DisplaySize, usually
 * from the lazy loader's thread, and drawing adds the selection boxes of selected annotations. It
 * owns the annotation wrappers and hit-tests them. PointComparer compares a point with a page's
 * rectangle, first by vertical band and then by horizontal band.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Client.PdfLibrary;
using Graphics = System.Drawing.Graphics;
using Rectangle = System.Drawing.Rectangle;

namespace PelvaVio.Client.Common.UI.PageInfo
{
	public class PdfAnnotInfo : IDisposable
	{
		private readonly PdfAnnotation _annotation;
		private readonly SelectionBox _selectionBox = new SelectionBox();
		private bool _selected;
		private PdfPageInfo _pageInfo;
		/// <summary>
		/// Side length in pixels of each square drag handle.
		/// </summary>
		private const int ANCHOR_POINT_SIZE = 8;
		
		#region Constructors

		public PdfAnnotInfo(PdfPageInfo pageInfo, PdfAnnotation annotation)
		{
			_pageInfo = pageInfo;
			_annotation = annotation;
			Selected = false;
			IsMoving = false;
			ResizeAnchor = AnchorPoint.None;
			// Handles start at the annotation's place relative to the page's layout Location, the
			// same origin HitTest uses.
			PositionSelectionBox(GetDisplayRect(_pageInfo.Location.Location));
		}

		#endregion

		#region Public Methods

		public void Dispose()
		{
			_pageInfo = null;
			_annotation.Dispose();
		}
		
		
		public void DrawSelectionBox(Graphics g, Point pageOffset)
		{
			// Draw the modification rectangle if we are moving
			// or resizing
			if (IsMoving || ResizeAnchor != AnchorPoint.None)
			{
				// While a drag is in progress, both the annotation's current rectangle and the
				// preview rectangle are drawn, and the handles follow the preview.
				Rectangle modRect = GetModificationBox(pageOffset);

				// Draw the actual loaction of the annotation
				g.DrawRectangle(Pens.Black, GetDisplayRect(pageOffset));

				// Draw the modification rectangle
				g.DrawRectangle(Pens.Black, modRect);

				// Position the selection box at the modification
				// box location
				PositionSelectionBox(modRect);
			}
			else
			{
				// Position the selection box at the actual position
				PositionSelectionBox(GetDisplayRect(pageOffset));
			}

			// Draw the drag points
			foreach (DragHandle handle in SelectionBox)
			{
				if (handle.Visible)
				{
					Rectangle rect = handle.Location;

					// Each handle is a highlight-filled square with a 1-pixel frame. The frame
					// lines stop one pixel short of every corner, so the corners stay unpainted.
					g.FillRectangle(SystemBrushes.Highlight, rect.Left + 1,
					                rect.Top + 1, rect.Width - 2,
					                rect.Height - 2);

					// Top
					g.DrawLine(SystemPens.WindowFrame, rect.Left + 1,
					           rect.Top, rect.Left + rect.Width - 2, rect.Top);

					// Left
					g.DrawLine(SystemPens.WindowFrame, rect.Left, rect.Top + 1,
					           rect.Left, rect.Top + rect.Height - 2);

					// Bottom
					g.DrawLine(SystemPens.WindowFrame,
					           rect.Left + 1,
					           rect.Top + rect.Height - 1,
					           rect.Left + rect.Width - 2,
					           rect.Top + rect.Height - 1);

					// Right
					g.DrawLine(SystemPens.WindowFrame,
					           rect.Left + rect.Width - 1,
					           rect.Top + 1,
					           rect.Left + rect.Width - 1,
					           rect.Top + rect.Height - 2);
				}
			}
			// After painting at the draw offset, the handles go back to layout coordinates, so
			// later hit tests match what PdfPageInfo.HitTest expects.
			PositionSelectionBox(GetDisplayRect(_pageInfo.Location.Location));
		}
		
		private void PositionSelectionBox(Rectangle displayRect)
		{
			
			// Handles sit outside the rectangle, centred on its edge midpoints. For
			// (100,100,40,20), TopLeft is at (92,92), TopCenter at x 100+20-4=116, TopRight at x
			// 140, MidLeft at y 100+10-4=106, and the bottom row at y 120.
			int offset = ANCHOR_POINT_SIZE/2;
			int halfW = displayRect.Width/2;
			int halfH = displayRect.Height/2;

			// Top Left
			SelectionBox[AnchorPoint.TopLeft].Location = new Rectangle(
				displayRect.Left - ANCHOR_POINT_SIZE,
				displayRect.Top - ANCHOR_POINT_SIZE,
				ANCHOR_POINT_SIZE, ANCHOR_POINT_SIZE);

			// Top Center
			SelectionBox[AnchorPoint.TopCenter].Location = new Rectangle(
				displayRect.Left + halfW - offset,
				displayRect.Top - ANCHOR_POINT_SIZE,
				ANCHOR_POINT_SIZE, ANCHOR_POINT_SIZE);

			// Top Right
			SelectionBox[AnchorPoint.TopRight].Location = new Rectangle(
				displayRect.Right,
				displayRect.Top - ANCHOR_POINT_SIZE,
				ANCHOR_POINT_SIZE, ANCHOR_POINT_SIZE);

			// Mid Left
			SelectionBox[AnchorPoint.MidLeft].Location = new Rectangle(
				displayRect.Left - ANCHOR_POINT_SIZE,
				displayRect.Top + halfH - offset,
				ANCHOR_POINT_SIZE, ANCHOR_POINT_SIZE);

			// Mid Right
			SelectionBox[AnchorPoint.MidRight].Location = new Rectangle(
				displayRect.Right,
				displayRect.Top + halfH - offset,
				ANCHOR_POINT_SIZE, ANCHOR_POINT_SIZE);

			// Bottom Left
			SelectionBox[AnchorPoint.BottomLeft].Location = new Rectangle(
				displayRect.Left - ANCHOR_POINT_SIZE,
				displayRect.Bottom,
				ANCHOR_POINT_SIZE, ANCHOR_POINT_SIZE);

			// Bottom Center
			SelectionBox[AnchorPoint.BottomCenter].Location = new Rectangle(
				displayRect.Left + halfW - offset,
				displayRect.Bottom,
				ANCHOR_POINT_SIZE, ANCHOR_POINT_SIZE);

			// Bottom Right
			SelectionBox[AnchorPoint.BottomRight].Location = new Rectangle(
				displayRect.Right,
				displayRect.Bottom,
				ANCHOR_POINT_SIZE, ANCHOR_POINT_SIZE);
		}

		/// <summary>
		/// ModificationPositionOffset moves the rectangle's origin and ModificationShapeOffset
		/// changes its size. ResizeAnchor decides which edges follow these offsets, and None moves
		/// the whole box.
		/// </summary>
		public Rectangle GetModificationBox(Point pageOffset)
		{
			// Get the non-modified rectangle
			Rectangle displayRect = GetDisplayRect(pageOffset);

			int x = 0, y = 0, width = 0, height = 0;
			switch (ResizeAnchor)
			{
				case AnchorPoint.None:
				case AnchorPoint.TopCenter:
				case AnchorPoint.BottomCenter:
					x = displayRect.X + ModificationPositionOffset.X;
					width = displayRect.Width + ModificationShapeOffset.X;
					break;
				case AnchorPoint.TopLeft:
				case AnchorPoint.MidLeft:
				case AnchorPoint.BottomLeft:
					// Dragging a left-side handle right by the full width or more collapses the
					// box to 1 pixel at the right edge. For x 100 and width 40, an offset of 50
					// gives x 139 and width 1.
					if (ModificationPositionOffset.X >= displayRect.Width)
					{
						// If we get here, we've got the elements
						// dragged past the top left corner, so set
						// the width to the minimum and the X to the right
						// side
						x = displayRect.X + displayRect.Width - 1;
						width = 1;
					}
					else
					{
						x = displayRect.X + ModificationPositionOffset.X;
						width = displayRect.Width +	ModificationShapeOffset.X;
					}
					break;
				case AnchorPoint.TopRight:
				case AnchorPoint.MidRight:
				case AnchorPoint.BottomRight:
					x = displayRect.X + ModificationPositionOffset.X;
					// Dragging a right-side handle left by the full width or more keeps the width
					// at 1 pixel rather than letting it become zero or negative.
					if (-ModificationShapeOffset.X >= displayRect.Width)
					{
						width = 1;
					}
					else
					{
						width = displayRect.Width + ModificationShapeOffset.X;
					}
					break;
			}

			switch (ResizeAnchor)
			{
				case AnchorPoint.None:
				case AnchorPoint.MidLeft:
				case AnchorPoint.MidRight:
					y = displayRect.Y + ModificationPositionOffset.Y;
					height = displayRect.Height + ModificationShapeOffset.Y;
					break;
				case AnchorPoint.TopLeft:
				case AnchorPoint.TopCenter:
				case AnchorPoint.TopRight:
					if (ModificationPositionOffset.Y >= displayRect.Height)
					{
						// We have hit the maximum top if we get here
						y = displayRect.Y + displayRect.Height - 1;
						height = 1;
					}
					else
					{
						y = displayRect.Y + ModificationPositionOffset.Y;
						height = displayRect.Height + ModificationShapeOffset.Y;
					}
					break;
				case AnchorPoint.BottomLeft:
				case AnchorPoint.BottomCenter:
				case AnchorPoint.BottomRight:
					y = displayRect.Y + ModificationPositionOffset.Y;
					if (-ModificationShapeOffset.Y >= displayRect.Height)
					{
						height = 1;
					}
					else
					{
						height = displayRect.Height + ModificationShapeOffset.Y;
					}
					break;
			}

			// Ensures if you are moving the annotation, it wont go 
			// too far from the sides.  Keep 5 pixels visible at all times
			// on both sides horizontally
			int rcWidth = Math.Min(width, 5);
			if (x > (pageOffset.X + PageInfo.DisplaySize.Width - rcWidth))
			{
				x = (pageOffset.X + PageInfo.DisplaySize.Width - rcWidth);
			}

			if (x + width < pageOffset.X + rcWidth)
			{
				x = (pageOffset.X + rcWidth) - width;
			}

			// Repeat the above for the vertical
			rcWidth = Math.Min(height, 5);
			if (y > (pageOffset.Y + PageInfo.DisplaySize.Height - rcWidth))
			{
				y = (pageOffset.Y + PageInfo.DisplaySize.Height - rcWidth);
			}
		
			if (y + height < pageOffset.Y + rcWidth)
			{
				y = (pageOffset.Y + rcWidth) - height;
			}

			// return a rectangle composed of these values
			return new Rectangle(x, y, width, height);
		}
		#endregion

		#region Public Properties
		public PdfAnnotation PdfAnnotation
		{
			get { return _annotation; }
		}

		public PdfPageInfo PageInfo
		{
			get { return _pageInfo; }
		}

		public bool Selected
		{
			get { return _selected; }
			set
			{
				_selected = value;
				// Handle visibility follows selection, so SelectionBox.HitTest only finds handles
				// of selected annotations.
				foreach (DragHandle handle in SelectionBox)
				{
					handle.Visible = value;
				}
			}
		}

		public SelectionBox SelectionBox
		{
			get { return _selectionBox; }
		}

		public bool IsMoving
		{
			get;
			set;
		}

		public AnchorPoint ResizeAnchor
		{
			get;
			set;
		}

		public Point ModificationPositionOffset
		{
			get;
			set;
		}

		public Point ModificationShapeOffset
		{
			get;
			set;
		}
		#endregion

		public Rectangle GetDisplayRect(Point offset)
		{
			// The casts truncate. At scale 150, location (10,20,30,40) with offset (5,5) becomes
			// (20,35,45,60).
			float scale = (float)_pageInfo.Scale / 100;
			RectangleF  rect = _annotation.Location;
			return new Rectangle(
				(int)(rect.X * scale) + offset.X,
				(int)(rect.Y * scale) + offset.Y,
				(int)(rect.Width * scale),
				(int)(rect.Height * scale));
		}
	}
	
	public class PdfPageInfo : BasePageInfo
	{
		private readonly PdfPage _page;
		private readonly object _loadSync;
		private Image _image;
		private List<PdfAnnotInfo> _annotInfos = new List<PdfAnnotInfo>();

		public PdfPageInfo(PdfPage page, int scale) : base(page.PageSize.ToSize(), scale)
		{
			_page = page;
			_loadSync = new object();
			// One wrapper is built for each annotation index the page already has;
			// CreateAnnotation adds later ones.
			for (int i = 0; i < _page.AnnotationCount(); i++)
			{
				_annotInfos.Add(new PdfAnnotInfo(this, new PdfAnnotation(_page, i)));
			} 
		}

		public override void Dispose()
		{
			// The base Dispose unloads the bitmap before the annotations and the page itself are
			// disposed.
			base.Dispose();
			foreach (PdfAnnotInfo annotInfo in _annotInfos)
			{
				annotInfo.Dispose();
			}
			_page.Dispose();
			_annotInfos.Clear();
		}

		public override bool IsLoaded
		{
			get { return _image != null; }
		}

		public bool Highlighting
		{
			get;
			set;
		}

		public Rectangle HighlightRect
		{
			get;
			set;
		}
		
		public PdfPage PdfPage
		{
			get { return _page; }
		}

		public List<PdfAnnotInfo> AnnotInfos
		{
			get { return _annotInfos; }
		}

		public PdfAnnotInfo[] SelectedAnnots
		{
			get 
			{ 
				lock (_annotInfos)
				{
					// Returns a copy taken under the list lock, so drawing can loop over it while
					// CreateAnnotation adds to the list.
					return _annotInfos.FindAll(a => a.Selected).ToArray();
				}
			}
		}

		public void Load()
		{
			lock (_loadSync)
			{
				// The new bitmap is rendered at the current DisplaySize and swapped in atomically;
				// the using disposes the image it replaced, if any.
				using (Interlocked.Exchange(
					       ref _image,
					       GetImage(null, DisplaySize.Width, DisplaySize.Height))) {}
			}
		}

		public override void Unload()
		{
			// The swap takes the bitmap out in one step and the using disposes it; an unloaded
			// page draws only its border until Load runs again.
			using (Interlocked.Exchange(ref _image, null)) 
			{
				_image = null;
			}
		}

		public void Deselect()
		{
			Selected = false;
			DeselectAnnots();
		}

		public bool DeselectAnnots(PdfAnnotInfo exceptFor = null)
		{
			var deselectedAnnots = false;
			foreach (PdfAnnotInfo annotInfo in AnnotInfos)
			{
				// The annotation to keep is matched by page number and annotation index, not by
				// reference. The return value tells the caller whether any selection changed and a
				// repaint is needed.
				if (exceptFor == null || PdfPage.PageNumber != exceptFor.PageInfo.PdfPage.PageNumber
				    || (annotInfo.PdfAnnotation.Index != exceptFor.PdfAnnotation.Index))
				{
					if (annotInfo.Selected)
					{
						annotInfo.Selected = false;
						deselectedAnnots = true;
					}
				}
			}
			return deselectedAnnots;
		}

		protected override void DrawImage(Graphics g, Rectangle area)
		{
			// An unloaded page draws nothing here, so a page waiting for the background loader
			// shows as an empty frame.
			if (_image != null)
			{
				g.DrawImage(_image, area); 
				if (_page.ShowAnnot)
				{
					foreach (PdfAnnotInfo annotInfo in SelectedAnnots)
					{
						annotInfo.DrawSelectionBox(g, area.Location);
					}

					if (Highlighting)
					{
						// HighlightRect is drawn as given, without adding the page offset used for
						// the selection boxes.
						g.DrawRectangle(Pens.Black, HighlightRect); 
					}
				}
			}
		}

		protected override Image GetImage(Graphics graphics, int width, int height)
		{
			// Locking the page keeps rendering and Rotate from running at the same time, for
			// instance when the loader thread renders while the UI thread rotates.
			lock (_page)
			{
				bool wasParsed = _page.IsParsed;
					
				try
				{
					// A page that was not parsed is parsed only for this render and unloaded again
					// in finally, so rendering leaves the page in the state it had before.
					if (!wasParsed)
					{
						// parse the page explicitly since we are going to load annots later on
						_page.ParsePage(false);
					}
					
					return _page.ToBitmap(width, height);
				}
				finally
				{
					if (!wasParsed)
					{
						_page.Unload(); // restore the state
					}
				}
			}
		}

		public void Rotate(int dir = 1)
		{
			lock (_page)
			{
				Unload();
				// The enum is stepped by dir, so 1 and -1 turn one way or the other. Size is then
				// read back from the page, because the page size can change with rotation.
				_page.PageRotation = (Rotation)(_page.PageRotation + dir);
				Size = _page.PageSize.ToSize();
			}
		}

		public PdfAnnotInfo CreateAnnotation(PdfAnnotationType type, RectangleF position, SizeF sizeF, int index = -1)
		{
			var pdfAnnotation = PdfPage.CreateAnnotation(type, position, sizeF, index);
			var pdfAnnotInfo = new PdfAnnotInfo(this, pdfAnnotation);
			lock (_annotInfos)
			{
				_annotInfos.Add(pdfAnnotInfo);
			}
			
			return pdfAnnotInfo;
		}

		public bool HitTest(Point pt, out PdfAnnotInfo hit, out AnchorPoint anchor)
		{
			foreach (PdfAnnotInfo annotInfo in AnnotInfos)
			{
				// Widget annotations are never hit, so they cannot be selected, moved or resized
				// here.
				if (annotInfo.PdfAnnotation.Type != PdfAnnotationType.Widget) 
				{
					Rectangle annotRect = annotInfo.GetDisplayRect(Location.Location);
					AnchorPoint anchorPoint = annotInfo.SelectionBox.HitTest(pt);

					// Very thin annotations are widened so they can still be clicked. A width of 1
					// or 2 grows by 2 on each side and a width of 3 or 4 by 1; for example width 1
					// becomes 5.
					int widthFudge = annotRect.Width > 4 ? 0 : annotRect.Width > 2 ? 1 : 2;
					int heightFudge = annotRect.Height > 4 ? 0 : annotRect.Height > 2 ? 1 : 2;
					annotRect.Inflate(widthFudge, heightFudge);

					// The first annotation in list order that contains the point or one of its
					// visible handles wins; a handle hit also returns its anchor so a resize can
					// start.
					if (annotRect.Contains(pt) || anchorPoint != AnchorPoint.None)
					{
						hit = annotInfo;
						anchor = anchorPoint;
						return true;
					}
				}
			}

			hit = null;
			anchor = AnchorPoint.None;
			return false;
		}
	}

	internal class PointComparer : IComparer<PdfPageInfo>
	{
		private readonly Point _location;
		
		public PointComparer(Point location)
		{
			_location = location;
		}
		public int Compare(PdfPageInfo x, PdfPageInfo y)
		{
			if (x == null && y == null)
				return 0;

			if (y == null)
				return -Compare(y, x);

			if (x != null)
				throw new ArgumentException();

			// Points above the page give -1 and points at or below its bottom give 1. Within the
			// page's rows the horizontal position decides, and 0 means the point is inside. For
			// point (100,50), page (0,0,600,800) gives 0 and page (0,800,600,800) gives -1.
			if (_location.Y < y.Location.Top)
				return -1;

			if (_location.Y >= y.Location.Bottom)
				return 1;

			if (_location.X < y.Location.Left)
				return -1;

			if (_location.X >= y.Location.Right)
				return 1;

			return 0;
		}
	}
}
