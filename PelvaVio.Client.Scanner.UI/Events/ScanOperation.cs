/*
 * Runs one scanner job on the progress dialog's worker and collects its pages as numbered TIFF
 * files in a temporary directory. Run connects the scan's own status events to the progress status
 * supplied by the caller and subscribes to page events before starting the scan. Each page is
 * saved and its path appended to FileNames in arrival order. Cancellation is polled on progress,
 * status and page events and turned into an abort request on the scan. Disposing the operation
 * disposes the temporary directory, so callers must use the files before that.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Scanner.UI.Events
{
    internal class ScanOperation : System.IDisposable
    {
        private readonly ScanNowEventArgs _scan;
        private readonly IManagedTempDirectory _tempFolder;
        private readonly List<string> _fileNames;
        /// <summary>
        /// Read once from the scanner options at construction.
        /// </summary>
        private readonly int _scanResolution;

        private int _page;
        /// <summary>
        /// Holds the result of the most recent cancellation poll.
        /// </summary>
        private bool _cancelled;

        public ScanOperation(ScanNowEventArgs args)
        {
            _page = 0;
            _scan = args;
            _scanResolution = _scan.ScanSource.Options.Resolution;
            _fileNames = new List<string>();
            _tempFolder = ServiceManager.Get<IManagedTempFileService>().CreateDirectory();
        }

        public void Dispose()
        {
            _tempFolder.Dispose();
        }

        public List<string> FileNames
        {
            get { return _fileNames; }
        }

        public bool Cancelled
        {
            get { return _cancelled; }
        }

        public int ScanResolution
        {
            get { return _scanResolution; }
        }
        /// <summary>
        /// This method is called for each image
        /// that the scanner processes.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="eventArgs"></param>
        private void RecievedImage(object o, ImageScannedEventArgs eventArgs)
        {
            // Save the tiff in a temp file;
            string fileName = Path.Combine(_tempFolder.Directory, (++_page) + ".tmp");
            // Pages are named by a pre-incremented counter, so the first is 1.tmp and the second
            // 2.tmp; each is written as TIFF despite the extension.
            eventArgs.Image.SaveTo(fileName, ImageFormat.Tiff);
            _fileNames.Add(fileName);
            IStatusComplete status = o as IStatusComplete;
            if (status != null)
            {
                // WaitOne(0) polls the cancel handle without blocking; when it is signalled, the
                // scan is asked to abort with the caller's reason, and the page just saved stays
                // in the list.
                if (_cancelled = status.CancelHandle.WaitOne(0))
                {
                    _scan.Status.RequestAbort(status.CancelReason);
                }
            }
        }

        /// <summary>
        /// Runs the scan task on the provided thread
        /// </summary>
        /// <param name="status">The background thread doing the work</param>
        public void Run(IStatusComplete status)
        {
            // All handlers are attached before Start so that events raised once the scan begins
            // are not missed. Progress and status events poll for cancellation before forwarding,
            // while errors and completion are forwarded without a check.
            _scan.Status.OnProgress += (sender, args) =>
                                           {
                                               if (_cancelled = status.CancelHandle.WaitOne(0))
                                               {
                                                   _scan.Status.RequestAbort(status.CancelReason);
                                               }
                                               status.ReportProgress(args.Data);
                                           };
            _scan.Status.OnStatus += (sender, args) =>
                                         {
                                             if (_cancelled = status.CancelHandle.WaitOne(0))
                                             {
                                                 _scan.Status.RequestAbort(status.CancelReason);
                                             }
                                             status.ReportStatus(args.Data);
                                         };
            _scan.Status.OnError += (sender, args) =>
                                        {
                                            status.ReportError(args.Data);
                                        };
            _scan.Status.OnComplete += (sender, args) =>
                                           {
                                               status.ReportComplete(args.Data);
                                           };
            _scan.OnImageReceived += (sender, args) =>
                                         {
                                             // The progress status is passed as the sender so that
                                             // RecievedImage can poll its cancel handle.
                                             RecievedImage(status, args);
                                         };

            // Start the scan and wait for the image event
            _scan.Start();
        }
    }
}
