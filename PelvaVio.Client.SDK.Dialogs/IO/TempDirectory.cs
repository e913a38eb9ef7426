using System;
using System.IO;

namespace PelvaVio.Client.SDK.Dialogs.IO
{
    /// <summary>
    /// A new folder in the temp folder that is deleted, with its content, when disposed.
    /// </summary>
    public class TempDirectory : IDisposable
    {
        private string _path;

        public TempDirectory()
        {
            _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_path);
        }

        /// <summary>
        /// The full path of the folder.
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
        /// Deletes the folder and everything in it.
        /// </summary>
        public void Dispose()
        {
            string path = _path;
            _path = null;
            try
            {
                if (path != null && Directory.Exists(path))
                    Directory.Delete(path, true);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
