using System;
using PelvaVio.Client.Scanner.Interfaces;

namespace PelvaVio.Client.SDK.Dialogs.Events
{
    /// <summary>
    /// The user asked to scan now with the scanner given.
    /// </summary>
    public sealed class ScanNowEventArgs : EventArgs
    {
        private readonly IScanSource _source;

        public ScanNowEventArgs(IScanSource source)
        {
            _source = source;
        }

        public IScanSource Source
        {
            get { return _source; }
        }
    }
}
