/*
 * Loads a serialized ScanRequest from the file named by the first argument and runs a TWAIN scan
 * with it. The scanner is chosen by index and name, the request's settings are applied, and each
 * image received is saved as a TIFF file. StatusController is passed to the scan task. It turns
 * progress, status and error callbacks into Program.Output lines, and it exposes a named system
 * event as the cancel signal.
 */
using System;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Client.Scanner.Implementation;
using System.Collections.Generic;
using BelnoRen.Client;
using System.Diagnostics;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading;
using System.Threading;
using PelvaVio.Core.Threading.Interfaces;
using System.Drawing;
using System.IO;

namespace PelvaVio.Client.Scanner.Process
{
    internal class StatusController : IStatusAndControl, IStatus
    {
        private EventWaitHandle _mreCancel;
        private int _lastProgress;
        private string _lastMessage = string.Empty;

        /// <summary>
        /// The event starts unset, meaning not cancelled. It is opened by name if it already
        /// exists, so any process using the request's MutexName can signal cancellation.
        /// </summary>
        public StatusController(string mutexName)
        {
            bool created;
            _mreCancel = new EventWaitHandle(
                false,
                EventResetMode.ManualReset,
                mutexName,
                out created);
        }

        #region IStatusAndControl Members
        public WaitHandle CancelHandle { get { return _mreCancel; } }
        public CancelReason CancelReason { get { return CancelReason.UserRequest; } }

        /// <summary>
        /// A zero timeout polls without blocking. Because the event is manual-reset, it stays
        /// cancelled once it is set.
        /// </summary>
        public bool Cancelled { get { return _mreCancel.WaitOne(0, false); } }

        public IWaitAnyResult WaitAny(params WaitHandle[] handles) { throw new NotImplementedException(); }
        public IWaitAnyResult WaitAny(int milliseconds, params WaitHandle[] handles) { throw new NotImplementedException(); }

        #endregion

        #region IStatus Members

        public IStatus Status { get { return this; } }

        public void ClearStatus()
        {
            _lastProgress = 0;
            _lastMessage = string.Empty;
        }

        /// <summary>
        /// Uses the detail's own message and falls back to the exception's message. Output counts
        /// the error, so Main adds no second one.
        /// </summary>
        public void ReportError(ErrorDetail error)
        {
            Program.Output(
                MessageType.ERROR,
                _lastProgress,
                string.IsNullOrEmpty(error.Message) ? error.Error.Message : error.Message
                );
        }

        public void ReportProgress(ProgressDetail progress)
        {
            // Progress is an integer percentage, for example Current 3 and Max 8 give 300/8 = 37.
            // A line is written only when the percentage changes.
            int intProgress = progress.Current * 100 / progress.Max;

            if (intProgress != _lastProgress)
            {
                _lastProgress = intProgress;
                Program.Output(MessageType.STATUS, _lastProgress, _lastMessage);
            }
        }

        public void ReportData(object data) { }

        public void ReportStatus(StatusDetail status)
        {
            // A status line is written only when the text changes, and it carries the last
            // percentage.
            if (_lastMessage != status.Message)
            {
                _lastMessage = status.Message;
                Program.Output(MessageType.STATUS, _lastProgress, _lastMessage);
            }
        }

        #endregion

    }

    internal class ScanProcess
    {
        /// <summary>
        /// Set by Run, then read by ProcessRequest and by the image handler.
        /// </summary>
        private ScanRequest _request;

        /// <summary>
        /// The counter is static and incremented before use, so the first image is numbered 1 and
        /// numbering continues across instances.
        /// </summary>
        private static int __imageIndex;

        public void Run(string[] args)
        {
            ScanRequestNotFoundException.Assert(args.Length > 0);
            ScanRequestNotFoundException.Assert(System.IO.File.Exists(args[0]));

            try
            {
                var path = Path.GetFullPath(args[0]);
                using (TextReader reader = File.OpenText(path))
                    _request = (ScanRequest)ScanRequest.Serializer.Deserialize(reader);
            }
            catch (Exception ex)
            {
                // Any read or deserialization failure is rethrown as this single exception type.
                throw new ScanRequestNotFoundException(ex);
            }

            ProcessRequest();
        }

        private void ProcessRequest()
        {
            Program.Output(MessageType.DEBUG, 0, string.Format("Scan from '{0}' initializing.", _request.ScannerName));

            TwainScanController scanController = new TwainScanController();

            IScanSource iscanSource = null;
            List<IScanSource> availableDevices = new List<IScanSource>(scanController.Devices);
            // ScannerId is used as an index only when the device at that index has the requested
            // name. Otherwise the list is searched by name.
            if (_request.ScannerId >= 0 && _request.ScannerId < availableDevices.Count && availableDevices[_request.ScannerId].Name == _request.ScannerName)
            {
                iscanSource = availableDevices[_request.ScannerId];
            }
            else
            {
                foreach (IScanSource source in availableDevices)
                {
                    if (source.Name == _request.ScannerName)
                    {
                        iscanSource = source;
                        break;
                    }
                    // The names of the devices checked before a match are logged as DEBUG output.
                    Program.Output(MessageType.DEBUG, 0, source.Name);
                }
            }

            ScanConnectFailureException.Assert(iscanSource != null, _request.ScannerName);
            iscanSource.Options.Settings = _request.Settings;

            // The cast requires the chosen source to be a TwainScanner.
            TwainScanner scanner = (TwainScanner)iscanSource;
            IScanTask task = scanner.CreateScan();

            // The handler is attached before Execute, so images that arrive during the scan are
            // saved.
            task.OnImageRecieved += new ImageScannedEventHandler(task_OnImageRecieved);

            IStatusAndControl statusController = new StatusController(_request.MutexName);

            task.Execute(statusController);
        }

        void task_OnImageRecieved(object sender, ImageScannedEventArgs args)
        {
            int index = Interlocked.Increment(ref __imageIndex);
            var fileFormat = System.Drawing.Imaging.ImageFormat.Tiff;
            // With a FileNameFormat of "scan{0}.tif", the first image becomes "scan1.tif" inside
            // OutputDir. It is stored as TIFF whatever the extension.
            var fileName = string.Format(_request.FileNameFormat, index);
            fileName = Path.Combine(_request.OutputDir, fileName);
            args.Image.SaveTo(fileName, fileFormat);
            Program.Output(MessageType.FILE, 0, fileName);
        }
    }
}
