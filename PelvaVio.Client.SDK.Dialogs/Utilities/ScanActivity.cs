/*
 * Runs an image scan from an IScanSource on a BackgroundWorker thread and passes its progress,
 * scanned images and completion back out as events. DoWork hands the source a ManualResetEvent as
 * its cancel signal, plus two callbacks. Status callbacks go through ReportProgress into
 * ProgressChanged. Each scanned image goes to the ImageScanned handlers, which are wrapped for the
 * invoke target control. Callers subscribe first, then call Run; Cancel, Dispose or completion
 * ends the DialogActivity made at construction.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Client.SDK.Dialogs.Delegates;
using PelvaVio.Client.Scanner.Interfaces;

namespace PelvaVio.Client.SDK.Dialogs.Utilities
{
    internal class ScanActivity : IDisposable
    {
        /// <summary>
        /// Shared with the scan source as its cancel signal; Cancel and worker disposal both set
        /// it.
        /// </summary>
        private readonly ManualResetEvent _cancel;
        private readonly IScanSource _source;
        private readonly BackgroundWorker _worker;
        private readonly Control _invokeTarget;
        private readonly IDisposable _dialogActivity;

        private event EventHandler<ImageScannedEventArgs> _imageScanned;

        public ScanActivity(Control invokeTarget, IScanSource source)
        {
            _invokeTarget = invokeTarget;
            _source = source;
            _worker = new BackgroundWorker();
            _cancel = new ManualResetEvent(false);
            _worker.WorkerSupportsCancellation = true;
            _worker.WorkerReportsProgress = true;
            _worker.Disposed += Disposed;
            _worker.DoWork += DoWork;
            _worker.ProgressChanged += WorkerProgressChanged;
            _worker.RunWorkerCompleted += WorkerRunWorkerCompleted;
            // Lives until Completed, Cancel or Dispose disposes it; more than one of these can run
            // for the same instance.
            _dialogActivity = new DialogActivity(invokeTarget);

            this.Completed += ScanActivity_Completed;
        }

        void ScanActivity_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            _dialogActivity.Dispose();
        }

        /// <summary>
        /// Does not stop the worker directly; the scan source must watch the signal and return,
        /// which then raises Completed.
        /// </summary>
        public void Cancel()
        {
            _dialogActivity.Dispose();
            _cancel.Set();
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public event EventHandler<RunWorkerCompletedEventArgs> Completed;

        public event EventHandler<ImageScannedEventArgs> ImageScanned
        {
            add
            {
                // Each handler is stored as an EventHandlerForActiveControl bound to the invoke
                // target, not as the delegate given.
                this._imageScanned +=
                    (EventHandler<ImageScannedEventArgs>)
                    (EventHandlerForControl<ImageScannedEventArgs>)
                    new EventHandlerForActiveControl<ImageScannedEventArgs>(_invokeTarget, value);
            }
            remove
            {
                // Once added, a handler stays subscribed for the life of this instance.
                throw new NotSupportedException();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            _dialogActivity.Dispose();
            _worker.Dispose();
        }

        /// <summary>
        /// Disposing the worker also sets the cancel signal, so Dispose asks a running scan to
        /// stop.
        /// </summary>
        private void Disposed(object sender, EventArgs e)
        {
            _cancel.Set();
        }

        #endregion

        public void Run()
        {
            // BackgroundWorker throws InvalidOperationException if this is called while a scan is
            // still running.
            _worker.RunWorkerAsync();
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // Blocks the worker thread until the source returns; both callbacks are invoked from
            // the source's thread.
            _source.Scan(_cancel, ReportStatus, FileScanned);
        }

        private void ReportStatus(object s, ImageScanStatusEventArgs args)
        {
            // Hands off to BackgroundWorker, which raises ProgressChanged on the thread that
            // started the worker when that thread has a synchronization context.
            _worker.ReportProgress(args.Progress, args.Message);
        }

        private void FileScanned(object s, ImageScannedEventArgs args)
        {
            // Copied to a local so the null check and the call see the same delegate.
            EventHandler<ImageScannedEventArgs> handler = _imageScanned;
            if (handler != null)
                handler(s, args);
        }

        private void WorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            EventHandler<ProgressChangedEventArgs> handler = ProgressChanged;
            if (handler != null)
                handler(sender, e);
        }

        private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EventHandler<RunWorkerCompletedEventArgs> handler = Completed;
            if (handler != null)
                handler(sender, e);
        }
    }
}
