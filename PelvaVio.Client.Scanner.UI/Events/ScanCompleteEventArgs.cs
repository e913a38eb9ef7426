using System;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Scanner.UI.Events
{
    /// <summary>
    /// Upload file event arguments 
    /// </summary>
    internal sealed class ScanCompleteEventArgs : EventArgs
    {
        #region Fields
        private IDocument _document;
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanCompleteEventArgs" /> class.
        /// </summary>
        /// <param name="document">The output document.</param>
        internal ScanCompleteEventArgs(IDocument document)
        {
            // The document is stored as given, including null.
            _document = document;
        }
        #endregion

        #region Properties
        public IDocument Document
        {
            get { return _document; }
        }
        #endregion
    }
}
