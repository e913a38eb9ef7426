/*
 * Carry the path, or paths, of files chosen for upload to the upload event handlers, which
 * ScannerPanel relays through separate single-file and many-file events. The array passed in is
 * the same one handed out.
 */
using System;

namespace PelvaVio.Client.SDK.Dialogs.Events
{
    /// <summary>
    /// One file chosen for upload.
    /// </summary>
    public sealed class UploadFileEventArgs : EventArgs
    {
        private readonly string _filePath;

        public UploadFileEventArgs(string filePath)
        {
            _filePath = filePath;
        }

        public string FilePath
        {
            get { return _filePath; }
        }
    }

    /// <summary>
    /// Several files chosen for upload.
    /// </summary>
    public sealed class UploadFilesEventArgs : EventArgs
    {
        private readonly string[] _filePaths;

        public UploadFilesEventArgs(string[] filePaths)
        {
            _filePaths = filePaths;
        }

        public string[] FilePaths
        {
            get { return _filePaths; }
        }
    }
}
