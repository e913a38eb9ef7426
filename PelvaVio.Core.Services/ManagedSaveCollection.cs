/*
 * Saves a set of source files as an archive. A read-mode FileStreamItems holds the matching source
 * files, and Finish copies them into the target temp directory and zips them without compression.
 * The collection owns that temp directory and destroys it through the temp file service on
 * Dispose.
 */
using System;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Core.Services
{
    class ManagedSaveCollection : IManagedSaveCollection
    {
        private IManagedTempDirectory _targetDirectory;
        private FileStreamItems _items;

        internal ManagedSaveCollection(IManagedTempDirectory targetDirectory, string srcDirectory, string pattern, string[] exclusions, AcquisitionStrategy strategy)
        {
            _targetDirectory = targetDirectory;
            _items = new FileStreamItems(srcDirectory, pattern, exclusions, false, strategy);
        }

        #region IManagedSaveCollection Members

        public IManagedTempFile Finish(IStatus status)
        {
            return _items.BuildArchive(status, _targetDirectory, false);
        }

        #endregion
        
        #region IAcquiredCollection Members

        public void AssureAcquisition()
        {
            _items.AssureAcquisition();
        }

        #endregion
      
        #region ILockableCollection Members

        public int Count
        {
            get { return _items.Count; }
        }

        public bool CanPerform
        {
            get { return _items.CanPerform; }
        }

        #endregion
        
        #region IDisposable Members

        /// <summary>
        /// Both parts are set to null after release, so a second Dispose call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_items != null)
            {
                _items.Dispose();
                _items = null;
            }

            if (_targetDirectory != null)
            {
                IManagedTempFileService mts = ServiceManager.Instance.Get<IManagedTempFileService>();
                mts.Destroy(_targetDirectory);
                _targetDirectory = null;
            }
        }

        #endregion
    }
}
