/*
 * Base class for files managed by path. It wraps a working path and, optionally, an original path
 * where the file belongs once finished, and provides copy, stream, byte-array and delete helpers
 * over the working path. OriginalTemp is true when there is no original path; OriginalPath then
 * falls back to the working path and Finish does nothing. Delete, MoveTo and Finish clear the
 * working path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelnoRen;
using PelvaVio.Core.Log;


namespace PelvaVio.Core.Services
{
    [Serializable]
    internal abstract class ManagedFile
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        private string _path;
        private string _originalPath;
        
        internal ManagedFile(string path)
        {
            _path = path;
        }
        
        internal ManagedFile(string originalPath, string path)
        {
            _originalPath = originalPath;
            _path = path;
        }

        public void CopyTo(IManagedFile file)
        {
            CopyTo(file.Path);
        }

        /// <summary>
        /// File.Create truncates an existing target. On any failure after the source is opened the partial target is deleted,
        /// ignoring delete errors, and the original exception is rethrown.
        /// </summary>
        public void CopyTo(string file)
        {
            using (Stream input = OpenRead())
            try
            {
                using (Stream output = File.Create(file))
                    FileCopy.CopyTo(input, output);
            }
            catch(Exception) {
                try
                {
                    File.Delete(file);
                }
                catch
                { 
                }
                throw;
            }
        }

        public void CopyTo(Stream destination)
        {
            using (Stream input = OpenRead())
                ServiceManager.Get<IManagedTempFileService>().CopyStream(input, destination);
        }

        /// <summary>
        /// Copys the entire contents of the source stream to this file.
        /// </summary>
        /// <param name="source"></param>
        public void CopyFrom(Stream source)
        {
            // OpenWrite does not truncate, so SetLength(0) drops the old content first. Without
            // it, a shorter source would leave the tail of the previous data behind.
            using (Stream destination = OpenWrite())
            {
                destination.SetLength(0);
                ServiceManager.Get<IManagedTempFileService>().CopyStream(source, destination);
            }
        }

        public string Path
        {
            get { return _path; }
            internal set { _path = value; }
        }

        public string OriginalPath
        {
            get { return OriginalTemp ? _path : _originalPath; }
        }

        public string Extension
        {
            // Every dot is removed, so "report.pdf" gives "pdf"; a path with no extension gives an
            // empty string.
            get { return System.IO.Path.GetExtension(_path).Replace(".", ""); }
        }

        public bool OriginalTemp
        {
            get
            {
                return String.IsNullOrEmpty(_originalPath);
            }
        }

        public byte[] Data
        {
            get
            {
                return File.ReadAllBytes(_path);
            }
            set
            {
                File.WriteAllBytes(_path, value);
            }
        }

        public long Length
        {
            get
            {

                return new FileInfo(_path).Length;
            }
        }

        /// <summary>
        /// The path is cleared only after File.Delete succeeds, so a failed delete can be retried,
        /// while a second call after success does nothing.
        /// </summary>
        public virtual void Delete()
        {
            if (_path == null)
                return;
            File.Delete(_path);
            _path = null;
        }

        public void SafeDelete()
        {
            try
            {
                Delete();
            }
            catch (Exception eX)
            {
                // Logs instead of throwing, and _path still names the file that could not be
                // deleted.
                Logger.WarnFormat("Could not delete file {0} : {1}", _path, eX);
            }
        }

        public Stream OpenRead()
        {
            return File.Open(_path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public Stream OpenWrite()
        {
            // The file is opened for reading and writing. If the file does not exist, a new file is created.
            return File.Open(_path, FileMode.OpenOrCreate);
        }


        /// <summary>
        /// Afterwards the object refers to no file. Path is null, so OpenRead, Data and Length
        /// cannot be used until Path is set again.
        /// </summary>
        public void MoveTo(string path)
        {
            // For some reason File.Move cannot overwrite existing files
            if (File.Exists(path))
                File.Delete(path);

            File.Move(_path, path);
            _path = null;
        }

        /// <summary>
        /// Example: a working file x.tmp with original path docs\r.doc is moved onto r.doc,
        /// replacing any file already there, and Path becomes null.
        /// </summary>
        public void Finish()
        {
            if (OriginalTemp)
                return;
            MoveTo(_originalPath);
        }
    }
}
