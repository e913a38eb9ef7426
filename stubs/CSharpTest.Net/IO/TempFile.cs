// Stand-in for the CSharpTest.Net library, written for this project: a file deleted when disposed,
// and stream copying.
using System;
using System.IO;

namespace CSharpTest.Net.IO
{
    public class TempFile : IDisposable
    {
        private string _path;

        /// <summary>A new empty file in the temp folder.</summary>
        public TempFile()
            : this(System.IO.Path.GetTempFileName())
        {
        }

        /// <summary>Takes charge of <paramref name="path"/> (created empty when missing); it is deleted on Dispose.</summary>
        public TempFile(string path)
        {
            _path = System.IO.Path.GetFullPath(path);
            if (!File.Exists(_path))
                File.Create(_path).Dispose();
        }

        public string TempPath
        {
            get
            {
                if (_path == null)
                    throw new ObjectDisposedException(GetType().Name);
                return _path;
            }
        }

        /// <summary>Opens the file for writing, replacing its content.</summary>
        public Stream Open()
        {
            return new FileStream(TempPath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
        }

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

    public static class IOStream
    {
        /// <summary>Copies the rest of <paramref name="input"/> to <paramref name="output"/>; returns the bytes copied.</summary>
        public static long CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[81920];
            long total = 0;
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
                total += read;
            }
            return total;
        }
    }
}
