/*
 * Holds one numbered chunk of a file in a managed temp file, created either empty or from a byte
 * array, and releases that temp file on Dispose. ComputeMD5Hash hashes the temp file's contents
 * through its path.
 */
using System;
using System.IO;
using PelvaVio.Core;

using PelvaVio.Core.Crypto;

namespace PelvaVio.Core.Services
{
	public class FileChunk : IDisposable
	{
        #region memberVariables
        private int                 _chunk;
        private IManagedTempFile    _file;
        #endregion

        #region interface methods
        /// <summary>
        /// Nulls the field so a second Dispose does nothing; File returns null afterwards.
        /// </summary>
        public void Dispose()
        {
            if(_file != null)
            {
                _file.Dispose();
                _file = null;
            }
        }
        #endregion
        #region constructor
        public FileChunk(int chunk)
        {
            _chunk = chunk;
            _file = ServiceManager.Instance.Get<IManagedTempFileService>().Create();
        }

        public FileChunk(int chunk, byte[] data)   
        {
            _chunk = chunk;
            _file = ServiceManager.Instance.Get<IManagedTempFileService>().Create(data);
        }
        #endregion

        #region properties

        public IManagedTempFile File
        {
            get { return _file; }
        }

        public int Chunk
        {
            get { return _chunk; }
        }

        #endregion
        #region methods

        /// <summary>
        /// Needs a chunk that has not been disposed, since _file is null after Dispose.
        /// </summary>
        public string ComputeMD5Hash()
        {
            return Hash.ComputeMD5(_file.Path);
        }
        #endregion
	}
}
