/*
 * Opens an existing file for exclusive access, clearing its read-only attribute if needed, and
 * restores the original attributes on Dispose or when the open fails. CopyFrom overwrites the file
 * from another path, and CopyTo writes it into a directory under the same name. Each copy closes
 * the stream, so one instance serves a single copy.
 */
using System;
using System.IO;

namespace PelvaVio.Core.Services
{
    class FileStreamItem : IDisposable
    {
        string _name;
        FileAttributes _attrs;
        Stream _stream;

        public FileStreamItem(string name, bool write)
        {
            _name = name;
            // FileMode.Open requires the file to exist; writing also needs the write flag, because
            // without it the file is opened with FileAccess.Read.
            FileMode fMode = FileMode.Open;
            FileAccess fAccess = write ? FileAccess.ReadWrite : FileAccess.Read;
            FileShare fShare = FileShare.None;
            _attrs = File.GetAttributes(_name);
            try
            {
                if ((_attrs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    FileAttributes tmp = _attrs & ~FileAttributes.ReadOnly;
                    File.SetAttributes(_name, tmp);
                }
                _stream = File.Open(_name, fMode, fAccess, fShare);
            }
            catch
            {
                if ((_attrs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(_name, _attrs);
                }
                throw;
            }
        }


        /// <summary>
        /// Needs an instance created with write set to true, since the copy writes to this stream
        /// and truncates it.
        /// </summary>
        public void CopyFrom(string file)
        {
            FileCopy.CopyFrom(file, _stream);
            _stream.Dispose();
            _stream = null;
        }

        public void CopyTo(string directory)
        {
            string file = Path.GetFileName(_name);
            string newFile = Path.Combine(directory, file);
            FileCopy.CopyTo(_stream, newFile);
            _stream.Dispose();
            _stream = null;
        }

        #region IDisposable Members

        /// <summary>
        /// Any difference in attributes, not only the read-only flag, is reset to the values saved
        /// at construction.
        /// </summary>
        public void Dispose()
        {
            if (_stream != null)
            {
                _stream.Dispose();
                _stream = null;
            }
            //Restore original attributes
            if (_attrs != File.GetAttributes(_name))
            {
                File.SetAttributes(_name, _attrs);
            }
        }

        #endregion
    }
}
