/*
 * Wraps one annotation on a PDF page that lives in a native SDK library, exposing its properties
 * and edits as .NET members that call imported native functions. An instance holds a native
 * handle, either passed in directly or looked up from a page by index and an optional subtype
 * filter. Almost every member reads the handle through Handle, calls one native function, and
 * passes the returned Int32 status to FoxItSdkException.Assert. Some getters first check for the
 * missing-entry status and return a fallback value instead. Geometry is converted between window
 * and document coordinates through the owning page. Several editors check Type first and do
 * nothing for other annotation kinds.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PelvaVio.Client.PdfLibrary
{
    public class PdfAnnotation : PdfLibraryComponent
    {
        /// <summary>
        /// Native library that every DllImport in this class binds to.
        /// </summary>
        private const String FsdkDll = "fsdk_win32.dll";
        /// <summary>
        /// Status some native getters return when the entry is absent; those getters map it to a
        /// fallback value instead of throwing.
        /// </summary>
        private const Int32 ErrorEntryNoExist = -14;
        /// <summary>
        /// Status that PerformLayout tolerates from the appearance reset instead of passing it to
        /// Assert.
        /// </summary>
        private const Int32 ErrorUnsupported = -16;

        /// <summary>
        /// Owning page, used for loading annotations and for coordinate transforms and text
        /// intersection lookups.
        /// </summary>
        protected readonly PdfPage _page;
        /// <summary>
        /// Native annotation handle; IntPtr.Zero marks the wrapper as disposed, detached or
        /// removed, and Handle then throws.
        /// </summary>
        private IntPtr _handle;

        /// <summary>
        /// Wraps a handle the caller already holds, without loading the page's annotations or
        /// calling into the native library.
        /// </summary>
        internal PdfAnnotation(PdfPage page, IntPtr handle)
        {
            _page = page;
            _handle = handle;
        }

        /// <summary>
        /// Looks up the index-th annotation on the page, optionally only among those of one
        /// subtype. LoadAnnots runs before the lookup. A null filter passes IntPtr.Zero instead of
        /// the wrapper's pointer, so all subtypes are counted. A failed lookup throws from Assert.
        /// </summary>
        public PdfAnnotation(PdfPage page, Int32 index, PdfAnnotationType? filter = null)
        {
            _page = page;
            _page.LoadAnnots();
            _handle = IntPtr.Zero;
            // The subtype filter is sent to native code as the enum member's name, produced by
            // ToString.
            using (var nativeFilter = new FBString((filter == null) ? null : filter.ToString()))
            {
                var ret = FSPDF_Annot_Get(_page.Handle, ((filter == null) ? IntPtr.Zero : nativeFilter.Value), index,
                    out _handle);
                FoxItSdkException.Assert(ret);
            }

            // Any Popup annotation fetched this way gets its flags overwritten with NoView. This
            // is a write to the document, and it replaces every other flag the popup had.
            if (Type == PdfAnnotationType.Popup)
            {
                Flags = PdfAnnotationFlag.NoView;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Only clears the handle; no native release call is made here, so later access through
        /// Handle throws ObjectDisposedException.
        /// </summary>
        protected override void Dispose(bool dispose)
        {
            if (_handle != IntPtr.Zero)
            {
                _handle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Drops the handle the same way Dispose does, so this wrapper stops using the native
        /// annotation without removing it.
        /// </summary>
        public void Detatch()
        {
            _handle = IntPtr.Zero;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Guarded accessor that most members use; it throws ObjectDisposedException once the
        /// handle has been cleared.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                if (_handle == IntPtr.Zero)
                    throw new ObjectDisposedException(GetType().Name);
                return _handle;
            }
        }

        /// <summary>
        /// Reads the subtype name from native code and parses it into PdfAnnotationType. An empty
        /// name, or one that is not an enum member name, yields default(PdfAnnotationType) rather
        /// than an exception.
        /// </summary>
        public PdfAnnotationType Type
        {
            get
            {
                using (var subtype = new FBString(null))
                {
                    int ret = FSPDF_Annot_GetType(_handle, subtype.Value);
                    FoxItSdkException.Assert(ret);
                    // Enum.IsDefined on a string is case-sensitive, so the native name must match
                    // an enum member name exactly to parse.
                    var isTypeDefined = (subtype.Text != String.Empty && Enum.IsDefined(typeof(PdfAnnotationType), subtype.Text));
                    return (isTypeDefined) ? (PdfAnnotationType) Enum.Parse(typeof(PdfAnnotationType), subtype.Text) : default(PdfAnnotationType);
                }
            }
        }

        public Int32 Index
        {
            get
            {
                // Passing IntPtr.Zero as the filter asks for the position among all annotations on
                // the page, not among one subtype.
                int ret = FSPDF_Annot_GetIndex(Handle, IntPtr.Zero, out var index);
                FoxItSdkException.Assert(ret);
                return index;
            }
        }

        /// <summary>
        /// Converts between the native document rectangle and a window rectangle. The page is
        /// treated as a view at origin 0,0 with the page size truncated to int and no rotation. For
        /// example, a 612.5 by 792 page is transformed as 612 by 792.
        /// </summary>
        public RectangleF Location
        {
            get
            {
                int ret = FSPDF_Annot_GetRect(Handle, out var position);
                FoxItSdkException.Assert(ret);
                return _page.TransformDocToWinRectF(0, 0, (int)_page.PageSize.Width, (int)_page.PageSize.Height, Rotation.None, position);
            }
            set
            {
                // The setter applies the inverse transform with the same view parameters, then
                // moves the annotation to the resulting document rectangle.
                FscrtRectF position = _page.TransformWinToDocRectF(0, 0, (int)_page.PageSize.Width, (int)_page.PageSize.Height, Rotation.None, value);
                int ret = FSPDF_Annot_Move(Handle, ref position);
                FoxItSdkException.Assert(ret);
            } 
        }

        public PdfAnnotationFlag Flags
        {
            get
            {
                int ret = FSPDF_Annot_GetFlags(Handle, out var flags);
                FoxItSdkException.Assert(ret);
                return (PdfAnnotationFlag)flags;
            }
            set
            {
                int ret = FSPDF_Annot_SetFlags(Handle, (int)value);
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// The getter returns String.Empty when the entry is missing. Setting null passes
        /// IntPtr.Zero instead of the wrapper's pointer. Subject, Title and Contents below follow
        /// the same pattern.
        /// </summary>
        public String Name
        {
            get
            {
                using (var name = new FBString(null))
                {
                    int ret = FSPDF_Annot_GetName(Handle, name.Value);
                    if (ret == ErrorEntryNoExist) return String.Empty;
                    FoxItSdkException.Assert(ret);
                    return name.Text;
                }
            }
            set
            {
                using (var name = new FBString(value))
                {
                    int ret = FSPDF_Annot_SetName(Handle, (value == null) ? IntPtr.Zero : name.Value);
                    FoxItSdkException.Assert(ret);
                }
            }
        }

        public String Subject
        {
            get
            {
                using (var subject = new FBString(null))
                {
                    int ret = FSPDF_Annot_GetSubject(Handle, subject.Value);
                    if (ret == ErrorEntryNoExist) return String.Empty;
                    FoxItSdkException.Assert(ret);
                    return subject.Text;
                }
            }
            set
            {
                using (var subject = new FBString(value))
                {
                    int ret = FSPDF_Annot_SetSubject(Handle, (value == null) ? IntPtr.Zero : subject.Value);
                    FoxItSdkException.Assert(ret);
                }
            }
        }

        public String Title
        {
            get
            {
                using (var title = new FBString(null))
                {
                    int ret = FSPDF_Annot_GetTitle(Handle, title.Value);
                    if (ret == ErrorEntryNoExist) return String.Empty;
                    FoxItSdkException.Assert(ret);
                    return title.Text;
                }
            }
            set
            {
                using (var title = new FBString(value))
                {
                    int ret = FSPDF_Annot_SetTitle(Handle, (value == null) ? IntPtr.Zero : title.Value);
                    FoxItSdkException.Assert(ret);
                }
            }
        }

        public String Contents
        {
            get
            {
                using (var contents = new FBString(null))
                {
                    int ret = FSPDF_Annot_GetContents(Handle, contents.Value);
                    if (ret == ErrorEntryNoExist) return String.Empty;
                    FoxItSdkException.Assert(ret);
                    return contents.Text;
                }
            }
            set
            {
                using (var contents = new FBString(value))
                {
                    int ret = FSPDF_Annot_SetContents(Handle, (value == null) ? IntPtr.Zero : contents.Value);
                    FoxItSdkException.Assert(ret);
                }
            }
        }

        /// <summary>
        /// The boolean argument true selects the fill color rather than the stroke color. A missing
        /// entry reads as Color.Transparent.
        /// </summary>
        public Color FillColor
        {
            get
            {
                int ret = FSPDF_Annot_GetColor(Handle, true, out var color);
                if (ret == ErrorEntryNoExist) return Color.Transparent;
                FoxItSdkException.Assert(ret);
                return color.ToColor();
            }
            set
            {
                int ret = FSPDF_Annot_SetColor(Handle, true, new FSColor(value));
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// Reads and writes the non-fill color (isFillColor false). A missing entry reads as
        /// Color.Transparent.
        /// </summary>
        public Color Color
        {
            get
            {
                int ret = FSPDF_Annot_GetColor(Handle, false, out var color);
                if (ret == ErrorEntryNoExist) return Color.Transparent;
                FoxItSdkException.Assert(ret);
                return color.ToColor();
            }
            set
            {
                int ret = FSPDF_Annot_SetColor(Handle, false, new FSColor(value));
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// Calls the same native color functions with isFillColor false as Color does, so both
        /// properties read and write the same value.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                int ret = FSPDF_Annot_GetColor(Handle, false, out var color);
                if (ret == ErrorEntryNoExist) return Color.Transparent;
                FoxItSdkException.Assert(ret);
                return color.ToColor();
            }
            set
            {
                int ret = FSPDF_Annot_SetColor(Handle, false, new FSColor(value));
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// A missing opacity entry reads as 0f, which cannot be told apart from a stored value of
        /// zero.
        /// </summary>
        public Single Opacity
        {
            get
            {
                int ret = FSPDF_Annot_GetOpacity(Handle, out var opacity);
                if (ret == ErrorEntryNoExist) return 0f;
                FoxItSdkException.Assert(ret);
                return opacity;
            }
            set
            {
                int ret = FSPDF_Annot_SetOpacity(Handle, value);
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// A missing creation date reads as DateTimeOffset.MinValue. The setter converts through
        /// FscrtDateTimeZone and passes it by reference.
        /// </summary>
        public DateTimeOffset CreatedOn
        {
            get
            {
                int ret = FSPDF_Annot_GetCreationDateTime(Handle, out var dt);
                if (ret == ErrorEntryNoExist) return DateTimeOffset.MinValue;
                FoxItSdkException.Assert(ret);
                return dt.ToDateTimeOffset();
            }
            set
            {
                var dt = new FscrtDateTimeZone(value);
                int ret = FSPDF_Annot_SetCreationDateTime(Handle, ref dt);
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// Same conventions as CreatedOn: a missing entry reads as DateTimeOffset.MinValue.
        /// </summary>
        public DateTimeOffset ModifiedOn
        {
            get
            {
                int ret = FSPDF_Annot_GetModifiedDateTime(Handle, out var dt);
                if (ret == ErrorEntryNoExist) return DateTimeOffset.MinValue;
                FoxItSdkException.Assert(ret);
                return dt.ToDateTimeOffset();
            }
            set
            {
                var dt = new FscrtDateTimeZone(value);
                int ret = FSPDF_Annot_SetModifiedDateTime(Handle, ref dt);
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// Builds one quadrilateral from the rectangle that spans pt1 to pt4; pt2 and pt3 are not
        /// read. For example, pt1 (10,20) and pt4 (110,40) give a 100 by 20 rectangle at (10,20).
        /// That rectangle is transformed to document space and its corners are written left-top,
        /// right-top, left-bottom, right-bottom.
        /// </summary>
        public void SetQuadPoints(PointF pt1, PointF pt2, PointF pt3, PointF pt4)
        {
            SizeF pg = _page.PageSize;
            // The size is pt4 minus pt1, so pt4 to the left of or above pt1 gives a negative width
            // or height.
            RectangleF loc = new RectangleF(pt1, new SizeF(pt4.X - pt1.X, pt4.Y - pt1.Y));
            FscrtRectF exRect = _page.TransformWinToDocRectF(0, 0, (int)pg.Width, (int)pg.Height, Rotation.None, loc);
            
            FscrtQuadPointsF[] quadPoints = { new FscrtQuadPointsF()
            {
                x1 = exRect.Left, y1 = exRect.Top,
                x2 = exRect.Right, y2 = exRect.Top,
                x3 = exRect.Left, y3 = exRect.Bottom,
                x4 = exRect.Right, y4 = exRect.Bottom
            }};

            int ret = FSPDF_Annot_SetQuadPoints(Handle, quadPoints, 1);
            FoxItSdkException.Assert(ret);
        }

        /// <summary>
        /// Uses the page's text intersections within the window-space rectangle as the quad points.
        /// When nothing intersects, the native call is skipped and the existing quad points stay as
        /// they were.
        /// </summary>
        public void SetQuadPointsFromTextIntersection(RectangleF location)
        {
            var quadPoints = _page.GetTextIntersections(location);
            if (quadPoints.Length > 0)
            {
                int ret = FSPDF_Annot_SetQuadPoints(Handle, quadPoints, quadPoints.Length);
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// Sets border width and style. The dash fields are written only for Dashed; for other
        /// styles they keep their default values.
        /// </summary>
        public void SetBorder(Single width, PdfBorderStyle style = PdfBorderStyle.Solid, Single dashPhase = 4f,
            params Single[] dashPattern)
        {
            PdfAnnotationBorder border = new PdfAnnotationBorder();

            border.borderWidth = width;
            border.borderStyle = style;
            if (style == PdfBorderStyle.Dashed)
            {
                // The default dash is two entries of 1. Supplied values fill dashPattern_1 onward,
                // and dashCount becomes the number used. For example, {3,2,1} gives 3,2,1 with
                // count 3. Values past the sixteenth are ignored.
                border.dashPhase = dashPhase;
                border.dashCount = 2;
                border.dashPattern_1 = border.dashPattern_2 = 1;
                if (dashPattern != null && dashPattern.Length > 0)
                {
                    Int32 i = 0;
                    if (i < dashPattern.Length) border.dashPattern_1 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_2 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_3 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_4 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_5 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_6 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_7 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_8 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_9 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_10 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_11 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_12 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_13 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_14 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_15 = dashPattern[i++];
                    if (i < dashPattern.Length) border.dashPattern_16 = dashPattern[i++];
                    border.dashCount = i;
                }
            }

            int ret = FSPDF_Annot_SetBorder(Handle, ref border);
            FoxItSdkException.Assert(ret);
        }

        /// <summary>
        /// Does nothing unless the annotation is a Stamp. The compress flag is sent to native code
        /// as 1 or 0.
        /// </summary>
        public void SetStampImage(PdfImage image, Boolean compress = false)
        {
            if (Type != PdfAnnotationType.Stamp) return;
            int ret = FSPDF_Annot_SetStamp(Handle, image.Handle, compress ? 1 : 0);
            FoxItSdkException.Assert(ret);
        }

        /// <summary>
        /// Bitmap overload with the same Stamp-only guard.
        /// </summary>
        public void SetStampImage(PdfBitmap image)
        {
            if (Type != PdfAnnotationType.Stamp) return;
            int ret = FSPDF_Annot_SetStampWithBitmap(Handle, image.Handle);
            FoxItSdkException.Assert(ret);
        }

        /// <summary>
        /// The out values are set to null, 0 and Transparent first, so a non-FreeText annotation
        /// returns these defaults without calling native code.
        /// </summary>
        public void GetTextAttributes(out PdfFont font, out Single size, out Color color)
        {
            font = null;
            size = 0f;
            color = Color.Transparent;

            if (Type != PdfAnnotationType.FreeText) return;

            PdfDefaultAppearance defApp = new PdfDefaultAppearance();
            int ret = FSPDF_Annot_GetDefaultAppearance(Handle, out defApp);
            FoxItSdkException.Assert(ret);

            size = defApp.fontSize;
            color = defApp.textColor.ToColor();
            // A font wrapper is created only when the native appearance carries a non-zero font
            // handle; otherwise font stays null.
            if (defApp.font != IntPtr.Zero) font = new PdfFont(defApp.font, true);
        }

        /// <summary>
        /// Native alignment codes map 1 to Center and 2 to Right; any other value reads as Left.
        /// The native call's status is not checked here. The setter applies only to FreeText and
        /// writes 0 for Left or any unrecognized value.
        /// </summary>
        public HorizontalAlignment TextAlign 
        {
            get
            {
                FSPDF_Annot_GetAlignment(Handle, out int align);
                switch (align)
                {
                    case 2:
                        return HorizontalAlignment.Right;
                    case 1:
                        return HorizontalAlignment.Center;
                    default:
                        return HorizontalAlignment.Left;
                }
            }
            set
            {
                if (Type != PdfAnnotationType.FreeText) return;
                int align = value == HorizontalAlignment.Center ? 1 : value == HorizontalAlignment.Right ? 2 : 0;
                int ret = FSPDF_Annot_SetAlignment(Handle, align);
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// Only applies to FreeText. The font size is always written. Text color and font are
        /// included only when supplied, and each sets its own bit in flags: 0x2 for color, 0x1 for
        /// font. Passing Color.Transparent therefore leaves the color out.
        /// </summary>
        public void SetTextAttributes(PdfFont font, Single size, Color color)
        {
            if (Type != PdfAnnotationType.FreeText) return;

            PdfDefaultAppearance defApp = new PdfDefaultAppearance();
            defApp.fontSize = size;

            if (color != Color.Transparent)
            { 
                defApp.textColor = new FSColor(color);
                defApp.flags |= 0x2;
            }
            if (font != null)
            {
                defApp.font = font.Handle;
                defApp.flags |= 0x1;
            }
            int ret = FSPDF_Annot_SetDefaultAppearance(Handle, ref defApp);
            FoxItSdkException.Assert(ret);
        }

        /// <summary>
        /// Only applies to Line annotations. Each style is sent as its enum member name, converted
        /// to native strings through FBString's IntPtr conversion.
        /// </summary>
        public void SetLineEnds(LineEndingStyles start, LineEndingStyles end)
        {
            if (Type != PdfAnnotationType.Line) return;
            using (var start_str = new FBString(start.ToString()))
            using (var end_str = new FBString(end.ToString()))
            {
                var ret = FSPDF_Annot_SetLineEndingStyles(Handle, (IntPtr)start_str, (IntPtr)end_str);
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// Rebuilds the annotation's appearance. The ErrorUnsupported status is accepted silently
        /// so that annotation kinds without that support do not throw.
        /// </summary>
        public void PerformLayout()
        {
            int ret = FSPDF_Annot_ResetAppearance(Handle);
            if (ret != ErrorUnsupported) 
                FoxItSdkException.Assert(ret);
        }

        /// <summary>
        /// Removes the annotation from the page. The handle is cleared before the native call, so
        /// the wrapper is unusable even if removal fails and Assert throws. A second call does
        /// nothing.
        /// </summary>
        public void Remove()
        {
            if (_handle != IntPtr.Zero)
            {
                var handle = _handle;
                _handle = IntPtr.Zero;
                int ret = FSPDF_Annot_Remove(handle);
                FoxItSdkException.Assert(ret);
            }
        }

        #endregion

        #region Unmanaged Annotation Imports

        /// <summary>
        /// Each import uses the Cdecl convention and returns an Int32 status that the callers above
        /// check.
        /// </summary>
        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_Get(IntPtr page, IntPtr bstrFilter, Int32 index, out IntPtr annot);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetAlignment(IntPtr annot, out Int32 align);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetColor(IntPtr annot, Boolean isFillColor, out FSColor color);

        /// <summary>
        /// String getters take a native string buffer pointer from FBString, which the managed side
        /// then reads through its Text property.
        /// </summary>
        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetContents(IntPtr annot, IntPtr name);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetCreationDateTime(IntPtr annot, out FscrtDateTimeZone dt);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetDefaultAppearance(IntPtr annot, out PdfDefaultAppearance defAppearance);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetFlags(IntPtr annot, out Int32 flags);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetIndex(IntPtr annot, IntPtr bstrFilter, out Int32 index);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetModifiedDateTime(IntPtr annot, out FscrtDateTimeZone dt);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetName(IntPtr annot, IntPtr name);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetOpacity(IntPtr annot, out Single opacity);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetRect(IntPtr annot, out FscrtRectF position);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetSubject(IntPtr annot, IntPtr name);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetTitle(IntPtr annot, IntPtr name);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_GetType(IntPtr annot, IntPtr bstrAnnotType);

        /// <summary>
        /// [In] ref passes the rectangle by address for input only; changes made on the native side
        /// are not copied back.
        /// </summary>
        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_Move(IntPtr annot, [In] ref FscrtRectF position);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_Remove(IntPtr annot);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_ResetAppearance(IntPtr annot);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetAlignment(IntPtr annot, Int32 align);

        /// <summary>
        /// The border struct is passed by address for input only, carrying width, style, phase,
        /// count and up to sixteen dash entries.
        /// </summary>
        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetBorder(IntPtr annot, [In] ref PdfAnnotationBorder border);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetColor(IntPtr annot, Boolean isFillColor, FSColor color);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetContents(IntPtr annot, IntPtr name);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetCreationDateTime(IntPtr annot, [In] ref FscrtDateTimeZone dt);

        /// <summary>
        /// The appearance struct is passed by address for input only; its flags field marks which
        /// of font and color are present.
        /// </summary>
        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetDefaultAppearance(IntPtr annot, [In] ref PdfDefaultAppearance defAppearance);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetFlags(IntPtr annot, Int32 flags);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetLineEndingStyles(IntPtr annot, IntPtr startingStyle, IntPtr endingStyle);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetLinePosition(IntPtr annot, Single x1, Single y1, Single x2, Single y2);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetModifiedDateTime(IntPtr annot, [In] ref FscrtDateTimeZone dt);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetName(IntPtr annot, IntPtr name);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetOpacity(IntPtr annot, Single opacity);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetOpenStatus(IntPtr annot, Boolean status);

        /// <summary>
        /// The array is marshalled as a pointer to its first element; count must match the number
        /// of entries actually supplied.
        /// </summary>
        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetQuadPoints(IntPtr annot, [In, MarshalAs(UnmanagedType.LPArray)] FscrtQuadPointsF[] quadPoints, Int32 count);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetSubject(IntPtr annot, IntPtr name);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetStamp(IntPtr annot, IntPtr image, Int32 compress);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetStampWithBitmap(IntPtr annot, IntPtr bitmap);

        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetTitle(IntPtr annot, IntPtr name);

        /// <summary>
        /// Vertices are passed as a flat Single array with an explicit count.
        /// </summary>
        [DllImport(FsdkDll, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 FSPDF_Annot_SetVertices(IntPtr annot, [In, MarshalAs(UnmanagedType.LPArray)] Single[] vertices, Int32 count);

        #endregion
    }
}
