/*
 * Wraps a native render context handle. The constructor creates it, SetFlags and SetMatrix
 * configure it through the Handle property, and Dispose releases it once. Each native result code
 * is passed to FoxItSdkException.Assert.
 */
using System;
using System.Runtime.InteropServices;

namespace PelvaVio.Client.PdfLibrary
{
    internal class PdfRendererContext : PdfLibraryComponent
    {
        #region DLLImports

        [DllImport( "fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl )]
        private static extern int FSPDF_RenderContext_Create( out IntPtr renderer );

        [DllImport( "fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl )]
        private static extern int FSPDF_RenderContext_Release( IntPtr renderer );

        [DllImport( "fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl )]
        private static extern int FSPDF_RenderContext_SetFlags( IntPtr renderer, ContextFlags flags );

        [DllImport( "fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl )]
        private static extern int FSPDF_RenderContext_SetMatrix( IntPtr renderer, ref TransformMatrix matrix );
        #endregion

        private IntPtr _handle;

        public PdfRendererContext()
        {
            FoxItSdkException.Assert( FSPDF_RenderContext_Create( out _handle ) );
        }

        /// <summary>
        /// The field is cleared before the release call, so a second Dispose finds IntPtr.Zero and
        /// skips the native call, and Handle throws afterwards even if Assert raises on the release
        /// code. The dispose argument is not consulted, so both paths release.
        /// </summary>
        protected override void Dispose( bool dispose )
        {
            if ( _handle != IntPtr.Zero )
            {
                IntPtr handle = _handle;
                _handle = IntPtr.Zero;
                var resultCode = FSPDF_RenderContext_Release( handle );
                FoxItSdkException.Assert( resultCode );
            }
        }

        /// <summary>
        /// Reading Handle after Dispose throws ObjectDisposedException, so SetFlags and SetMatrix
        /// fail the same way on a disposed context.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                if ( _handle == IntPtr.Zero )
                    throw new ObjectDisposedException( GetType().Name );
                return _handle;
            }
        }

        public void SetFlags( ContextFlags flags )
        {
            FoxItSdkException.Assert( FSPDF_RenderContext_SetFlags( Handle, flags ) );
        }

        public void SetMatrix( TransformMatrix matrix )
        {
            // matrix is a by-value copy, and ref passes the address of that copy, so the caller's
            // struct is not touched.
            FoxItSdkException.Assert( FSPDF_RenderContext_SetMatrix( Handle, ref matrix ) );
        }

        /// <summary>
        /// Bits combine; for example Annotations | NoWidget is 0x05.
        /// </summary>
        [FlagsAttribute]
        public enum ContextFlags
        {
            None = 0,
            Annotations = 0x01,
            DropObjects = 0x02,
            NoWidget = 0x04,
            NotTransformIcon = 0x08,
            LimitedImageCache = 0x10,
            NoSignature = 0x20,
            OcgPrint = 0x100,
            OcgDesign = 0x200,
            OcgExport = 0x400
        }
    }
}
