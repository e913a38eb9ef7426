/*
 * Wraps a native text page object. The constructor creates it on a page, then TextState and Text
 * read and write its state and string through native calls that take both the page handle and the
 * object handle. Each result code is passed to FoxItSdkException.Assert.
 */
using System;
using System.Runtime.InteropServices;

namespace PelvaVio.Client.PdfLibrary
{
    public class PdfTextObject : PdfPageObject
    {
        #region DLLImports

        [DllImport( "fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl )]
        private static extern int FSPDF_TextObject_Create( IntPtr hpage, out IntPtr hobj );

        [DllImport( "fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl )]
        private static extern int FSPDF_TextObject_GetTextState( IntPtr page, IntPtr textObj, out TextState textState );

        [DllImport( "fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl )]
        private static extern int FSPDF_TextObject_SetTextState( IntPtr page, IntPtr textObj, [In] ref TextState textState, int italic, int weight );

        [DllImport( "fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl )]
        private static extern int FSPDF_TextObject_GetUnicodeString( IntPtr page, IntPtr textObj, IntPtr unicodeStr );

        [DllImport( "fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl )]
        private static extern int FSPDF_TextObject_SetUnicodeString( IntPtr page, IntPtr textObj, IntPtr unicodeStr );
        #endregion

        /// <summary>
        /// CreateText runs before the base constructor, so the native object exists before
        /// PdfPageObject receives its handle. It is static because no instance exists yet at that
        /// point.
        /// </summary>
        public PdfTextObject( PdfPage page ) : base( page, CreateText( page ) )
        {
        }

        private static IntPtr CreateText( PdfPage page )
        {
            IntPtr textObject = IntPtr.Zero;
            var resultCode = FSPDF_TextObject_Create( page.Handle, out textObject );
            FoxItSdkException.Assert( resultCode );
            return textObject;
        }

        public TextState TextState
        {
            get
            {
                TextState textState;
                var resultCode = FSPDF_TextObject_GetTextState( _page.Handle, this.Handle, out textState );
                FoxItSdkException.Assert( resultCode );
                return textState;
            }
            set
            {
                // The two trailing arguments, italic and weight, are always sent as 0; only the
                // TextState value comes from the caller.
                var resultCode = FSPDF_TextObject_SetTextState( _page.Handle, this.Handle, ref value, 0, 0 );
                FoxItSdkException.Assert( resultCode );
            }
        }

        public string Text
        {
            get
            {
                // The FBString is created without text and passed to the native call, and its Text
                // is read inside the using block, before it is disposed.
                using ( FBString text = new FBString( null ) )
                {
                    var resultCode = FSPDF_TextObject_GetUnicodeString( _page.Handle, this.Handle, text.Value );
                    FoxItSdkException.Assert( resultCode );
                    return text.Text;
                }
            }
            set
            {
                // A null value is replaced by an empty string, so setting Text to null stores ""
                // rather than passing null to FBString.
                using ( FBString text = new FBString( value ?? "" ) )
                {
                    var resultCode = FSPDF_TextObject_SetUnicodeString( _page.Handle, this.Handle, (IntPtr)text );
                    FoxItSdkException.Assert( resultCode );
                }
            }
        }
    }
}
