using System;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Core.Status;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Threading.Implementation;

namespace PelvaVio.Client.Scanner.UI.Events
{
    /// <summary>
    /// Scan now event arguments
    /// </summary>
    public sealed class ScanNowEventArgs : EventArgs
    {
        /// <summary>
        /// The scan delegate is created once at construction, tying image delivery to
        /// _forward_Image.
        /// </summary>
        private readonly IScanSource _scanTask;
        private StatusComplete _status;
        private ExecuteTaskDelegate _task;


        /// <summary>
        /// Initializes a new instance of the <see cref="ScanNowEventArgs"/> class.
        /// </summary>
        /// <param name="scanTask"></param>
        internal ScanNowEventArgs(IScanSource scanTask)
        {
            _scanTask = scanTask;
            _status = new StatusComplete();
            _task = scanTask.CreateScan(_forward_Image);
        }

        public IScanSource ScanSource
        {
            get { return _scanTask; }
        }

        public StatusComplete Status
        {
            get { return _status; }
        }

        /// <summary>
        /// Occurs when the image file is received
        /// </summary>
        public event ImageScannedEventHandler OnImageReceived;

        /// <summary>
        /// EventHandlers for OnImageReceived
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>        
        private void _forward_Image(object sender, ImageScannedEventArgs args)
        {
            if (OnImageReceived != null)
            {
                // Images are forwarded asynchronously, so handlers run later, not on the scanner's
                // call, and only if any are subscribed at that moment.
                EventUtils.BeginInvoke("OnImageReceived", OnImageReceived, sender, args);
            }
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // Runs the scan with this instance's status object, which carries progress, abort
            // requests and completion.
            _task(_status);
        }
    }
}
