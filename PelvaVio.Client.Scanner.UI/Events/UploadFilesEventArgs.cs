using System;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Scanner.UI.Events
{
    /// <summary>
    /// Upload file event arguments 
    /// </summary>
    public sealed class UploadFilesEventArgs : EventArgs
    {
        #region Fields
        private string[] _filePath;
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UploadFilesEventArgs" /> class.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        internal UploadFilesEventArgs(string[] filePath)
        {
            // The array is kept by reference, not copied; changes made by the caller appear
            // through FilePaths.
            _filePath = filePath;
        }
        #endregion

        #region Properties
        public string[] FilePaths
        {
            get { return _filePath; }
        }
        #endregion
    }
}
