using System;
using System.IO;

namespace PelvaVio.Client.SDK.Dialogs.IO
{
    /// <summary>
    /// A file in the temp folder that is deleted when disposed.
    /// </summary>
    public class TempFile : IDisposable
    {
        private string _path;

        /// <summary>
        /// A new empty file in the temp folder.
        /// </summary>
        public TempFile()
            : this(Path.GetTempFileName())
        {
        }

        /// <summary>
        /// Takes charge of the file at <paramref name="path"/> (created empty when missing).
        /// </summary>
        public TempFile(string path)
        {
            _path = Path.GetFullPath(path);
            if (!File.Exists(_path))
                File.Create(_path).Dispose();
        }

        /// <summary>
        /// A new empty temp file whose name ends in the extension given (with or without the dot).
        /// </summary>
        public static TempFile FromExtension(string extension)
        {
            extension = (extension ?? string.Empty).TrimStart('.');
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + (extension.Length > 0 ? "." + extension : string.Empty));
            return new TempFile(path);
        }

        /// <summary>
        /// A temp copy of <paramref name="source"/>, with the same extension.
        /// </summary>
        public static TempFile FromCopy(string source)
        {
            TempFile file = FromExtension(Path.GetExtension(source));
            try
            {
                File.Copy(source, file.TempPath, true);
            }
            catch
            {
                file.Dispose();
                throw;
            }
            return file;
        }

        /// <summary>
        /// The full path of the file.
        /// </summary>
        public string TempPath
        {
            get
            {
                if (_path == null)
                    throw new ObjectDisposedException(GetType().Name);
                return _path;
            }
        }

        /// <summary>
        /// Opens the file for writing, replacing its content.
        /// </summary>
        public Stream Open()
        {
            return new FileStream(TempPath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
        }

        /// <summary>
        /// The whole content of the file.
        /// </summary>
        public byte[] ReadAllBytes()
        {
            return File.ReadAllBytes(TempPath);
        }

        /// <summary>
        /// Deletes the file.
        /// </summary>
        public void Dispose()
        {
            string path = _path;
            _path = null;
            try
            {
                if (path != null && File.Exists(path))
                    File.Delete(path);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
