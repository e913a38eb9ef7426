/*
 * Owns a native file handle opened from a file name in a given mode; PdfDocument and PdfImage use
 * it to load and save. The name is converted through FBString only for the duration of the create
 * call. Dispose releases the handle once, and Handle throws ObjectDisposedException after that.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

namespace PelvaVio.Client.PdfLibrary
{
    internal class PdfFileHandle : PdfLibraryComponent
    {
        private IntPtr _handle;
        /// <summary>
        /// Readonly is the default mode; the FBString is disposed as soon as the native call
        /// returns.
        /// </summary>
        public PdfFileHandle(string filename, FileMode mode = FileMode.Readonly)
        {
            using (var fbFilename = new FBString(filename))
            {
                int ret = FSCRT_File_CreateFromFileName((IntPtr)fbFilename, mode, out _handle);
                FoxItSdkException.Assert(ret);
            }
        }

        /// <summary>
        /// The field is set to zero before the release call, so a repeated Dispose is a no-op.
        /// </summary>
        protected override void Dispose(bool dispose)
        {
            if (_handle != IntPtr.Zero)
            {
                IntPtr handle = _handle;
                _handle = IntPtr.Zero;
                int ret = FSCRT_File_Release(handle);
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
        /// Passed to the native create call as its integer value (Write 0, Readonly 1, Truncate 2),
        /// so the order of members matters.
        /// </summary>
        public enum FileMode
        {
            Write,
            Readonly,
            Truncate
        }
        #region DllImport
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_File_CreateFromFileName(IntPtr fileName, FileMode mode, out IntPtr hfile);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSCRT_File_Release(IntPtr hfile);

        #endregion
    }
}
