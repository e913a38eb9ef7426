/*
 * Wraps a native PDF document handle from fsdk_win32.dll, either created empty or loaded from a
 * PdfFileHandle, and offers page access, page import, annotation stripping, saving and password
 * encryption. Every native call returns an int status that is checked by FoxItSdkException.Assert.
 * The long-running calls (save, import, encryption) hand back a ProgressInfo whose Complete is
 * called right after. When the document owns its file handle, Dispose closes the document first
 * and then releases the file, and Handle throws ObjectDisposedException from then on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace PelvaVio.Client.PdfLibrary
{
    public class PdfDocument : PdfLibraryComponent
    {
        private const uint FSPDF_PERMISSION_NONE = 4294963392u; //Prevent printing, editing?

        /// <summary>
        /// File the document was loaded from, or null for a document made with the parameterless
        /// constructor.
        /// </summary>
        private readonly PdfFileHandle _fileHandle;

        /// <summary>
        /// True when this object owns _fileHandle and must release it in Dispose or when loading
        /// fails.
        /// </summary>
        private readonly bool _disposeFile;

        /// <summary>
        /// Native document handle; Dispose sets it to zero before the close call so a second
        /// Dispose does nothing.
        /// </summary>
        private IntPtr _handle;

        /// <summary>
        /// GetPage copies this into each PdfPage, so changing it later does not affect pages
        /// already handed out.
        /// </summary>
        private bool _showAnnot = true;

        /// <summary>
        /// Creates an empty native document with no backing file, so SaveAs, not Save, is the way
        /// to write it out.
        /// </summary>
        public PdfDocument()
        {
            _fileHandle = null;
            _disposeFile = false;
            var ret = FSPDF_Doc_Create(out _handle);
            FoxItSdkException.Assert(ret);
        }

        /// <summary>
        /// Opens filename for writing when writable is true and read-only otherwise, then hands
        /// ownership of the new file handle to the document.
        /// </summary>
        public PdfDocument(string filename, bool writable = false)
            : this(new PdfFileHandle(filename, writable ? PdfFileHandle.FileMode.Write : PdfFileHandle.FileMode.Readonly), true)
        {
        }

        /// <summary>
        /// Starts loading with no password and no progress object. If loading fails and the file is
        /// owned, the file handle is released here, because an object whose constructor threw is
        /// never returned to anyone who could dispose it.
        /// </summary>
        internal PdfDocument(PdfFileHandle file, bool dispose = true)
        {
            _fileHandle = file;
            _disposeFile = dispose;

            try
            {
                int ret = FSPDF_Doc_StartLoad(file.Handle, IntPtr.Zero, out _handle, IntPtr.Zero);
                FoxItSdkException.Assert(ret);
            }
            catch
            {
                if (_disposeFile)
                    _fileHandle.Dispose();
                throw;
            }
        }

        /// <summary>
        /// The owned file handle is captured first so the finally block still releases it when
        /// closing the document fails; the document is closed before its file is released.
        /// </summary>
        protected override void Dispose(bool dispose)
        {
            var fileHandle = _disposeFile ? _fileHandle : null;

            try
            {
                if (_handle != IntPtr.Zero)
                {
                    IntPtr handle = _handle;
                    _handle = IntPtr.Zero;
                    int ret = FSPDF_Doc_Close(handle);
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

        /// <summary>
        /// Returns the file version number exactly as the native call reports it.
        /// </summary>
        public int Version
        {
            get
            {
                int version = 0;
                int ret = FSPDF_Doc_GetFileVersion(Handle, out version);
                FoxItSdkException.Assert(ret);
                return version;
            }
        }

        public bool ShowAnnot
        {
            get { return _showAnnot; }
            set { _showAnnot = value; }
        }

        /// <summary>
        /// Asks the native document on every read; nothing is cached.
        /// </summary>
        public int PageCount
        {
            get
            {
                int count;
                FoxItSdkException.Assert(FSPDF_Doc_CountPages(Handle, out count));
                return count;
            }
        }

        /// <summary>
        /// Builds a new PdfPage wrapper on every call, even for the same index; the index is not
        /// checked here.
        /// </summary>
        public PdfPage GetPage(int index)
        {
            var p = new PdfPage(this, index);
            p.ShowAnnot = ShowAnnot;

            return p;
        }

        /// <summary>
        /// Lazy: the page count is read once when enumeration starts, and each step builds a fresh
        /// page through GetPage, so pages added during enumeration are not visited.
        /// </summary>
        public IEnumerable<PdfPage> Pages
        {
            get
            {
                int count = PageCount;
                for (int i = 0; i < count; i++)
                    yield return GetPage(i);
            }
        }

        /// <summary>
        /// The default Int32.MaxValue is the index AddToDocument passes when it adds one page per
        /// image frame.
        /// </summary>
        public PdfPage AddPage(int index = Int32.MaxValue)
        {
            return PdfPage.CreateNew(this, index);
        }

        /// <summary>
        /// Writes an encrypted copy to filename using AES, key length 32, encrypted metadata and
        /// the fixed permission constant. The caller's password goes in the owner-password slot and
        /// a new GUID string in the user-password slot. The output file handle is released in the
        /// finally block whether or not encryption succeeds.
        /// </summary>
        public void Encrypt(string filename, string password, FileSaveFlags flags = FileSaveFlags.Default)
        {
            var handle = new PdfFileHandle(filename, PdfFileHandle.FileMode.Write);
            try
            {
                ProgressInfo progress;
                using (var fbPassword = new FBString(password))
                using (var fbNoPassword = new FBString(Guid.NewGuid().ToString()))
                {
                    int ret = FSPDF_Security_StartPasswordEncryption(_handle, FSPDF_PERMISSION_NONE, fbNoPassword.Value, fbPassword.Value, FSCRT_CIPHER.AES, 32, true, handle.Handle, (int)flags, out progress);
                    FoxItSdkException.Assert(ret);
                }
                progress.Complete();
            }
            finally
            {
                if (handle != null)
                    handle.Dispose();
            }
        }

        /// <summary>
        /// Copies pages from their source documents into this one starting at ixInsert, keeping
        /// their order. Consecutive page numbers from the same document are grouped into one run
        /// per native import. For example, pages 3, 4 and 5 of document A followed by page 7 of A
        /// produce calls with {3, 3} and then {7, 1}, and the second run is inserted at ixInsert +
        /// 3.
        /// </summary>
        public void ImportPages(int ixInsert, IEnumerable<PdfPage> pages)
        {
            // The sequence is copied into a list so it is enumerated only once and the loop can
            // look ahead by index.
            var importListInternal = new List<PdfPage>(pages);
            var importIndexAndCount = new int[2]; //First item is startindex, 2nd item is count

            for (int i = 0; i < importListInternal.Count; i++)
            {
                PdfPage page = importListInternal[i];
                importIndexAndCount[0] = page.PageNumber;
                importIndexAndCount[1] = 1;

                // Page number that the next list entry must have to extend the current run.
                var nNextPageNumber = importIndexAndCount[0] + 1;
                //Ok, we now got our startingindex integer(page.pagenumber), now lets go trough all pages in our enumerable list, and check for following numers, if we find any, then add them using count (so that import gets one array with continouess pages).
                while (i < (importListInternal.Count - 1) && ReferenceEquals(page.Document, importListInternal[i + 1].Document))
                {
                    // A gap in the numbering ends the run even when the document is the same.
                    if (nNextPageNumber != importListInternal[i + 1].PageNumber)
                        break;
                    i++;
                    importIndexAndCount[1]++;
                    nNextPageNumber++;
                }

                ProgressInfo importprogress;
                // Each run is inserted at ixInsert, which is then advanced past the inserted pages
                // so later runs follow earlier ones.
                int ret = FSPDF_Doc_StartImportPages(Handle, ixInsert, page.Document.Handle, importIndexAndCount, 2, out importprogress);
                FoxItSdkException.Assert(ret);
                importprogress.Complete();
                ixInsert += importIndexAndCount[1];
            }
        }

        /// <summary>
        /// Writes back to the file the document was loaded from. A document built with the
        /// parameterless constructor has none, so WriteTo throws ArgumentNullException.
        /// </summary>
        public void Save(FileSaveFlags flags = FileSaveFlags.Default)
        {
            WriteTo(_fileHandle, flags);
        }

        /// <summary>
        /// Deletes any existing file at filename before opening it for writing, and releases the
        /// new file handle whether the save succeeds or fails.
        /// </summary>
        public void SaveAs(string filename, FileSaveFlags flags = FileSaveFlags.Default)
        {
            if (File.Exists(filename))
                File.Delete(filename);

            using (var hFile = new PdfFileHandle(filename, PdfFileHandle.FileMode.Write))
                WriteTo(hFile, flags);
        }

        /// <summary>
        /// Each page's annotations are copied into a list before removal so the loop does not walk
        /// a collection it is changing.
        /// </summary>
        public void StripAnnotations()
        {
            foreach (PdfPage page in Pages)
            {
                var annots = new List<PdfAnnotation>(page.Annotations);
                foreach (PdfAnnotation annot in annots)
                    annot.Remove();
            }
        }

        /// <summary>
        /// Starts the native save with the flags cast to int and runs it to the end through
        /// ProgressInfo.Complete.
        /// </summary>
        private void WriteTo(PdfFileHandle hFileHandle, FileSaveFlags flags)
        {
            if (hFileHandle == null)
                throw new ArgumentNullException("hFileHandle");

            ProgressInfo progress;
            int ret = FSPDF_Doc_StartSaveToFile(Handle, hFileHandle.Handle, (int)flags, out progress);
            FoxItSdkException.Assert(ret);
            progress.Complete();
        }

        /// <summary>
        /// Compares the extension without regard to case, so "Report.PDF" gives true. A null name,
        /// a name with no extension, or any name that makes Path.GetExtension throw gives false.
        /// </summary>
        public static bool IsExtensionPdf(string filename)
        {
            try
            {
                return StringComparer.OrdinalIgnoreCase.Equals(".pdf", Path.GetExtension(filename) ?? "");
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// These values (0 to 2) are passed as the cipher argument of the encryption call, so their
        /// order must match the native numbering.
        /// </summary>
        private enum FSCRT_CIPHER
        {
            NONE,
            RC4,
            AES
        }

        private enum FSPDF_PERMISSION
        {
            PRINT = 1 << 2,
            MODIFY = 1 << 3,
            EXTRACT = 1 << 4,
            ANNOTFORM = 1 << 5,
            FILLFORM = 1 << 8,
            EXTRACTACCESS = 1 << 9,
            ASSEMBLE = 1 << 10,
            PRINT_HIGH = 1 << 11
        }

        #region DLLImport

        /// <summary>
        /// Each import uses the Cdecl convention and returns an int status; handles are passed in
        /// and out as opaque IntPtr values.
        /// </summary>
        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_Doc_StartLoad(IntPtr hfile, IntPtr bstrPassword, out IntPtr hDocument, IntPtr progress);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_Doc_Create(out IntPtr hDocument);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_Doc_Close(IntPtr document);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_Doc_CountPages(IntPtr document, out int count);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_Doc_GetFileVersion(IntPtr document, out int version);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_Doc_StartSaveToFile(IntPtr document, IntPtr hFile, int flags, out ProgressInfo progress);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_Doc_StartImportPages(IntPtr dstDoc, int startIndex, IntPtr srcDoc, int[] pageRanges, int count, out ProgressInfo importProgress);

        [DllImport("fsdk_win32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, BestFitMapping = true, ExactSpelling = true, ThrowOnUnmappableChar = true)]
        private static extern int FSPDF_Security_StartPasswordEncryption(IntPtr hDocument, uint permissions, IntPtr bstrUserPassword, IntPtr bstrOwnerPassword, FSCRT_CIPHER cipher, int keyLen, bool encryptMetadata, IntPtr hFile, int flags, out ProgressInfo progress);
        #endregion
    }
}
