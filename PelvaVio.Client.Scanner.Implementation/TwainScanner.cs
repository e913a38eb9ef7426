/*
 * Represents one TWAIN source by its index and product name, with scan options built from both.
 * Scan runs an OutOfProcScan synchronously on the caller's thread, adapting the caller's cancel
 * handle and status callback through ProgressMonitor. The explicit IScanSource.CreateScan instead
 * returns a delegate that, each time it is invoked, queues a new OutOfProcScan on ScanQueue with
 * the status it is given. ToString returns the name, which is what OutOfProcScan's log lines print
 * for the source.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Core;
using BelnoRen;
using BelnoRen.Client;
using PelvaVio.Client.Scanner.Interfaces;
using Vintasoft.Twain;
using PelvaVio.Core.Threading.Interfaces;    

namespace PelvaVio.Client.Scanner.Implementation
{
    internal class TwainScanner : IScanSource
    {
        #region Nested Type: ExecuteScan

        /// <summary>
        /// Holds the source and callback so the returned delegate can start a scan later.
        /// </summary>
        private class ExecuteScan
        {
            private readonly ImageScannedEventHandler _scanReceived;
            private readonly IScanSource _source;

            internal ExecuteScan(IScanSource source, ImageScannedEventHandler scanReceived)
            {
                _source = source;
                _scanReceived = scanReceived;
            }

            public void Execute(IStatusComplete status)
            {
                ScanQueue.Instance.Enqueue(status, new OutOfProcScan(_source, _scanReceived));
            }
        }

        #endregion

        private readonly int _sourceIx;
        private readonly string _name;
        private readonly TwainScanOptions _options;

        /// <summary>
        /// Turns status reports into ImageScanStatusEventArgs of percent and message, keeping the
        /// last of each so every event carries both; the cancel reason is always System.
        /// </summary>
        class ProgressMonitor : IStatusAndControl, IStatus
        {
            private readonly WaitHandle _cancel = new ManualResetEvent(false);
            private readonly ImageScanStatusEventHandler _eventHandler;
            private string _lastMsg = String.Empty;
            private int _lastStatus;
            private CancelReason _cancelReason;

            public ProgressMonitor(WaitHandle cancelled, ImageScanStatusEventHandler eventHandler)
            {
                // A null handle becomes an event nobody sets, so the scan can then end only
                // through process exit.
                _cancel = cancelled ?? new ManualResetEvent(false);
                _eventHandler = eventHandler;
                _cancelReason = CancelReason.System;
            }

            public void ClearStatus()
            {
                // Sends 0 and an empty message without clearing the stored percent and message.
                _eventHandler(this, new ImageScanStatusEventArgs(0, String.Empty));
            }

            public void ReportData(object data)
            {

            }

            public void ReportError(ErrorDetail error)
            {
                // An error forces the percent to 100, and when the detail has no message its
                // exception's message is used.
                _eventHandler(this, new ImageScanStatusEventArgs(_lastStatus = 100, error.Message ?? error.Error.Message));
            }

            public void ReportProgress(ProgressDetail progress)
            {
                // With Min 0, Max 100 and Current 40 this gives 40, clamped to 0..100; when Max is
                // not above Min the previous percent is resent.
                if (progress.Max > progress.Min)
                    _lastStatus = Math.Max(0, Math.Min(100, (progress.Current*100)/(progress.Max - progress.Min)));

                _eventHandler(this, new ImageScanStatusEventArgs(_lastStatus, _lastMsg));
            }

            public void ReportStatus(StatusDetail status)
            {
                // A null message keeps the previous one.
                _lastMsg = status.Message ?? _lastMsg;
                _eventHandler(this, new ImageScanStatusEventArgs(_lastStatus, _lastMsg));
            }

            public WaitHandle CancelHandle
            {
                get { return _cancel; }
            }

            public CancelReason CancelReason
            {
                get { return _cancelReason; }
            }

            public bool Cancelled
            {
                // Polls the handle without blocking.
                get { return _cancel.WaitOne(0, false); }
            }

            public IStatus Status
            {
                get { return this; }
            }

            public IWaitAnyResult WaitAny(params WaitHandle[] handles)
            {
                throw new NotSupportedException();
            }

            public IWaitAnyResult WaitAny(int milliseconds, params WaitHandle[] handles)
            {
                throw new NotSupportedException();
            }
        }

        internal TwainScanner(int sourceIx, string name)
        {
            _sourceIx = sourceIx;
            _name = name;
            _options = new TwainScanOptions(sourceIx, name);
        }

        internal int SourceIx { get { return _sourceIx;}}

        #region IScanSource Members

        public string Name
        {
            get { return _name; }
        }


        public IScanOptions Options
        {
            get { return _options; }
        }

        public void Scan(WaitHandle cancelled, ImageScanStatusEventHandler status, ImageScannedEventHandler scanReceived)
        {
            // Blocks until the scan finishes; cancellation and scan exceptions propagate to the
            // caller.
            using (OutOfProcScan scan = new OutOfProcScan(this, scanReceived))
                scan.Execute(new ProgressMonitor(cancelled, status));
        }

        #endregion

        internal IScanTask CreateScan()
        {
            return new TwainScanTask(this, _options);
        }

        #region IScanSource Members

        ExecuteTaskDelegate IScanSource.CreateScan(ImageScannedEventHandler scanReceived)
        {
            // Nothing is queued until the returned delegate is invoked.
            ExecuteScan scan = new ExecuteScan(this, scanReceived);
            return scan.Execute;
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }
    }
}
