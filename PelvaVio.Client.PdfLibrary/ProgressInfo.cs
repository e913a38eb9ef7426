/*
 * Drives a native progress handle to completion. Complete calls continue repeatedly until the
 * engine reports it is finished, then releases the handle; Dispose on its own releases the handle
 * without finishing.
 */
using System;
using System.Runtime.InteropServices;

namespace PelvaVio.Client.PdfLibrary
{
    internal struct ProgressInfo : IDisposable
    {
        private const int FSCRT_ERRCODE_TOBECONTINUED = 1;
        private const int FSCRT_ERRCODE_FINISHED = 2;

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_Progress_Continue(IntPtr progress, IntPtr callback);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int FSCRT_Progress_Release(IntPtr progress);

        public IntPtr Handle;

        public ProgressInfo(IntPtr hProgress)
        {
            Handle = hProgress;
        }

        /// <summary>
        /// Handle is zeroed before release, so disposing the same instance again skips the native
        /// call. The release result code is not checked.
        /// </summary>
        public void Dispose()
        {
            IntPtr handle = Handle;
            Handle = IntPtr.Zero;

            if (handle != IntPtr.Zero)
            {
                FSCRT_Progress_Release(handle);
            }
        }

        /// <summary>
        /// A result code of 2 or 0 ends the loop, 1 repeats it, and any other value throws. The
        /// finally releases the handle whether the loop ends or throws.
        /// </summary>
        public void Complete()
        {
            try
            {
                while (true)
                {
                    var resultCode = FoxItSdkException.Assert(FSCRT_Progress_Continue(Handle, IntPtr.Zero));
                    if (FSCRT_ERRCODE_FINISHED == resultCode || 0 == resultCode)
                    {
                        break;
                    }
                    else if (FSCRT_ERRCODE_TOBECONTINUED != resultCode)
                    {
                        throw new FoxItSdkException("Unable to complete the operation.");
                    }
                }
            }
            finally
            {
                Dispose();
            }
        }
    }
}
