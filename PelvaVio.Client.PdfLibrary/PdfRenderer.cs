using System;
using System.Drawing;
using System.Runtime.InteropServices;
namespace PelvaVio.Client.PdfLibrary
{
	/// <summary>
	/// Class PdfRenderer.
	/// </summary>
	internal class PdfRenderer : PdfLibraryComponent
	{
		#region wrap P/INVOKE
        /// <summary>
        /// Renders PDF pages through the native engine onto a PdfBitmap; the native renderer is
        /// released on Dispose.
        /// </summary>
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSCRT_Renderer_CreateOnWindowsDC(IntPtr hDC, out IntPtr renderer);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSCRT_Renderer_CreateOnBitmap(IntPtr bitmap, out IntPtr renderer);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSCRT_Renderer_Release(IntPtr renderer);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSCRT_Renderer_SetFlags(IntPtr renderer, RendererFlags flags);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSCRT_Renderer_SetDitherBits(IntPtr renderer, int bits);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSCRT_Renderer_SetClipRect(IntPtr renderer, ref FscrtRect bounds);
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, PreserveSig = true)]
        private static extern int FSPDF_RenderContext_StartPage(IntPtr pdfRenderContext, IntPtr renderer, IntPtr page, FSPDF_PAGERENDERFLAG flag, out ProgressInfo progress);
		#endregion wrap P/INVOKE

		#region types
        /// <summary>
        /// Passed to FSPDF_RenderContext_StartPage to choose normal or quick rendering.
        /// </summary>
        private enum FSPDF_PAGERENDERFLAG
        {
            NORMAL = 0,
            QUICK = 1
        }

		/// <summary>
		/// Various render flags.
		/// </summary>
		[Flags]
		public enum RendererFlags
		{
			/// <summary>
			/// no flags
			/// </summary>
			None = 0,
			/// <summary>
			/// lcd text
			/// </summary>
			LcdText = 0x01,
			/// <summary>
			/// BGR stripe
			/// </summary>
			BgrStripe = 0x02,
			/// <summary>
			/// UseAntialias - forces anti-alias when rendering images
			/// </summary>
			UseAntialias = 0x04,
			/// <summary>
			/// Grayscale
			/// </summary>
			Grayscale = 0x08,
			/// <summary>
			/// do not use native device for rendering
			/// </summary>
			NoNativeText = 0x10,
			/// <summary>
			/// use gamma correcetion for rendering text with LCD.
			/// </summary>
			TextGamma = 0x20
		}
		#endregion types

		#region vars
		private IntPtr _handle = IntPtr.Zero;
        /// <summary>
        /// By default annotations are drawn and widgets are left out.
        /// </summary>
        private PdfRendererContext.ContextFlags _contextFlags = PdfRendererContext.ContextFlags.Annotations |
                                                                   PdfRendererContext.ContextFlags.NoWidget;
		#endregion vars

		#region ctors

        /// <summary>
		/// Initializes a new instance of the <see cref="PdfRenderer" /> class.
		/// </summary>
		/// <param name="fbitmap">The bitmap to receive image.</param>
		public PdfRenderer(PdfBitmap fbitmap)
		{
            int result;
			// The renderer draws into fbitmap's native handle, so the bitmap must outlive this
			// renderer.
			result = FSCRT_Renderer_CreateOnBitmap(fbitmap.Handle, out _handle);
			FoxItSdkException.Assert(result);
        }

		#endregion ctors

		#region dispose

		/// <summary>
		/// Release all resources used by this object.
		/// </summary>
        protected override void Dispose(bool dispose)
        {
            // The handle is zeroed before release, so repeated Dispose calls release the native
            // renderer only once.
            if (_handle != IntPtr.Zero)
            {
                IntPtr r = _handle;
                _handle = IntPtr.Zero;
                var result = FSCRT_Renderer_Release(r);
                FoxItSdkException.Assert(result);
            }
        }

		#endregion dispose

		#region properties

		/// <summary>
		/// Exposes internal handle (private use).
		/// </summary>
		public IntPtr Handle
		{
			get
			{
				if (_handle == IntPtr.Zero) throw new ObjectDisposedException(GetType().Name);
				return _handle;
			}
		}
        /// <summary>
        /// Gets or sets the PDF RENDER context.
        /// </summary>
        public PdfRendererContext.ContextFlags ContextFlags
        {
            get { return _contextFlags; }
            set { _contextFlags = value; }
        }

        #endregion properties

        #region api

        /// <summary>
        /// Sets the flags.
        /// </summary>
        /// <param name="flags">The renderer flags.</param>
		public void SetFlags(RendererFlags flags)
		{
			FoxItSdkException.Assert(FSCRT_Renderer_SetFlags(Handle, flags));
		}
        
		/// <summary>
		/// Sets the dither bits.  Dither bits are from 1 to 8.  Only meaningful when the system
		/// supports more than 8-bit depth.
		/// </summary>
        /// <param name="bits">The dither bits.</param>
		public void SetDitherBits(int bits)
		{
			FoxItSdkException.Assert(FSCRT_Renderer_SetDitherBits(Handle, bits));
		}

		/// <summary>
		/// Set the clipping rectangle for rendering.
		/// </summary>
		/// <param name="rcArea">Rectangle to clip for render.</param>
		public void SetClipRect(Rectangle rcArea)
		{
            // Only the edges are copied; the engine takes right and bottom as edges, not as a
            // width and height.
            FscrtRect rectF = new FscrtRect() 
            {
                Top = rcArea.Top,
                Left = rcArea.Left,
                Bottom = rcArea.Bottom,
                Right = rcArea.Right,
            };
            FoxItSdkException.Assert(FSCRT_Renderer_SetClipRect(Handle, ref rectF));
		}

		/// <summary>
		/// Renders the specified page.
		/// </summary>
		/// <param name="pdfPage">The page to render.</param>
		public void RenderPage(PdfPage pdfPage, int cx, int cy, int width, int height, bool quick)
		{
            // A fresh render context is made for each call and released after it, so no matrix or
            // flags carry over to the next page.
            using (var ctx = new PdfRendererContext())
			{
				// set flags to default world matrix
				ctx.SetMatrix(pdfPage.GetTransform(cx, cy, width, height));
				// These flags are read when the render starts, so ToggleAnnotations must be called
				// before RenderPage.
				ctx.SetFlags(this.ContextFlags);
                ProgressInfo progress;
                FoxItSdkException.Assert(FSPDF_RenderContext_StartPage(ctx.Handle, Handle, pdfPage.Handle, quick ? FSPDF_PAGERENDERFLAG.QUICK : FSPDF_PAGERENDERFLAG.NORMAL, 
                    out progress));
                // The render runs to the end before the context is disposed.
                progress.Complete();
			}
		}

		/// <summary>
		/// Toggles the annotations.
		/// </summary>
		/// <param name="showAnnot"></param>
        public void ToggleAnnotations(bool showAnnot)
        {
            // Only the Annotations bit changes; any other flag, such as NoWidget, stays as it is.
            if (showAnnot)
            {
                this.ContextFlags |= PdfRendererContext.ContextFlags.Annotations;
            }
            else
            {
                this.ContextFlags &= ~PdfRendererContext.ContextFlags.Annotations;
            }
        }
        #endregion api
    }
}
