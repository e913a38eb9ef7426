/*
 * Wraps one path in the temp area and owns that file: disposing it deletes the file through the
 * service's Destroy, unless it was built with destroy false. Built with an original path, it is a
 * working copy, and Finish moves it back over the original. Delete, MoveTo and Detatch clear the
 * stored path, after which Dispose does nothing. AsResumable moves the file into the resume folder
 * under a name built from the user, the id and the resume type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PelvaVio.Core.Log;
using PelvaVio.Core.Configuration;
using BelnoRen.Shared;

namespace PelvaVio.Core.Services
{
    [Serializable]
    class ManagedTempFile : IManagedTempFile
    {
        private static readonly ILog Logger = Log.LogManager.GetLogger();

        /// <summary>
        /// When false, Dispose leaves the file on disk.
        /// </summary>
        private bool _destroy;
        private string _path;

        /// <summary>
        /// Target for Finish; null or empty means there is no original and OriginalTemp is true.
        /// </summary>
        private string _originalPath;


        internal ManagedTempFile(string path)
        {
            _path = path;
            _destroy = true;
        }


        internal ManagedTempFile(string path, bool destroy)
        {
            _path = path;
            _destroy = destroy;
        }


        internal ManagedTempFile(string originalPath, string path)
        {
            _originalPath = originalPath;
            _path = path;
            _destroy = true;
        }

        public void SafeDelete()
        {
            try
            {
                Delete();
            }
            catch (Exception e)
            {
                Logger.WarnFormat("Could not delete file {0} : {1}", _path, e.Message);
            }
        }

        public IManagedResumeFile AsResumable(string userId, string id, ResumeType resume)
        {
            string resumableFile = ManagedTempFileService.Instance.GetResumablePath(_path, userId, id, resume);
            ResumableFileMustExistException.Assert(File.Exists(_path));
            // Update leaves the file at its temp path; every other type replaces any file already
            // at the resumable path and then moves this one there.
            switch (resume)
            {
                case ResumeType.Update:
                    break;
                default:
                    if (File.Exists(resumableFile))
                        File.Delete(resumableFile);

                    File.Move(_path, resumableFile);
                    break;
            }
            return ManagedResumeFile.Create(_originalPath, resumableFile, userId, id, resume);
        }

        public void CopyTo(IManagedFile file)
        {
            CopyTo(file.Path);
        }

        public void CopyTo(string file)
        {
            // Set only once both streams are open, so a failure while opening either one never
            // deletes a file already at the target. A failure during the copy removes the partial
            // target, and errors from that cleanup are swallowed so the first exception is the one
            // rethrown.
            bool opened = false;
            try
            {
                using (Stream inStream = OpenRead())
                using (Stream outStream = File.Create(file))
                {
                    opened = true;
                    FileCopy.CopyTo(inStream, outStream);
                }
            }
            catch (Exception)
            {
                try
                {
                    if (opened)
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
            using (Stream s = OpenRead())
            {
                FileCopy.CopyTo(s, destination);
            }
        }

        public void CopyFrom(Stream source)
        {
            using (Stream s = OpenWrite())
            {
                FileCopy.CopyTo(source, s);
                // OpenWrite does not truncate, so this trims old bytes past the new end: a
                // 100-byte file overwritten with 40 bytes ends up 40 bytes long.
                s.SetLength(s.Position);
            }
        }

        public string Path
        {
            get
            {
                return _path;
            }
        }

        public string OriginalPath
        {
            get
            {
                if (OriginalTemp)
                    return _path;
                return _originalPath;
            }
        }

        public string Extension
        {
            get
            {
                // Drops the dot: "a.zip" gives "zip", and a path with no extension gives an empty
                // string.
                return System.IO.Path.GetExtension(_path).Replace(".", "");
            }
        }

        public bool OriginalTemp
        {
            get
            {
                return string.IsNullOrEmpty(_originalPath);
            }
        }

        public void Dispose()
        {
            // Skipped for unmanaged or detached files, and for files already deleted or moved,
            // since those have _destroy false or _path null.
            if (_destroy)
            {
                if (!string.IsNullOrEmpty(_path))
                {
                    try
                    {
                        // Destroy queues the file for a background retry if deletion fails;
                        // anything it still throws is only logged.
                        ServiceManager.Instance.Get<IManagedTempFileService>().Destroy(this);
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            Logger.WarnFormat("Could not delete file {0} : {1}", _path, e.Message);
                        }
                        catch { }
                    }
                }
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
                // Read from disk on each call, so it throws once the file no longer exists.
                return new FileInfo(_path).Length;
            }
        }

        public void Delete()
        {
            if (_path == null)
                return;
            // The path is cleared only after a successful delete, so a failed Delete keeps it for
            // Destroy's retry queue.
            File.Delete(_path);
            _path = null;
        }

        public Stream OpenRead()
        {
            // Other readers may share the file but writers may not; the caller disposes the
            // stream.
            return File.Open(_path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public Stream OpenWrite()
        {
            // No truncation: writing less than the existing content leaves its tail in place.
            return File.Open(_path, FileMode.OpenOrCreate);
        }

        public void MoveTo(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
            File.Move(_path, path);
            // Cleared so that disposing this object no longer deletes the moved file.
            _path = null;
        }

        public void Finish()
        {
            if (OriginalTemp)
                return;
            // Replaces the original with this working copy; afterwards Path is null.
            MoveTo(_originalPath);
        }

        public string Detatch()
        {
            // The caller takes ownership: the file stays on disk and this object forgets it.
            _destroy = false;
            string result = _path;
            _path = null;
            return result;
        }
    }
}
