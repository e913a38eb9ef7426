/*
 * Service contract for the temp area: creating empty, copied or data-filled temp files, wrapping
 * existing paths, making and unpacking temp directories, building save and restore collections,
 * and finding resumable files by state or from a paused file's name. Destroy is the disposal path
 * that the document's temp files and directories call from Dispose. IsTempPath and IsResumePath
 * test whether a path lies under the service's own areas, and the CopyStream overloads copy a
 * whole stream or a given number of bytes.
 */
using System.IO;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Core.Services
{
    public interface IManagedTempFileService
    {
        ManagedResumeFileList GetPausedResumeFile(string originalFile);
        ManagedResumeFileList GetResumables(FileStatus status);

        IManagedTempFile CreateFrom(string srcFile, bool forceIfOpen);

        IManagedTempFile CreateWithExtension(string extension);

        IManagedTempFile CreateWithExtension(string extension, string data);

        IManagedTempFile Create(string targetFile);

        IManagedTempFile Attach(string filePath);

        IManagedTempFile Create();

        IManagedTempFile Create(byte[] data);

        void Destroy(IManagedTempItem item);

        IManagedSaveCollection CreateCollectionFrom(string path, string pattern, string[] exclusions);

        IManagedSaveCollection CreateCollectionFromNoAcquire(string path);

        IManagedRestoreCollection SaveCollectionTo(string path, string pattern, string[] exclusions);

        /// <summary>
        /// Returns a managed temp directory unpacked from an internal archive format.
        /// </summary>
        IManagedTempDirectory Unpack(IManagedTempFile file);


        IManagedTempDirectory Unpack(IManagedTempFile file, FilterExtension filter);

        IManagedTempDirectory CreateDirectory();

        IManagedTempDirectory CreateDirectory(TempDirectoryType type);

        bool IsTempPath(string filePath);


        bool IsResumePath(string filepath);

        void CopyStream(Stream input, Stream output);
        void CopyStream(Stream input, Stream output, long nBytes);
        void CopyStream(byte[] input, Stream output, long nBytes);

        IManagedTempFile OpenExisting(string filePath);
    }
}
