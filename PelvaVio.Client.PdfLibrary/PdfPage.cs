using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace PelvaVio.Client.PdfLibrary
{
	/// <summary>
	/// Wraps one page handle of a native PDF document; most members call into the engine and raise
	/// FoxItSdkException on any nonzero result code.
	/// </summary>
	public class PdfPage : PdfLibraryComponent
	{
        /// <summary>
        /// The default page size (8X11)
        /// </summary>
        public static readonly SizeF PageSize8X11 = new SizeF(612, 792);

        /// <summary>
        /// Passed to FSPDF_Page_StartParse to choose a full parse or a text-only parse.
        /// </summary>
        private enum FSPDF_PAGEPARSEFLAG
        {
            NORMAL = 0,
            TEXTONLY = 1
        }

        #region P/INVOKE
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSCRT_Matrix_GetReverse([In] ref TransformMatrix srcMatrix, out TransformMatrix dstMatrix);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSCRT_Matrix_TransformRectF([In] ref TransformMatrix matrix, ref FscrtRectF rect);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Annot_Add(IntPtr page, [In] ref FscrtRectF rect, IntPtr bstrAnnotType, IntPtr bstrFilter, int index, out IntPtr hAnnot);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Annot_GetCount(IntPtr page, IntPtr bstrFilter, out int count);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Doc_GetPage(IntPtr document, int index, out IntPtr page);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Doc_PageIndexToPageLabel(IntPtr document, int pageIndex, IntPtr pageLabel);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_Create(IntPtr document, int index, out IntPtr hpage); 
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_Clear(IntPtr page);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_Delete(IntPtr page);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_GetIndex(IntPtr page, out int index);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_GetMatrix(IntPtr page, int x, int y, int width, int height, Rotation rotation, out TransformMatrix matrix);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_GetPageObjects(IntPtr page, out IntPtr pageObjs);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_GetRotation(IntPtr page, out int rotation);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_GetSize(IntPtr page, out float width, out float height);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_IsParsed(IntPtr page, out int isParsed);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_LoadAnnots(IntPtr page);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_SetIndex(IntPtr page, int index);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_SetRotation(IntPtr page, int rotation);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_SetSize(IntPtr page, float width, float height);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_StartParse(IntPtr page, FSPDF_PAGEPARSEFLAG flags, out ProgressInfo progress);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_Page_UnloadAnnots(IntPtr page);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_PageObject_GetRect(IntPtr page, IntPtr pageObj, ref FscrtRectF rect);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_PageObjects_CountObjects(IntPtr page, IntPtr pageObjs, PageObjectFilter typeFilter, out int count);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_PageObjects_GenerateContents(IntPtr page, IntPtr pageObjs);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_PageObjects_GetObject(IntPtr page, IntPtr pageObjs, PageObjectFilter typeFilter, int index, out IntPtr pageObj);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_PageObjects_InsertObject(IntPtr hpage, IntPtr pageObjs, int typeFilter, int index, IntPtr pageObj);
        #endregion P/INVOKE

        /// <summary>
        /// Clamps pageIndex to 0..PageCount, so the default int.MaxValue appends the new page after
        /// the last one.
        /// </summary>
        public static PdfPage CreateNew(PdfDocument document, int pageIndex = int.MaxValue)
        {
            // A negative index becomes 0 and anything past the end becomes PageCount; for a 5-page
            // document, an index of 99 inserts at 5.
            pageIndex = Math.Max(0, Math.Min(document.PageCount, pageIndex));
            int result;
            IntPtr hpage;
            result = FSPDF_Page_Create(document.Handle, pageIndex, out hpage);
            FoxItSdkException.Assert(result);
            return new PdfPage(document, hpage);
        }
        #region vars

        private readonly PdfDocument _doc;
		private IntPtr _handle;
		private bool _annotLoaded;
        private bool _showAnnot = true;
		#endregion vars

		#region ctors

        /// <summary>
        /// Wraps a handle the engine has already created; a zero handle is rejected so every
        /// instance starts with a live handle.
        /// </summary>
        private PdfPage(PdfDocument doc, IntPtr hPageHandle)
		{
			_doc = doc;
            _handle = hPageHandle;
            if (_handle == IntPtr.Zero)
            {
                throw new ArgumentNullException("hPageHandle");
            }
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="PdfPage"/> class.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="pageNum"></param>
		public PdfPage(PdfDocument doc, int pageNum)
		{
			_doc = doc;
            int result;
            // Loads the page at the given index; out-of-range numbers are not clamped here and
            // fail through the engine result.
            result = FSPDF_Doc_GetPage(doc.Handle, pageNum, out _handle);
            FoxItSdkException.Assert(result);
        }

		#endregion ctors

		#region dispose

        /// <summary>
        /// Clean up.
        /// </summary>
        /// <param name="dispose"></param>
        protected override void Dispose(bool dispose)
        {
            // The handle is zeroed before the native clear, so a second Dispose, or one after
            // Detatch or RemovePage, makes no native call.
            if (_handle != IntPtr.Zero)
            {
                var h = _handle;
                _handle = IntPtr.Zero;
                var result = FSPDF_Page_Clear(h);
                FoxItSdkException.Assert(result);
            }
        }

		/// <summary>
		/// Detatches, but does not release page.
		/// </summary>
		public void Detatch()
		{
			// After this, Dispose does not clear the native page, and Handle throws
			// ObjectDisposedException.
			_handle = IntPtr.Zero;
		}

		#endregion dispose

		#region properties

		/// <summary>
		/// Exposes internal page handle
		/// </summary>
        public IntPtr Handle
		{
			get
			{
				// A zero handle means disposed, detached, removed, or mid-reload in Unload; every
				// native call through Handle then throws.
				if (_handle == IntPtr.Zero)
				{
					throw new ObjectDisposedException(GetType().Name);
				}
				return _handle;
			}
		}

		/// <summary>
		/// The parent document.
		/// </summary>
		public PdfDocument Document
		{
			get { return _doc; }
		}

        /// <summary>
        /// Determine whether annotations (if any) should be shown
        /// </summary>
        public bool ShowAnnot
        {
            get { return _showAnnot; }
            set { _showAnnot = value; }
        }

        /// <summary>
        /// True, if has been parsed.
        /// </summary>
        public bool IsParsed
        {
            get
            {
                int result;
                FoxItSdkException.Assert(FSPDF_Page_IsParsed(Handle, out result));
                return (result != 0);
            }
        }

        /// <summary>
        /// Clear this page, to permit page to be un/re-loaded.
        /// </summary>
        public void Unload()
        {
            // Unload swaps the handle, so the lock keeps other locked members from seeing the zero
            // handle in between.
            lock (this)
            {
                // An unparsed page has nothing to release, so it is left as it is.
                if (IsParsed)
                {
                    // Annotations must be unloaded while the old handle is still live, because
                    // UnloadAnnots goes through Handle.
                    UnloadAnnots();
                    int n;
                    IntPtr p;
                    int result;
                    // The index must be read before the handle is cleared, since PageNumber needs
                    // a live handle.
                    n = PageNumber;
                    p = _handle;
                    _handle = IntPtr.Zero;
                    result = FSPDF_Page_Clear(p);
                    FoxItSdkException.Assert(result);
                    // Reopens the same index, leaving an unparsed handle that later calls parse
                    // again on demand.
                    result = FSPDF_Doc_GetPage(_doc.Handle, n, out _handle);
                    FoxItSdkException.Assert(result);
                }
            }
        }

        /// <summary>
        /// Deletes this page from its document.
        /// </summary>
        public void RemovePage()
        {
            lock (this)
            {
                // The handle is zeroed before deleting, so Dispose later makes no native clear on
                // a deleted page.
                var p = _handle;
                _handle = IntPtr.Zero;
                var result = FSPDF_Page_Delete(p);
                FoxItSdkException.Assert(result);
            }
        }

        /// <summary>
        /// Gets or sets the page number.
        /// </summary>
        /// <seealso cref="PageLabel"/>
        public int PageNumber
        {
            get
            {
                int result;
                FoxItSdkException.Assert(FSPDF_Page_GetIndex(Handle, out result));
                return result;
            }
            set
            {
                // Clamps to 0..PageCount-1; in a 5-page document, setting 7 moves the page to
                // index 4 and setting -2 moves it to index 0.
                value = Math.Max(0, Math.Min(_doc.PageCount - 1, value));
                var result = FSPDF_Page_SetIndex(Handle, value);
                FoxItSdkException.Assert(result);
            }
        }

        /// <summary>
        /// Gets the page label.
        /// </summary>
        /// <seealso cref="PageNumber"/>
        public string PageLabel
        {
            get
            {
                // The native call fills the label into this string buffer, which is read back
                // before it is disposed.
                using (var fbs = new FBString(null))
                {
                    var result = FSPDF_Doc_PageIndexToPageLabel(_doc.Handle, PageNumber, fbs.Value);
                    FoxItSdkException.Assert(result);
                    return fbs.Text;
                }
            }
        }

        /// <summary>
        /// Gets or sets the page size.
        /// </summary>
        public SizeF PageSize
        {
            get
            {
                float width, height;
                FoxItSdkException.Assert(FSPDF_Page_GetSize(Handle, out width, out height));
                return new SizeF(width, height);
            }
            set
            {
                int result = FSPDF_Page_SetSize(Handle, value.Width, value.Height);
                FoxItSdkException.Assert(result);
            }
        }

        /// <summary>
        /// Gets or sets the rotation.
        /// </summary>
        public Rotation PageRotation
        {
            get
            {
                int result;
                FoxItSdkException.Assert(FSPDF_Page_GetRotation(Handle, out result));
                // Only the low two bits are kept, so the result is always one of the four Rotation
                // values 0 to 3.
                return (Rotation)(result & 3);
            }
            set
            {
                // Masks the value to 0..3 so it wraps; for example 5 becomes 1.
                int rot = ((int)value) & 3;
                var result = FSPDF_Page_SetRotation(Handle, rot);
                FoxItSdkException.Assert(result);
            }
        }

        /// <summary>
        /// Get the number of page objects on this page.
        /// </summary>
        public int GetOjbectCount()
        {
            int cnt;
            var result = FSPDF_PageObjects_CountObjects(Handle, PageObjects, PageObjectFilter.All, out cnt);
            FoxItSdkException.Assert(result);
            return cnt;
        }

        /// <summary>
        /// Internal.
        /// </summary>
        internal IntPtr PageObjects
        {
            get
            {
                // Page objects exist only after parsing, so the page is fully parsed first.
                ParsePage(false);
                IntPtr h;
                int result;
                result = FSPDF_Page_GetPageObjects(Handle, out h);
                FoxItSdkException.Assert(result);
                return h;
            }
        }

        #endregion properties

        #region methods

        #region create

        /// <summary>
        /// Create a new page object.
        /// </summary>
        /// <returns>A new pdf page object.</returns>
        internal PdfImageObject CreateImage()
        {
            return new PdfImageObject(this);
        }

        /// <summary>
        /// Create a new page text object.
        /// </summary>
        /// <returns>A new PDF text object.</returns>
        internal PdfTextObject CreateText()
        {
            return new PdfTextObject(this);
        }

        /// <summary>
        /// Insert one or more objects to this page.
        /// </summary>
        /// <param name="index">The start index, the objects will be inserted sequentially.</param>
        /// <param name="objs">A list of objects to insert. (will be detached.)</param>
        internal void InsertObjects(int index, params PdfPageObject[] objs)
        {
            // Each object goes in at consecutive positions starting at index; with index 2 and
            // three objects they land at 2, 3 and 4.
            int result;
            lock (this)
            {
                if (!IsParsed)
                {
                    ParsePage(false);
                }
                var pageObjs = PageObjects;
                foreach (var obj in objs)
                {
                    result = FSPDF_PageObjects_InsertObject(Handle, pageObjs, 0, index++, obj.Handle);
                    FoxItSdkException.Assert(result);
                }
                // Rewrites the page content stream once, after all inserts, so the new objects
                // become part of the page.
                result = FSPDF_PageObjects_GenerateContents(Handle, pageObjs);
                FoxItSdkException.Assert(result);
                // due to FSPDF_PageObjects_InsertObject
                foreach (var obj in objs)
                {
                    // The page now holds the objects' native handles, so the wrappers are detached
                    // and will not free them when disposed.
                    obj.Detatch();
                }
            }
        }

        /// <summary>
        /// Given a display rect (ScrollSpace), return a list of any intersecting PDF text areas.
        /// </summary>
        /// <param name="location">Rectangle in scroll space coordinates.</param>
        /// <returns>Zero or more quads describing any intersecting text.</returns>
        internal FscrtQuadPointsF[] GetTextIntersections(RectangleF location)
        {
            // Turns the top-left screen rectangle into page coordinates, using the page size to
            // flip the y axis.
            var bounds = FscrtRectF.FromTopLeft(PageSize, location);
            IntPtr objs = PageObjects;
            int cnt;
            int result = FSPDF_PageObjects_CountObjects(Handle, PageObjects, PageObjectFilter.Text, out cnt);
            FoxItSdkException.Assert(result);
            List<FscrtRectF> hits = new List<FscrtRectF>();
            for (int i = 0; i < cnt; i ++)
            {
                IntPtr ob;
                result = FSPDF_PageObjects_GetObject(Handle, objs, PageObjectFilter.Text, i, out ob);
                FoxItSdkException.Assert(result);
                FscrtRectF r = new FscrtRectF();
                result = FSPDF_PageObject_GetRect(Handle, ob, ref r);
                FoxItSdkException.Assert(result);
                // Clips each text object's rectangle to the selection; PDF space has y growing
                // upward, so Top takes the minimum and Bottom the maximum.
                r.Left = Math.Max(r.Left, bounds.Left);
                r.Right = Math.Min(r.Right, bounds.Right);
                r.Top = Math.Min(r.Top, bounds.Top);
                r.Bottom = Math.Max(r.Bottom, bounds.Bottom);
                // Only a positive width and height count as an overlap, so objects that merely
                // touch the selection edge are left out.
                if (r.Width() > 0 && r.Height() > 0)
                {
                    hits.Add(r);
                }
            }
            FscrtQuadPointsF[] ret = new FscrtQuadPointsF[hits.Count];
            for (int x = 0; x < hits.Count; x++)
            {
                var h = hits[x];
                // Each hit is padded by one unit on every side; a hit from (10,20) to (50,30)
                // becomes corners (9,31), (51,31), (9,19) and (51,19).
                ret[x] = new FscrtQuadPointsF()
                {
                    x1 = h.Left - 1,
                    y1 = h.Top + 1,
                    x2 = h.Right + 1,
                    y2 = h.Top + 1,
                    x3 = h.Left - 1,
                    y3 = h.Bottom - 1,
                    x4 = h.Right + 1,
                    y4 = h.Bottom - 1
                };
            }
            return ret;
        }
        #endregion create

        #region matrix

        /// <summary>
        /// Get a transform matrix for the page.
        /// </summary>
        /// <returns>The transformation matrix.</returns>
        internal TransformMatrix GetTransform(int cx, int cy, int width, int height)
		{
            // Always uses Rotation.None, so any page rotation is left to the engine's own handling
            // of the page.
            TransformMatrix rslt;
            int result = FSPDF_Page_GetMatrix(Handle, 
                cx,
                cy,
                width,
                height,
                Rotation.None, 
				out rslt);
            FoxItSdkException.Assert(result);
			return rslt;
		}
        
        /// <summary>
        /// Maps a screen rectangle to a page rectangle
        /// </summary>
        /// <param name="pageX"></param>
        /// <param name="pageY"></param>
        /// <param name="pageWidth"></param>
        /// <param name="pageHeight"></param>
        /// <param name="rotation"></param>
        /// <param name="winRectF"></param>
        /// <returns></returns>
        internal FscrtRectF TransformWinToDocRectF(int pageX, int pageY, int pageWidth, int pageHeight, Rotation rotation, RectangleF winRectF)
		{
			TransformMatrix rslt;
			TransformMatrix reverse;
            FscrtRectF ret = new FscrtRectF(winRectF);
            int result;
            result = FSPDF_Page_GetMatrix(Handle, pageX, pageY, pageWidth, pageHeight, rotation, out rslt);
            FoxItSdkException.Assert(result);
			// Screen-to-page needs the inverse of the page-to-device matrix built for the same
			// placement and rotation.
			result = FSCRT_Matrix_GetReverse(ref rslt, out reverse);
            FoxItSdkException.Assert(result);
            result = FSCRT_Matrix_TransformRectF(ref reverse, ref ret);
            FoxItSdkException.Assert(result);
            return ret;
		}

        /// <summary>
        /// Transform a Doc space rectangle to a Win space rectangle.
        /// </summary>
        /// <param name="pageX"></param>
        /// <param name="pageY"></param>
        /// <param name="pageWidth"></param>
        /// <param name="pageHeight"></param>
        /// <param name="rotation"></param>
        /// <param name="docRectF"></param>
        /// <returns></returns>
        internal RectangleF TransformDocToWinRectF(int pageX, int pageY, int pageWidth, int pageHeight, Rotation rotation, FscrtRectF docRectF)
        {
            TransformMatrix rslt;
            int result;
            result = FSPDF_Page_GetMatrix(Handle, pageX, pageY, pageWidth, pageHeight, rotation, out rslt);
            FoxItSdkException.Assert(result);
            result = FSCRT_Matrix_TransformRectF(ref rslt, ref docRectF);
            FoxItSdkException.Assert(result);
            // Turns the transformed edges into a left/top/width/height rectangle.
            RectangleF ret = new RectangleF(docRectF.Left, docRectF.Top, 
                docRectF.Right - docRectF.Left, docRectF.Bottom - docRectF.Top);
            return ret;
        }

        #endregion matrix

        #region render

        /// <summary>
		/// Renders this page.
		/// </summary>
		/// <param name="graphics">Graphics to receive image of page.</param>
        /// <param name="cx">The x position to draw the page at.</param>
        /// <param name="cy">The y position to draw the page at.</param>
        /// <param name="width">The rendered page width.</param>
        /// <param name="height">The rendered page height.</param>
        /// <param name="quick">Unused; the page is always rendered normally.</param>
		public void RenderPage(Graphics graphics, int cx, int cy, int width, int height, bool quick = false)
		{
			// The page is parsed and its annotations loaded before rendering, because the renderer
			// needs page content and annotations.
			ParsePage();
			LoadAnnots();
			// Bitmap format 3 is ARGB, and the whole bitmap is filled white first so transparent
			// areas show as a white page.
			using (var _fbitmap = new PdfBitmap((int)width, (int)height, 3 /*PdfObject.DIB_Argb*/, IntPtr.Zero, 0))
			{
				Color fill = Color.White;
				_fbitmap.FillBitmapRect(fill, new Rectangle(0, 0, width, height));
				using (PdfRenderer render = new PdfRenderer(_fbitmap))
                {
                    render.ToggleAnnotations(this.ShowAnnot);
                    // The page is drawn at 0,0 in the offscreen bitmap; the cx and cy offsets are
                    // applied only when it is copied to graphics.
                    render.RenderPage(this, 0, 0, width, height, false);
				}
				byte[] buffer = _fbitmap.Buffer;
				using (var stream = new System.IO.MemoryStream(buffer))
				// The engine buffer is decoded as an image stream into a GDI+ bitmap.
				using (var bitmap = (Bitmap)Bitmap.FromStream(stream))
				{
					buffer = null;
					GC.Collect();
					graphics.DrawImage(bitmap, cx, cy);
				}
			}
		}

        /// <summary>
		/// Renders this page to an image.
		/// </summary>
        /// <param name="width">The image width.</param>
        /// <param name="height">The image height.</param>
        /// <returns>The image of the page.</returns>
		public Image ToBitmap(int width, int height)
		{
			ParsePage();
			LoadAnnots();
			// Same steps as RenderPage; the caller owns the returned image and must dispose of it.
			using (var _fbitmap = new PdfBitmap((int)width, (int)height, 3 /*PdfObject.DIB_Argb*/, IntPtr.Zero, 0))
			{
				Color fill = Color.White;
				_fbitmap.FillBitmapRect(fill, new Rectangle(0, 0, width, height));
				using (PdfRenderer render = new PdfRenderer(_fbitmap))
                {
                    render.ToggleAnnotations(this.ShowAnnot);
                    render.RenderPage(this, 0, 0, (int)width, (int)height, false);
				}
				byte[] buffer = _fbitmap.Buffer;
				var stream = new System.IO.MemoryStream(buffer);
				var bitmap = (Bitmap)Bitmap.FromStream(stream);
				buffer = null;
				GC.Collect();
                return bitmap;
			}
		}
        #endregion render

        #region parse

        /// <summary>
        /// Parse page, if necessary.
        /// </summary>
        /// <param name="textOnly">if set to <c>true</c> [text only].</param>
		public void ParsePage(bool textOnly = false)
        {
            // already parsed, skip
            lock (this)
            {
                // The IsParsed check runs under the lock, so two threads cannot both start a parse
                // of the same page.
                if (!IsParsed)
                {
                    ProgressInfo so;
                    int result;
                    result = FSPDF_Page_StartParse(Handle, textOnly ? FSPDF_PAGEPARSEFLAG.TEXTONLY : FSPDF_PAGEPARSEFLAG.NORMAL, out so);
                    FoxItSdkException.Assert(result);
                    // Runs the parse through to the end, so the page is fully parsed when this
                    // returns.
                    so.Complete();
                }
            }
        }

        #endregion parse


        #region annotations
        /// <summary>
        /// Loads all annotations in the page.
        /// </summary>
        /// <remarks>
        /// It is required that the page be parsed.
        /// </remarks>
        /// <exception cref="NotSupportedException">Iff annotation library is not loaded.</exception>
        public void LoadAnnots()
        {
            // The flag only tracks loads made through this wrapper; Unload clears it through
            // UnloadAnnots when the handle is replaced.
            if (!_annotLoaded)
            {
                ParsePage();
                int result = FSPDF_Page_LoadAnnots(Handle);
                FoxItSdkException.Assert(result);
                _annotLoaded = true;
            }
        }

		/// <summary>
		/// Unloads all annotations in the page.
		/// </summary>
		/// <remarks>
		/// It is required that the page be parsed.
		/// </remarks>
		/// <exception cref="NotSupportedException">Iff annotation library is not loaded.</exception>
		public void UnloadAnnots()
		{
			// The flag is checked outside the lock, so the native unload runs only if this wrapper
			// loaded the annotations.
			if (_annotLoaded)
			{
                lock (this)
                {
                    var result = FSPDF_Page_UnloadAnnots(Handle);
                    FoxItSdkException.Assert(result);
                    _annotLoaded = false;
                }
			}
		}

        /// <summary>
        /// Get a count of the number of annotations in this page.
        /// </summary>
        /// <param name="filter">null to query all annotations, or an specific type.</param>
        /// <returns>The number of annotations associated with this page.</returns>
        public int AnnotationCount(PdfAnnotationType? filter = null)
        {
            LoadAnnots();
            int result;
            int cnt;
            if (filter.HasValue)
            {
                // The filter is passed to the engine as the enum member's name; a zero pointer
                // counts every annotation type.
                using (FBString fbs = new FBString(filter.Value.ToString()))
                {
                    result = FSPDF_Annot_GetCount(Handle, fbs.Value, out cnt);
                }
            }
            else
            {
                result = FSPDF_Annot_GetCount(Handle, IntPtr.Zero, out cnt); 
            }
            FoxItSdkException.Assert(result);
            return cnt;
        }

        /// <summary>
        /// Get a specific annotation.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public PdfAnnotation GetAnnotation(int index, PdfAnnotationType? filter = null)
        {
            // No loading or bounds check is done here; index and filter go to PdfAnnotation
            // unchanged.
            return new PdfAnnotation(this, index, filter);
        }

        /// <summary>
        /// Get all the annotations for this page.
        /// </summary>
        /// <remarks>
        /// Will take no action if annotations are loaded or parse page if not.
        /// </remarks>
        public IEnumerable<PdfAnnotation> Annotations
		{
            get
            {
                // The count is taken once, when enumeration starts; annotations added while
                // iterating are not included.
                int cnt = AnnotationCount();
                for (int i = 0; i < cnt; i++)
                {
                    yield return new PdfAnnotation(this, i);
                }
            }
        }

        #endregion annotations //   -----------------------

        #region createannot

        /// <summary>
        /// Create a new annotation on this page.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="position"></param>
        /// <param name="sizeF"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public PdfAnnotation CreateAnnotation(PdfAnnotationType type, RectangleF position, SizeF sizeF, int index = -1)
        {
            LoadAnnots();
            var size = sizeF.ToSize();
            int result;
            IntPtr hannot;
            using (FBString fbs = new FBString(type.ToString()))
            {
                // The position is mapped with the page placed at 0,0 at sizeF's size and
                // unrotated; ToSize rounds each dimension.
                var docpos = TransformWinToDocRectF(0, 0, size.Width, size.Height, Rotation.None, position);
                var count = AnnotationCount();
                // A negative index, or one past the current count, appends the new annotation at
                // the end.
                if (index < 0 || index > count)
                {
                    index = count;
                }
                result = FSPDF_Annot_Add(Handle, ref docpos, fbs.Value, IntPtr.Zero, index, out hannot);
                FoxItSdkException.Assert(result);
                return new PdfAnnotation(this, hannot);
            }
        }

        #endregion createannot

        #endregion methods
    }
}
