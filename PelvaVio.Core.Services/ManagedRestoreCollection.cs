/*
 * Restores a set of files into a target directory through a write-mode FileStreamItems.
 * BackupBefore can first zip the current files to a given path. Finish then copies an extracted
 * set in and deletes target files it lacks. Building the backup archive releases the items and
 * resets them to delayed acquisition, so Finish reacquires them before writing.
 */
using System;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Core.Services
{
    class ManagedRestoreCollection : IManagedRestoreCollection
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        private string _targetDirectory;
        private FileStreamItems _items;

        internal ManagedRestoreCollection(string targetDirectory, string pattern, string[] exclusions, AcquisitionStrategy strategy)
        {
            _targetDirectory = targetDirectory;
            _items = new FileStreamItems(_targetDirectory, pattern, exclusions, true, strategy);
        }

        /// <summary>
        /// Skips the backup when Count is 0, which while still delayed counts matching files on
        /// disk. Otherwise the compressed archive is moved to filename.
        /// </summary>
        public void BackupBefore(IStatus status, string filename)
        {
            if (this.Count == 0)
                return;
                
            
            IManagedTempDirectory directory = ServiceManager.Instance.Get<IManagedTempFileService>().CreateDirectory();

            using (IManagedTempFile tempfile = _items.BuildArchive(status, directory, true))
                tempfile.MoveTo(filename);

        }
        #region IAcquiredCollection Members
        public void AssureAcquisition()
        {
            _items.AssureAcquisition();
        }

        #endregion

        #region IManagedRestoreCollection Members

        public void Finish(IStatus status, IManagedTempDirectory directory)
        {
            _items.WriteFrom(status, directory);
        }
        #endregion

        #region ILockableCollection Members

        public bool CanPerform
        {
            get { return _items.CanPerform; }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (_items != null)
            {
                _items.Dispose();
                _items = null;
            }
        }

        #endregion
    }
}
