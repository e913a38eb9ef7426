/*
 * Starts a native PDF library once per process and converts screen measurements into PDF file
 * units. The static constructor builds a PdfLibrary and keeps either it or the exception that
 * stopped it, so callers ask IsInitialized before using native features. PdfLibrary runs startup
 * in a fixed order: create the manager, initialize the PDF module, then unlock. If a step fails,
 * it undoes the steps already done in reverse order.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace PelvaVio.Client.PdfLibrary
{
    static class Lib
    {
        public const string Name = "fsdk_win32.dll";
        public const CallingConvention Convention = CallingConvention.Cdecl;
        /// <summary>
        /// Default screen resolution in pixels per inch, for callers that pass it as screenDpi.
        /// </summary>
        public const float ScreenDpi = 96f;
        /// <summary>
        /// PDF user-space units per inch, so one unit is one point.
        /// </summary>
        public const float PdfFileDpi = 72f;

        static readonly IDisposable _libraryRef;
        static readonly Exception _exception;

        /// <summary>
        /// Runs once, before Lib is first used. Catching here keeps the type initializer from
        /// failing, which would make every later access to Lib throw.
        /// </summary>
        static Lib()
        {
            try
            {
                _libraryRef = new PdfLibrary();
                _exception = null;
            }
            catch (Exception ex)
            {
                Trace.Write(ex);

                _exception = ex;
                _libraryRef = null;
            }
        }

        /// <summary>
        /// Returns true with ex null after a successful startup; otherwise returns false and ex
        /// holds the startup exception.
        /// </summary>
        public static bool IsInitialized(out Exception ex)
        {
            ex = _exception;
            return _libraryRef != null;
        }

        /// <summary>
        /// Example: 96 pixels at screenDpi 96 gives 96 * 72 / 96 = 72 points. A screenDpi of zero
        /// yields infinity or NaN, not an exception.
        /// </summary>
        public static float ToPdfFileDpi(float f, float screenDpi) { return f * PdfFileDpi / screenDpi; }

        public static PointF ToPdfFileDpi(PointF pt, float screenDpi) { return new PointF(ToPdfFileDpi(pt.X, screenDpi), ToPdfFileDpi(pt.Y, screenDpi)); }

        public static SizeF ToPdfFileDpi(SizeF pt, float screenDpi) { return new SizeF(ToPdfFileDpi(pt.Width, screenDpi), ToPdfFileDpi(pt.Height, screenDpi)); }

        /// <summary>
        /// Position and size are scaled by the same factor, so a rectangle keeps its proportions.
        /// </summary>
        public static RectangleF ToPdfFileDpi(RectangleF pt, float screenDpi) { return new RectangleF(ToPdfFileDpi(pt.X, screenDpi), ToPdfFileDpi(pt.Y, screenDpi), ToPdfFileDpi(pt.Width, screenDpi), ToPdfFileDpi(pt.Height, screenDpi)); }

        class PdfLibrary : IDisposable
        {
            [DllImport(Name, ExactSpelling = true, CallingConvention = Convention)]
            static extern int FSCRT_Library_CreateDefaultMgr();

            [DllImport(Name, ExactSpelling = true, CallingConvention = Convention)]
            static extern int FSCRT_Library_DestroyMgr();

            [DllImport(Name, ExactSpelling = true, CallingConvention = Convention)]
            static extern int FSCRT_PDFModule_Initialize();

            [DllImport(Name, ExactSpelling = true, CallingConvention = Convention)]
            static extern int FSCRT_PDFModule_Finalize();

            [DllImport(Name, ExactSpelling = true, CallingConvention = Convention)]
            static extern int FSCRT_License_UnlockLibrary(IntPtr licenseKey, IntPtr unlockCode);

            public PdfLibrary()
            {
                var result = FSCRT_Library_CreateDefaultMgr();
                FoxItSdkException.Assert(result);
                try
                {
                    result = FSCRT_PDFModule_Initialize();
                    FoxItSdkException.Assert(result);
                    try
                    {
                        using (var licenseKey = new FBString("YOUR_LICENSE_KEY"))
                            using (var unlockCode = new FBString("YOUR_UNLOCK_CODE"))
                        {
                            // Both strings are disposed before their status is checked, so their
                            // native memory is released even when unlocking fails.
                            result = FSCRT_License_UnlockLibrary((IntPtr)licenseKey, (IntPtr)unlockCode);
                        }
                        FoxItSdkException.Assert(result);
                    }
                    catch
                    {
                        // Undoes module initialization before rethrowing; the outer catch then
                        // destroys the manager.
                        FSCRT_PDFModule_Finalize();
                        throw;
                    }
                }
                catch
                {
                    FSCRT_Library_DestroyMgr();
                    throw;
                }
            }

            /// <summary>
            /// Tears down in reverse of startup order, module before manager, and Assert checks
            /// each step's status.
            /// </summary>
            public void Dispose()
            {
                var result = FSCRT_PDFModule_Finalize();
                FoxItSdkException.Assert(result);
                result = FSCRT_Library_DestroyMgr();
                FoxItSdkException.Assert(result);
            }
        }
    }
}
