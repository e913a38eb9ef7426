/*
 * Wraps a native font handle, either taken from an existing IntPtr or created from a standard font
 * id or from a font name and style. Dispose releases the native font only when the handle is
 * nonzero and _dispose is true, and Handle throws ObjectDisposedException once the handle is zero.
 * FontName reads the name back through an FBString buffer, and the debugger display calls it.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using PelvaVio.Client.PdfLibrary;

namespace PelvaVio.Client.PdfLibrary
{
    [DebuggerDisplay("Font = {FontName}")]
    public class PdfFont : PdfLibraryComponent
    {
        private const int FSCRT_CHARSET_DEFAULT = 1;
        private IntPtr _handle;
        /// <summary>
        /// Decides whether Dispose releases the native font; when false, the handle is left to
        /// whoever supplied it.
        /// </summary>
        private bool _dispose;

        public PdfFont(IntPtr hfont, bool dispose = true)
        {
            _handle = hfont;
            _dispose = dispose;
        }
        public PdfFont(StandardFont fontId)
        {
            int ret = FSCRT_Font_CreateStandard(fontId, out _handle);
            FoxItSdkException.Assert(ret);
        }
        /// <summary>
        /// Passes weight 0 and the FSCRT_CHARSET_DEFAULT charset along with the name and style.
        /// </summary>
        public PdfFont(string fontName, FontStyle style = FontStyle.Normal)
        {
            using (var fbFontName = new FBString(fontName))
            {
                int ret = FSCRT_Font_Create((IntPtr)fbFontName, style, 0, FSCRT_CHARSET_DEFAULT, out _handle);
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// The handle is set to zero before release so a repeated Dispose does not release it
        /// twice.
        /// </summary>
        protected override void Dispose(bool dispose)
        {
            if (_handle != IntPtr.Zero && _dispose)
            {
                IntPtr handle = _handle;
                _handle = IntPtr.Zero;
                int ret = FSCRT_Font_Release(handle);
                FoxItSdkException.Assert(ret);
            }
        }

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
        /// An FBString made from null serves as an output buffer that the native call fills. Its
        /// Text is read before the buffer is disposed at the end of the using block.
        /// </summary>
        public string FontName
        {
            get
            {
                using (var fbFontName = new FBString(null))
                {
                    int ret = FSCRT_Font_GetName(Handle, fbFontName.Value);
                    FoxItSdkException.Assert(ret);

                    return fbFontName.Text;
                }
            }
        }

        #region DLLImport
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Font_CreateStandard(StandardFont fontID, out IntPtr hfont);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Font_Create(IntPtr fontName, FontStyle fontStyles, int weight, int charset, out IntPtr hfont);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Font_GetName(IntPtr hfont, IntPtr fontName);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Font_Release(IntPtr hfont);
        #endregion
    }
}
