/*
 * Wraps native objects that live on a PDF page. PdfPageObject holds the owning page and the object
 * handle, and PdfImageObject creates an image object on a page and attaches a PdfImage to it. Each
 * native call takes the page handle together with the object handle, so the page must still be
 * open whenever an object is used or disposed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace PelvaVio.Client.PdfLibrary
{
    public class PdfPageObject : PdfLibraryComponent
    {
        protected readonly PdfPage _page;
        private IntPtr _handle;

        protected PdfPageObject(PdfPage page, IntPtr handle)
        {
            _page = page;
            _handle = handle;
        }

        /// <summary>
        /// Releases through the owning page's handle; AddToDocument disposes its image object
        /// inside the page's using block, before the page.
        /// </summary>
        protected override void Dispose(bool dispose)
        {
            if (_handle != IntPtr.Zero)
            {
                IntPtr handle = _handle;
                _handle = IntPtr.Zero;
                int ret = FSPDF_PageObject_Release(_page.Handle, handle);
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// Forgets the handle without releasing it, so Dispose then does nothing and Handle throws
        /// ObjectDisposedException.
        /// </summary>
        public void Detatch()
        {
            _handle = IntPtr.Zero;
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

        #region DLLImport
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_PageObject_Release(IntPtr hpage, IntPtr hobj);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_PageObject_SetMatrix(IntPtr hpage, IntPtr hobj, [In]ref TransformMatrix matrix);
        #endregion

        /// <summary>
        /// The matrix is passed to the native call by reference, marked as input only.
        /// </summary>
        internal void SetMatrix(TransformMatrix matrix)
        {
            FSPDF_PageObject_SetMatrix(_page.Handle, Handle, ref matrix);
        }
    }

    public class PdfImageObject : PdfPageObject
    {
        /// <summary>
        /// The native object is created in a static helper because the base constructor needs the
        /// handle before this constructor's body runs.
        /// </summary>
        public PdfImageObject(PdfPage page)
            : base(page, CreateImage(page))
        {
            
        }

        private static IntPtr CreateImage(PdfPage page)
        {
            IntPtr ret;
                var hr = FSPDF_ImageObject_Create(page.Handle, out ret);
                FoxItSdkException.Assert(hr);
            return ret;
        }

        /// <summary>
        /// Binds the native image to this object; the PdfImage must not be disposed yet, since its
        /// Handle throws after disposal.
        /// </summary>
        public void SetImage(PdfImage image)
        {
            var ret = FSPDF_ImageObject_SetImage(_page.Handle, Handle, image.Handle); 
            FoxItSdkException.Assert(ret);
        }

        #region DLLImport
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_ImageObject_Create(IntPtr hpage, out IntPtr hobj);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_ImageObject_SetImage(IntPtr hpage, IntPtr hobj, IntPtr himage);
        #endregion
    }
}
