/*
 * Loads an image file through the native library and turns its frames into PDF pages, one page per
 * frame, sized and rotated to fit a page of PdfPage.PageSize8X11. The image owns the PdfFileHandle
 * it was loaded from and releases it after the native image in Dispose. AddToDocument selects each
 * frame with LoadFrame and reads FrameSize for it. It then picks scale, page size and rotation,
 * and places a PdfImageObject on the page with a matrix that centers it. ToPdfDocument does the
 * same into a new empty document that the caller then owns.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;

namespace PelvaVio.Client.PdfLibrary
{
    public class PdfImage : PdfLibraryComponent
    {
        private readonly PdfFileHandle _fileHandle;

        private IntPtr _handle;

        /// <summary>
        /// Opens the file read-only. If the native load fails, the file handle is released before
        /// the exception continues, because Dispose never runs on an object whose constructor
        /// threw.
        /// </summary>
        public PdfImage(string filename)
        {
            _fileHandle = new PdfFileHandle(filename);
            try
            {
                int ret = FSCRT_Image_LoadFromFile(_fileHandle.Handle, out _handle);
                FoxItSdkException.Assert(ret);
            }
            catch
            {
                _fileHandle.Dispose();
                throw;
            }
        }


        /// <summary>
        /// Releases the native image first and the file handle in the finally block, so the file is
        /// let go even when releasing the image fails.
        /// </summary>
        protected override void Dispose(bool dispose)
        {
            PdfFileHandle fileHandle = _fileHandle;
            try
            {
                if (_handle != IntPtr.Zero)
                {
                    IntPtr handle = _handle;
                    _handle = IntPtr.Zero;
                    int ret = FSCRT_Image_Release(handle);
                    FoxItSdkException.Assert(ret);
                }
            }
            finally
            {
                if (fileHandle != null)
                    fileHandle.Dispose();
            }
        }

        #region Internal API
        public IntPtr Handle
        {
            get
            {
                if (_handle == IntPtr.Zero)
                    throw new ObjectDisposedException(GetType().Name);
                return _handle;
            }
        }
        #endregion

        public int FrameCount
        {
            get
            {
                int count;
                int ret = FSCRT_Image_CountFrames(Handle, out count);
                FoxItSdkException.Assert(ret);
                return count;
            }
        }

        /// <summary>
        /// Selects the current frame; FrameSize reports whichever frame was loaded last.
        /// </summary>
        public void LoadFrame(int frame)
        {
            int ret = FSCRT_Image_LoadFrame(Handle, frame);
            FoxItSdkException.Assert(ret);
        }

        public Size FrameSize
        {
            get
            {
                int width, height;
                int ret = FSCRT_Image_GetCurrentFrameSize(Handle, out width, out height);
                FoxItSdkException.Assert(ret);
                return new Size(width, height);
            }
        }

        /// <summary>
        /// Size of the image as a whole, as opposed to FrameSize for the current frame.
        /// </summary>
        public Size Size
        {
            get
            {
                int width, height;
                int ret = FSCRT_Image_GetSize(Handle, out width, out height);
                FoxItSdkException.Assert(ret);
                return new Size(width, height);
            }
        }

        public ImageType ImageForamt
        {
            get
            {
                ImageType type;
                int ret = FSCRT_Image_GetType(Handle, out type);
                FoxItSdkException.Assert(ret);
                return type;
            }
        }

        /// <summary>
        /// Built from the enum names, so aliases such as JPEG and TIFF get their own entries: eight
        /// extensions, each lowercased with a leading dot, for example ".tiff". A new array is
        /// built on every read.
        /// </summary>
        public static string[] ImageExtensions
        {
            get
            {
                string[] extensions = Enum.GetNames(typeof(ImageType));
                for (int i = 0; i < extensions.Length; i++)
                    extensions[i] = '.' + extensions[i].ToLowerInvariant();
                return extensions;
            }
        }

        /// <summary>
        /// If adding the frames fails, the new document is disposed before rethrowing; on success
        /// the caller must dispose it.
        /// </summary>
        public PdfDocument ToPdfDocument()
        {
            var doc = new PdfDocument();
            try
            {
                AddToDocument(doc);
                return doc;
            }
            catch
            {
                doc.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Adds one page per frame. FrameCount is asked of the native image on every loop pass, and
        /// each frame is measured at 96 dpi.
        /// </summary>
        public void AddToDocument(PdfDocument doc)
        {
            PdfImage img = this;
            const float dpi = 96;

            for (int i = 0; i < img.FrameCount; i++)
            {
                using (PdfPage page = doc.AddPage(Int32.MaxValue))
                {
                    img.LoadFrame(i);

                    // Transform the size into PDF file coords.
                    SizeF imgSizeInPdfCoords = Lib.ToPdfFileDpi(img.FrameSize, dpi);

                    float scale;
                    bool rotated;
                    SizeF pageSize;

                    // First check is trying to fit entirely on an 8X11 page without rotating.
                    if (imgSizeInPdfCoords.Width <= PdfPage.PageSize8X11.Width &&
                        imgSizeInPdfCoords.Height <= PdfPage.PageSize8X11.Height)
                    {
                        // The page is shrunk to the image size, so there is no padding around it.
                        scale = 1;
                        rotated = false;
                        pageSize = imgSizeInPdfCoords;
                    }
                    // Second check is to see if the image, rotated 90 degrees can fit on an 8X11.
                    else if (imgSizeInPdfCoords.Width <= PdfPage.PageSize8X11.Height &&
                             imgSizeInPdfCoords.Height <= PdfPage.PageSize8X11.Width)
                    {
                        // The page takes the image size with its sides swapped, so the turned
                        // image fills it exactly.
                        scale = 1;
                        rotated = true;
                        pageSize = new SizeF(imgSizeInPdfCoords.Height, imgSizeInPdfCoords.Width);
                    }
                    else
                    {
                        // Determine scale that will make the image fit on 
                        if (imgSizeInPdfCoords.Width > imgSizeInPdfCoords.Height)
                        {
                            // A landscape image is turned so its width runs along the page height.
                            // For example, if PageSize8X11 were 600 by 800 and the image 1600 by
                            // 900, scale is min(800/1600, 600/900) = 0.5, which gives 800 by 450.
                            rotated = true;
                            pageSize = PdfPage.PageSize8X11;
                            scale = Math.Min(pageSize.Height / imgSizeInPdfCoords.Width, pageSize.Width / imgSizeInPdfCoords.Height);
                        }
                        else
                        {
                            // A portrait or square image stays upright and the smaller of the two
                            // ratios is used, so both sides fit. An image of 900 by 1600 on the
                            // same 600 by 800 page gets min(600/900, 800/1600) = 0.5.
                            rotated = false;
                            pageSize = PdfPage.PageSize8X11;
                            scale = Math.Min(pageSize.Width / imgSizeInPdfCoords.Width, pageSize.Height / imgSizeInPdfCoords.Height);
                        }
                    }
                    // Set before the image object is created so the matrix code below can read the
                    // final size back from page.PageSize.
                    page.PageSize = pageSize;

                    using (var image = page.CreateImage())
                    {
                        image.SetImage(img);
                        // Apply the scaling factors computed above.
                        imgSizeInPdfCoords = new SizeF(imgSizeInPdfCoords.Width * scale, imgSizeInPdfCoords.Height * scale).ToSize();

                        // Center the image on the page, doing inverse y on matrix transform.
                        var matrix = new TransformMatrix();
                        // The scaled size has been truncated to whole units by ToSize. When
                        // rotated, the page size is read back with width and height swapped, and
                        // the matrix maps the image so its width runs down the page: b is minus
                        // the image width, c is the image height, and e and f add the padding. For
                        // a 700 by 500 image on a 500 by 700 page, padding is 0, b = -700, c =
                        // 500, e = 0 and f = 700.
                        if (rotated)
                        {
                            var rotatedPageSize = page.PageSize.ToSize();
                            var rotatedPageSizeF = new SizeF(rotatedPageSize.Height, rotatedPageSize.Width);
                            SizeF _pdfPageSizeF = rotatedPageSizeF;
                            SizeF _ImgSizeF = imgSizeInPdfCoords;
                            float _ImgPadX = (_pdfPageSizeF.Width - _ImgSizeF.Width) / 2;
                            float _ImgPadY = (_pdfPageSizeF.Height - _ImgSizeF.Height) / 2;
                            matrix.a = 0;
                            matrix.b = -(_pdfPageSizeF.Width - _ImgPadX * 2);
                            matrix.c = _ImgSizeF.Height;
                            matrix.d = 0;
                            matrix.e = _ImgPadY;
                            matrix.f = _pdfPageSizeF.Width - _ImgPadX;
                        }
                        else
                        {
                            // Upright case: the image is scaled to its size and offset by half the
                            // spare space on each axis. On a 600 by 800 page with a 400 by 500
                            // image, e = 100 and f = 800 - (150 + 500) = 150.
                            matrix.a = imgSizeInPdfCoords.Width;
                            matrix.b = 0;
                            matrix.c = 0;
                            matrix.d = imgSizeInPdfCoords.Height;
                            matrix.e = (page.PageSize.Width - imgSizeInPdfCoords.Width) / 2;
                            matrix.f = page.PageSize.Height - ((page.PageSize.Height - imgSizeInPdfCoords.Height) / 2 + imgSizeInPdfCoords.Height);
                        }
                        image.SetMatrix(matrix);

                        // Inserted at index 0 of the page's objects.
                        page.InsertObjects(0, image);
                    }
                    // The page is marked with 270-degree rotation after its content is placed,
                    // matching the turned matrix above.
                    if (rotated)
                        page.PageRotation = Rotation.Degree270;
                }
            }
        }

        /// <summary>
        /// These are the numbers the native type query returns. JPG/JPEG and TIF/TIFF share a
        /// value, so a returned 2 or 5 prints as one of the alias names.
        /// </summary>
        public enum ImageType
        {
            BMP = 1,
            JPG = 2,
            JPEG = 2,
            PNG = 3,
            GIF = 4,
            TIF = 5,
            TIFF = 5,
            JPX = 6 // Jpeg 2000
        }
        #region DLLImport
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Image_CountFrames(IntPtr himage, out int count);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Image_LoadFrame(IntPtr himage, int index);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Image_GetCurrentFrameSize(IntPtr himage, out int width, out int height);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Image_GetProperty(IntPtr himage, IntPtr property, IntPtr values, out int count);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Image_GetSize(IntPtr himage, out int width, out int height);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Image_GetType(IntPtr himage, out ImageType type);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Image_Release(IntPtr himage);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_Image_LoadFromFile(IntPtr fileHandle, out IntPtr himage);
        #endregion
    }
}
