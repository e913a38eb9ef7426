/*
 * Wraps native bitmap handles and the small records that are exchanged with the native PDF
 * library. PdfBitmap creates a native bitmap from a GDI+ Bitmap or from a raw buffer, then
 * converts, stretches, fills and releases it, and builds a BMP file image from header data that
 * PdfBitmapInfo reads once and caches. FBString pins a native string record filled from UTF-16
 * text as UTF-8 bytes, and FSColor and FscrtDateTimeZone pack colours and dates into the native
 * layouts. The geometry structs map quadrilaterals and rectangles between page rotations and
 * between top-down and bottom-up coordinates, and PdfLibraryComponent refuses construction when
 * the library fails its initialization check.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace PelvaVio.Client.PdfLibrary
{
    /// <summary>Bitmap class which is written in section own memory</summary>
    public class PdfBitmap : IDisposable
    {
        /// <summary>
        /// Zero means the bitmap was never created or has been disposed, and in that state Handle
        /// throws ObjectDisposedException.
        /// </summary>
        private IntPtr _handle = IntPtr.Zero;
        /// <summary>
        /// Filled on first use of BitmapInfo and never refreshed after that, including after Format
        /// is set.
        /// </summary>
        private PdfBitmapInfo _bitmapInfo = null;

        /// <summary>Creates a new bitmap with the specified width and height.</summary>
        public PdfBitmap(int width, int height, int format, IntPtr buffer, int stride)
        {
            CreateBitmap(width, height, format, buffer, stride);
        }

        public PdfBitmap(Bitmap value = null)
        {
            var format = (int)FSCRT_BITMAPFORMAT.RGB_24BPP;
            var buffer = IntPtr.Zero;
            var stride = 0;
            if (value != null)
            {
                // GetBitmapFormat throws InvalidEnumArgumentException for any pixel format outside
                // the four it maps, before the bits are locked.
                format = (int)GetBitmapFormat(value.PixelFormat);
                // The bits stay locked while the native bitmap is created from Scan0.
                BitmapData data = value.LockBits(new Rectangle(0,  0,
                    value.Width, value.Height), ImageLockMode.ReadOnly, value.PixelFormat);
                buffer = data.Scan0;
                stride = data.Stride;
                CreateBitmap(value.Width, value.Height, format, buffer, stride);
                value.UnlockBits(data);
            }
            else
            {
                // Without a source bitmap, a 1×1 RGB_24BPP bitmap is created with a zero buffer
                // pointer and zero stride.
                CreateBitmap(1, 1, format, buffer, stride);
            }
        }

        #region import

        [DllImport("fsdk_win32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_Bitmap_ConvertFormat(IntPtr bitmap, int format);

        [DllImport("fsdk_win32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_Bitmap_Create(int width, int height, int format, IntPtr buffer, int stride, ref IntPtr bitmap);

        [DllImport("fsdk_win32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_Bitmap_FillRect(IntPtr bitmap, uint color, FscrtRect fillRect);

        [DllImport("fsdk_win32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_Bitmap_GetFormat(IntPtr bitmap, out int format);

        [DllImport("fsdk_win32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_Bitmap_GetLineBuffer(IntPtr bitmap, int lineIndex, ref IntPtr buffer);

        [DllImport("fsdk_win32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_Bitmap_GetLineStride(IntPtr bitmap, out int stride);

        [DllImport("fsdk_win32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_Bitmap_Release(IntPtr bitmap);

        //Paints a bitmap into another bitmap, stretching as necessary
        //(FSCRT_BitmapHandle) dstBitmap must not be NULL.
        //(FS_RECTF) dstClipRect is the rectangle to which clip the result, and the boundary for the filling area
        //Return Value: FALSE for error
        [DllImport("fsdk_win32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_Bitmap_StretchTo(IntPtr srcBitmap, IntPtr dstBitmap, int dstLeft, int dstTop, int dstWidth, int dstHeight, FscrtRect dstClipRect, int interpolation);

        #endregion import

        #region public_types

        /// <summary>Bitmap format</summary>
        public enum FSCRT_BITMAPFORMAT
        {
            /// <summary>
            /// These values are passed as plain ints to the native calls, so each number has to
            /// match the native format code.
            /// </summary>
            BGR_24BPP = 1,
            BGRx_32BPP = 2,
            BGRA_32BPP = 3,
            GRAY_8BPP = 4,
            RGB_24BPP = 5,
            RGBx_32BPP = 6,
            RGBA_32BPP = 7,
            RGB565_16BPP = 8,
            MASK_8BPP = 9
        }

        /// <summary>
        /// StretchTo uses only DOWNSAMPLE.
        /// </summary>
        private enum FSCRT_INTERPOLATION
        {
            DOWNSAMPLE = 4,
            QUADTRATIC = 32,
            BICUBIC = 128
        }

        #endregion public_types

        #region public_methods

        private void CreateBitmap(int width, int height, int format, IntPtr buffer, int stride)
        {
            // The native call writes the new handle into _handle through the ref parameter, and
            // the exception helper's Assert receives the return code.
            int ret = FSCRT_Bitmap_Create(width, height, format, buffer, stride, ref _handle);
            FoxItSdkException.Assert(ret);
        }

        public void Dispose()
        {
            if (_handle != IntPtr.Zero)
            {
                // The field is cleared before the release call, so a second Dispose, or one that
                // runs after a release that threw, does not release the same handle again.
                IntPtr h = _handle;
                _handle = IntPtr.Zero;
                int ret = FSCRT_Bitmap_Release(h);
                FoxItSdkException.Assert(ret);
            }
        }

        #endregion public_methods

        #region public_methods_object

        /// <summary>Gets the original handle for the bitmap.</summary>
        internal IntPtr Handle
        {
            get
            {
                if (_handle == IntPtr.Zero)
                    throw new ObjectDisposedException(GetType().Name);
                return _handle;
            }
        }

        /// <summary>Gets and sets the format for the bitmap.</summary>
        internal FSCRT_BITMAPFORMAT Format
        {
            get
            {
                int retvalue;
                // Going through Handle makes this throw ObjectDisposedException after Dispose.
                int ret = FSCRT_Bitmap_GetFormat(Handle, out retvalue);
                FoxItSdkException.Assert(ret);
                return (FSCRT_BITMAPFORMAT)retvalue;
            }
            set
            {
                // Converts the native bitmap in place, but a BitmapInfo that is already cached
                // keeps the old bit count and size.
                int ret = FSCRT_Bitmap_ConvertFormat(Handle, (int)value);
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>Returns a new bitmap that is the same as this one, but is hared or scaled to the specified width and height</summary>
        public PdfBitmap StretchTo(int width, int height)
        {
            // The target uses this bitmap's current format, with a zero buffer pointer and zero
            // stride.
            var newBitmap = new PdfBitmap(width, height, (int)Format, IntPtr.Zero, 0);
            // The clip spans the whole target in bottom-up orientation, with Bottom 0 and Top
            // equal to height; for 200×100 this gives Left 0, Right 200, Bottom 0, Top 100.
            var dstClipRect = new FscrtRect()
            {
                Bottom = 0,
                Left = 0,
                Right = width,
                Top = height
            };
            var interpolation = (int)FSCRT_INTERPOLATION.DOWNSAMPLE;
            // The whole source is drawn into the full target area, and the caller owns the
            // returned bitmap and must dispose it.
            var ret = FSCRT_Bitmap_StretchTo(Handle, newBitmap.Handle, 0, 0, width, height, dstClipRect, interpolation);
            FoxItSdkException.Assert(ret);
            return newBitmap;
        }

        #endregion public_methods_object

        #region internal_methods_object

        /// <summary>
        /// Returns the raw native result code instead of asserting it, so the caller decides how to
        /// treat a failure.
        /// </summary>
        internal int FillBitmapRect(Color color, Rectangle rect)
        {
            uint ecolor = EncodeARGB(color);
            // Copies the Rectangle edges unchanged, so the rectangle is in top-down GDI+
            // coordinates.
            FscrtRect r = new FscrtRect
            {
                Left = rect.Left,
                Top = rect.Top,
                Right = rect.Right,
                Bottom = rect.Bottom
            };

            return FSCRT_Bitmap_FillRect(Handle, ecolor, r);
        }

        private uint EncodeARGB(Color color)
        {
            // Packs the colour as 0xAARRGGBB; for example A=255, R=0x10, G=0x20, B=0x30 gives
            // 0xFF102030.
            return (uint)(color.B | color.G << 8 | color.R << 16 | color.A << 24);
        }

        #endregion internal_methods_object

        #region internal_properties

        /// <summary>Returns bitmap as a BMP file buffer.</summary>
        internal byte[] Buffer
        {
            get
            {
                byte[] result = null;
                if (Handle != IntPtr.Zero)
                {
                    // ImageSize is 54 plus the native image size, which covers the 14-byte file
                    // header, the 40-byte info header and the pixel rows.
                    int bufferSize = BitmapInfo.ImageSize;
                    result = new byte[bufferSize];
                    int startPos = 0;
                    result[startPos++] = Convert.ToByte('B');
                    result[startPos++] = Convert.ToByte('M');
                    
                    // The total file size goes into bytes 2 to 5, in BitConverter's machine byte
                    // order.
                    foreach (byte b in BitConverter.GetBytes(BitmapInfo.ImageSize))
                        result[startPos++] = b;
                    
                    // Bytes 6 to 9 stay zero because a new byte array is zero-filled.
                    startPos += 4; // Next 4 bytes are reserved and can be zero

                    // C# has no octal literals, so 040 + 14 is decimal 54, the pixel data offset.
                    // Only its low byte is written, at offset 10, and startPos then becomes 14.
                    result[startPos] = 040 + 14; startPos += 4;
                    int headerPos = 0;

                    // Start of FSCRT_BITMAPINFOHEADER
                    result[startPos + headerPos] = 40; headerPos += 4; // This structure size
                    // Width goes into bytes 18 to 21, height into 22 to 25, planes (1) into 26,
                    // and the low byte of the bit count into 28. Compression and the remaining
                    // header fields stay zero.
                    foreach (byte b in BitConverter.GetBytes(BitmapInfo.Width)) result[startPos + headerPos++] = b;
                    foreach (byte b in BitConverter.GetBytes(BitmapInfo.Height)) result[startPos + headerPos++] = b;
                    result[startPos + headerPos] = 1; headerPos += 2;
                    result[startPos + headerPos] = BitConverter.GetBytes(BitmapInfo.BitCount)[0];
                    // startPos is now 54, where the pixel rows begin.
                    startPos += 40;

                    // Copy bits from the original bitmap
                    int stride;
                    FSCRT_Bitmap_GetLineStride(Handle, out stride);
                    // Rows are copied only when the reported height is negative, and then -Height
                    // rows are copied from row 0 downward; with a positive height the pixel area
                    // stays zero.
                    for (int la = 0; la < -BitmapInfo.Height; la++)
                    {
                        IntPtr buffer = IntPtr.Zero;
                        FSCRT_Bitmap_GetLineBuffer(Handle, la, ref buffer);
                        // Copies exactly one native line stride per row, so the rows are packed
                        // back to back at the native stride.
                        Marshal.Copy(buffer, result, startPos, stride);
                        startPos += stride;
                    }
                }
                return result;
            }
        }

        private PdfBitmapInfo BitmapInfo
        {
            get
            {
                // The first access queries the native bitmap through PdfBitmapInfo, and later
                // reads reuse that snapshot.
                if (_bitmapInfo == null)
                    _bitmapInfo = new PdfBitmapInfo(this);
                return _bitmapInfo;
            }
        }

        #endregion internal_properties

        #region static_implicit_operators

        public static implicit operator IntPtr(PdfBitmap value)
        {
            // Throws ObjectDisposedException through Handle when the bitmap has been disposed.
            return value.Handle;
        }

        #endregion static_implicit_operators

        private FSCRT_BITMAPFORMAT GetBitmapFormat(PixelFormat format)
        {
            // GDI+ stores 24- and 32-bit pixels in memory as blue, green, red (and alpha), so
            // these formats map to the native BGR-ordered codes.
            var formatt = format;
            switch (formatt)
            {
                case PixelFormat.Format24bppRgb:
                    return FSCRT_BITMAPFORMAT.BGR_24BPP;
                case PixelFormat.Format32bppRgb:
                    return FSCRT_BITMAPFORMAT.BGRx_32BPP;
                case PixelFormat.Format32bppArgb:
                    return FSCRT_BITMAPFORMAT.BGRA_32BPP;
                case PixelFormat.Format16bppRgb565:
                    return FSCRT_BITMAPFORMAT.RGB565_16BPP;
                default:
                    throw new InvalidEnumArgumentException("PixelFormat", (int)format, typeof(PixelFormat));
            }
        }
    }

    /// <summary>Class for BitmapInfo which is used bitmap</summary>
    public class PdfBitmapInfo : IDisposable
    {
        /// <summary>
        /// Replaced in the constructor by the record that is read back from native memory.
        /// </summary>
        private FSCRT_BITMAPINFO _fbitmapInfo = new FSCRT_BITMAPINFO();

        private struct FSCRT_RGBQUAD
        {
            public Byte rgbBlue;
            public Byte rgbGreen;
            public Byte rgbRed;
            public Byte rgbReserved;
        }

        private struct FSCRT_BITMAPINFOHEADER
        {
            public uint size;
            public int width;
            public int height;
            public ushort planes;
            public ushort bitCount;
            public uint compression;
            public uint sizeImage;
            public int xPelsPerMeter;
            public int yPelsPerMeter;
            public uint clrUsed;
            public uint clrImportant;
        }

        private struct FSCRT_BITMAPINFO
        {
            public FSCRT_BITMAPINFOHEADER bmiHeader;
            /// <summary>
            /// The one-element inline array gives the marshalled layout a header followed by a
            /// single colour entry.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public FSCRT_RGBQUAD[] bmiColors;
        }

        public PdfBitmapInfo(PdfBitmap bitmap)
        {
            _fbitmapInfo = new FSCRT_BITMAPINFO();
            _fbitmapInfo.bmiColors = new FSCRT_RGBQUAD[1];
            // The unmanaged block is sized from the managed layout, and the managed record,
            // including its one colour entry, is copied into it before the native call writes over
            // it.
            IntPtr pFSCRT_BITMAPINFO = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FSCRT_BITMAPINFO)));
            Marshal.StructureToPtr(_fbitmapInfo, pFSCRT_BITMAPINFO, false);
            uint size;
            // The first call passes a zero pointer and receives only a size, which is not used;
            // the second call fills the block.
            int ret = FSCRT_Bitmap_GetBitmapInfo(bitmap.Handle, IntPtr.Zero, out size);
            FoxItSdkException.Assert(ret);
            ret = FSCRT_Bitmap_GetBitmapInfo(bitmap.Handle, pFSCRT_BITMAPINFO, out size);
            FoxItSdkException.Assert(ret);
            // The header is read back into managed memory and the unmanaged block is freed, so an
            // instance holds no native memory after construction.
            _fbitmapInfo = (FSCRT_BITMAPINFO)Marshal.PtrToStructure(pFSCRT_BITMAPINFO, typeof(FSCRT_BITMAPINFO));
            Marshal.FreeHGlobal(pFSCRT_BITMAPINFO);
        }

        [DllImport("fsdk_win32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_Bitmap_GetBitmapInfo(IntPtr bitmap, IntPtr bitmapInfo, out uint size);

        /// <summary>
        /// Returns the count of bits per pixel.
        /// </summary>
        internal ushort BitCount
        {
            get { return _fbitmapInfo.bmiHeader.bitCount; }
        }

        /// <summary>
        /// Returns the height.
        /// </summary>
        internal int Height
        {
            get { return _fbitmapInfo.bmiHeader.height; }
        }

        /// <summary>
        /// Returns the size of Image.
        /// </summary>
        internal int ImageSize
        {
            // For example, a sizeImage of 30000 gives 30054.
            get { return 54 + (int)_fbitmapInfo.bmiHeader.sizeImage; }
        }

        /// <summary>
        /// Returns the width of bitmap.
        /// </summary>
        internal int Width
        {
            get { return _fbitmapInfo.bmiHeader.width; }
        }

        /// <summary>
        /// Does nothing, because the constructor has already freed its unmanaged block.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>Wrapper struct  FSCRT_BSTR for string data exchange</summary>
    [DebuggerDisplay("BSTR = \"{Text}\"")]
    internal class FBString : IDisposable
    {
        /// <summary>
        /// Pins the string record for the object's lifetime, and Dispose releases both the pin and
        /// the native UTF-8 buffer the record points to.
        /// </summary>
        private GCHandle _hmem;

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        private struct FSCRT_BSTR
        {
            private IntPtr Value;
            private int Length;

            public bool IsAllocated
            {
                // Counts as allocated only when both the pointer and the length are nonzero, and
                // Dispose skips the native clear otherwise.
                get { return Value != IntPtr.Zero && Length != 0; }
            }

            public string GetText()
            {
                // Length is a UTF-8 byte count, because the bytes are decoded as UTF-8; a zero
                // pointer or zero length gives an empty string.
                if (Value == IntPtr.Zero || Length == 0)
                    return String.Empty;
                byte[] buffer = new byte[Length];
                Marshal.Copy(Value, buffer, 0, Length);
                return System.Text.Encoding.UTF8.GetString(buffer);
            }
        }

        #region import

        [DllImport("fsdk_win32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_BStr_Init(ref FSCRT_BSTR bstr);

        [DllImport("fsdk_win32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_BStr_Clear(ref FSCRT_BSTR bstr);

        [DllImport("fsdk_win32.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_UTF8_FromUTF16LE(ref FSCRT_BSTR utf8Str, string buffer, int lenght);

        #endregion import

        #region public_methods

        /// <summary>Initializes a new instance of the <see cref="FBString"/> class.</summary>
        public FBString(string value = null)
        {
            FSCRT_BSTR bstr = new FSCRT_BSTR();
            // The record is initialized before any conversion, and a null or empty value leaves it
            // initialized but empty.
            FSCRT_BStr_Init(ref bstr);
            if (!string.IsNullOrEmpty(value))
            {
                // Passes the UTF-16 character count, and the native side fills the local record
                // with UTF-8 data.
                int ret = FSCRT_UTF8_FromUTF16LE(ref bstr, value, value.Length);
                FoxItSdkException.Assert(ret);
            }
            // The converted record is boxed and pinned only after the conversion, so Value points
            // at this pinned copy.
            _hmem = GCHandle.Alloc(bstr, GCHandleType.Pinned);
        }

        #endregion public_methods

        ~FBString()
        {
            try
            {
                // Exceptions are swallowed because one thrown on the finalizer thread would end
                // the process.
                Dispose(false);
            }
            catch
            {//ignore dispose exception
            }
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        private void Dispose(bool dispose)
        {
            if (_hmem.IsAllocated)
            {
                // A copy is taken before Free, because Target can no longer be read afterwards,
                // and the native buffer is then cleared through that copy.
                var bstr = (FSCRT_BSTR)_hmem.Target;
                _hmem.Free();

                if (bstr.IsAllocated)
                {
                    int ret = FSCRT_BStr_Clear(ref bstr);
                    FoxItSdkException.Assert(ret);
                }
            }
        }

        #region public_methods_object

        /// <summary>Gets the memory block handle.</summary>
        internal IntPtr Value
        {
            get
            {
                if (!_hmem.IsAllocated)
                    throw new ObjectDisposedException(GetType().Name);
                return _hmem.AddrOfPinnedObject();
            }
        }

        /// <summary>Gets the string representation of object.</summary>
        public string Text
        {
            get { return ((FSCRT_BSTR)_hmem.Target).GetText(); }
        }

        #endregion public_methods_object

        #region static_implicit_operators

        public static implicit operator IntPtr(FBString value)
        {
            return value.Value;
        }

        #endregion static_implicit_operators
    }

    /// <summary>
    /// Wrapper for FSCRT_ARGB
    /// </summary>
    internal struct FSColor
    {
        /// <summary>
        /// Holds the colour as one int, with alpha in the highest byte, then red, green and blue.
        /// </summary>
        private int Value;

        /// <summary>Gets/Sets alpha channel.</summary>
        public int Alpha
        {
            get { return (0xFF & (Value >> 24)); }
            // Each setter keeps the other channels and masks its input to 8 bits; for example,
            // setting Alpha to 0x80 on 0x00112233 gives 0x80112233, and setting Red to 0x1FF
            // stores 0xFF.
            set { Value = ((Value & 0xFFFFFF) | ((0xFF & value) << 24)); }
        }

        /// <summary>Gets/Sets red channel.</summary>
        public int Red
        {
            get { return (0xFF & (Value >> 16)); }
            set { Value = ((Value & ~0xFF0000) | ((0xFF & value) << 16)); }
        }

        /// <summary>Gets/Sets green channel.</summary>
        public int Green
        {
            get { return (0xFF & (Value >> 8)); }
            set { Value = ((Value & ~0xFF00) | ((0xFF & value) << 8)); }
        }

        /// <summary>Gets/Sets blue channel.</summary>
        public int Blue
        {
            get { return (0xFF & Value); }
            set { Value = ((Value & ~0xFF) | (0xFF & value)); }
        }

        public Color ToColor()
        {
            return Color.FromArgb(Alpha, Red, Green, Blue);
        }

        public FSColor(Color c)
        {
            // Value must be assigned before the property setters can run inside the struct
            // constructor.
            Value = 0;
            Alpha = c.A;
            Red = c.R;
            Green = c.G;
            Blue = c.B;
        }
    }

    /// <summary>Wrapper for FSCRT_DATETIME_ZONE.</summary>
    internal struct FscrtDateTimeZone
    {
        private ushort year;
        private ushort month;
        private ushort day;
        private ushort dayOfWeek;
        private ushort hour;
        private ushort minute;
        private ushort second;
        private ushort milliseconds;
        private short tzHour;
        private ushort tzMinute;

        public FscrtDateTimeZone(DateTimeOffset dt)
        {
            year = (ushort)dt.Year;
            month = (ushort)dt.Month;
            day = (ushort)dt.Day;
            // Stores the DayOfWeek enum number, where Sunday is 0.
            dayOfWeek = (ushort)dt.DayOfWeek;
            hour = (ushort)dt.Hour;
            minute = (ushort)dt.Minute;
            second = (ushort)dt.Second;
            milliseconds = (ushort)dt.Millisecond;
            // TotalHours is truncated toward zero; for example, an offset of -5:30 stores tzHour
            // -5 and tzMinute 30.
            tzHour = (short)dt.Offset.TotalHours;
            // Minutes are stored unsigned; the sign of the offset is carried by tzHour.
            tzMinute = (ushort)Math.Abs(dt.Offset.Minutes);
        }

        public DateTimeOffset ToDateTimeOffset()
        {
            // Gives the minutes the sign of tzHour, so -5 and 30 rebuild an offset of -5:30.
            return new DateTimeOffset(
                year, month, day, hour, minute, second, milliseconds,
                new TimeSpan(0, tzHour, tzHour < 0 ? -tzMinute : tzMinute, 0));
        }
    }

    /// <summary>
    /// Structure contains the information about the current state of the graphics
    /// </summary>
    public struct TextState : IDisposable
    {
        /// <summary>
        /// TextState is a struct, so every copy carries the same handle value. The Font getter
        /// hands the handle out and zeroes it, and Dispose releases it.
        /// </summary>
        public IntPtr FontHandle; //Only handle! Not for init...
        public float FontSize;
        public float CharSpace;
        public float WordSpace;
        public TextMode TextMode;
        public float X;
        public float Y;
        public float TextMatrix_a;
        public float TextMatrix_b;
        public float TextMatrix_c;
        public float TextMatrix_d;
        public float TextLeading;

        public void Dispose()
        {
            if (FontHandle != IntPtr.Zero)
            {
                // The handle goes to a PdfFont created with true, that wrapper is disposed, and
                // the field is zeroed inside the using block.
                using (new PdfFont(FontHandle, true))
                {
                    FontHandle = IntPtr.Zero;
                }
            }
        }

        public PdfFont Font
        {
            get
            {
                var temp = FontHandle;
                // Reading Font moves the handle into a PdfFont created with false and clears the
                // field, so a second read wraps a zero handle.
                FontHandle = IntPtr.Zero;
                return new PdfFont(temp, false);
            }
            set
            {
                // Any handle that is already held is released before the new font's handle is
                // stored.
                Dispose();
                FontHandle = value.Handle;
            }
        }
    }

    /// <summary>
    /// Quadrilateral with (x1, y1) being the lower-left, (x2, y2) being the lower-right, (x3, y3) being the upper-left and (x4, y4) being the upper-right.
    /// </summary>>
    public struct FscrtQuadPointsF //Same FOXIT SDK Type
    {
        public float x1;
        public float y1;
        public float x2;
        public float y2;
        public float x3;
        public float y3;
        public float x4;
        public float y4;

        /// <summary>
        /// Rotates the corners so that, after rotation, x1/y1 are again lower-left and x4/y4
        /// upper-right, swapping which original corner fills each slot. For Degree90 a point (x, y)
        /// maps to (page height − y, x); on a 600×800 page the lower-right (100, 50) becomes the
        /// new lower-left (750, 100).
        /// </summary>
        public FscrtQuadPointsF RotateCCW(SizeF pageSize, Rotation rotation)
        {
            float x1 = this.x1; float y1 = this.y1;
            float x2 = this.x2; float y2 = this.y2;
            float x3 = this.x3; float y3 = this.y3;
            float x4 = this.x4; float y4 = this.y4;
            switch (rotation)
            {
                case Rotation.Degree90:
                    x1 = pageSize.Height - this.y2;
                    y1 = this.x2;

                    x2 = pageSize.Height - this.y4;
                    y2 = this.x4;

                    x3 = pageSize.Height - this.y1;
                    y3 = this.x1;

                    x4 = pageSize.Height - this.y3;
                    y4 = this.x3;
                    break;
                case Rotation.Degree180:
                    // Each point maps to (width − x, height − y), so diagonally opposite corners
                    // trade slots.
                    x1 = pageSize.Width - this.x4;
                    y1 = pageSize.Height - this.y4;

                    x2 = pageSize.Width - this.x3;
                    y2 = pageSize.Height - this.y3;

                    x3 = pageSize.Width - this.x2;
                    y3 = pageSize.Height - this.y2;

                    x4 = pageSize.Width - this.x1;
                    y4 = pageSize.Height - this.y1;
                    break;
                case Rotation.Degree270:
                    // Each point maps to (y, page width − x).
                    x1 = this.y3;
                    y1 = pageSize.Width - this.x3;

                    x2 = this.y1;
                    y2 = pageSize.Width - this.x1;

                    x3 = this.y4;
                    y3 = pageSize.Width - this.x4;

                    x4 = this.y2;
                    y4 = pageSize.Width - this.x2;
                    break;
                case Rotation.None:
                    // None and any other value return an unchanged copy.
                    break;
                default:
                    break;
            }
            return new FscrtQuadPointsF()
            {
                x1 = x1,
                y1 = y1,
                x2 = x2,
                y2 = y2,
                x3 = x3, 
                y3 = y3,
                x4 = x4,
                y4 = y4 
            };
        }
    }

    public struct FscrtRectF //Same FOXIT SDK Type
    {
        //PDF Co-ordinate orientation
        public float Left;
        /// <summary>
        /// In PDF orientation Top is greater than Bottom, which is why Height() returns Top −
        /// Bottom.
        /// </summary>
        public float Top;
        public float Right;
        public float Bottom;
        public FscrtRectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
        public FscrtRectF(RectangleF rf)
        {
            // Copied without flipping, so Top holds the smaller RectangleF y value.
            Left = rf.Left;
            Top = rf.Top;
            Right = rf.Right;
            Bottom = rf.Bottom;
        }
        /// <summary>
        /// Flips the y values using the page height; on an 800-high page, Top 100 and Bottom 150
        /// become Top 700 and Bottom 650, a height of 50.
        /// </summary>
        public static FscrtRectF FromTopLeft(SizeF pageSize, RectangleF position)
        {
            return new FscrtRectF
            {
                Left = position.Left,
                Top = pageSize.Height - position.Top,
                Right = position.Right,
                Bottom = pageSize.Height - position.Bottom
            };
        }

        public float Width()
        {
            return Right - Left;
        }

        public float Height()
        {
            return Top - Bottom;
        }
    }

    public abstract class PdfLibraryComponent : IDisposable
    {
        protected PdfLibraryComponent()
        {
            // A failed library initialization check makes construction throw, with the reported
            // exception as the inner exception.
            if (!Lib.IsInitialized(out var e))
                throw new FoxItSdkException("Failed to initialize the library.", e);
        }

        ~PdfLibraryComponent()
        {
            try
            {
                // Exceptions are swallowed because one thrown on the finalizer thread would end
                // the process.
                Dispose(false);
            }
            catch
            {
                // Dispose on finalizer, ignore exceptions.
            }
        }

        public void Dispose()
        {
            // Finalization is suppressed before Dispose(true) runs, so the finalizer does not run
            // again even if that call throws.
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        protected abstract void Dispose(bool dispose);
    }
}
