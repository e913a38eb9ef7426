using System;
using Interop.PelvaVio.Client.SDK;

namespace PelvaVio.Client.SDK.Dialogs.Events
{
    /// <summary>
    /// A document was selected in a document list.
    /// </summary>
    public sealed class DocumentSelectedEventArgs : EventArgs
    {
        private readonly IContextDocument _data;

        public DocumentSelectedEventArgs(IContextDocument data)
        {
            _data = data;
        }

        public IContextDocument Data
        {
            get { return _data; }
        }
    }
}
