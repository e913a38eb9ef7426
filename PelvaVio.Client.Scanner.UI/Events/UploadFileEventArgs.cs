using System;

namespace PelvaVio.Client.Scanner.UI.Events
{
    /// <summary>
    /// Upload file event arguments 
    /// </summary>
    public sealed class UploadFileEventArgs : EventArgs
    {
        #region Fields
        private string _filePath;
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UploadFileEventArgs" /> class.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        internal UploadFileEventArgs(string filePath)
        {
            // The path is stored as given, with no check that it exists or is not null.
            _filePath = filePath;
        }
        #endregion

        #region Properties
        public string FilePath
        {
            get { return _filePath; }
        }
        #endregion
    }
}
