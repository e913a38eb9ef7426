/*
 * Runs one scan by launching a separate scanner executable, passing it a serialized ScanRequest in
 * a managed temp directory, and reading its standard output line by line. Each output line is
 * tab-separated as kind, progress and escaped text. STATUS and ERROR lines go to the caller's
 * status sink, and FILE lines are wrapped as ScannedImage and handed to the image callback.
 * Execute blocks until the child exits or the caller cancels, waits up to a minute for the end of
 * output, then requires exit code 0 and at least one received image. The output callback runs on
 * another thread and shares _control, _errorCount, _imageCount and both events with Execute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Core;
using BelnoRen;
using BelnoRen.Client;    
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Scanner.Implementation
{
    /// <summary>
    /// Use one instance per Execute call: _exited and _consoleComplete are never reset, so a second
    /// call would find them already set.
    /// </summary>
    class OutOfProcScan : ICommandWithStatus, IDisposable
    {
        /// <summary>
        /// Owns a file written by the child process; SaveTo copies the bytes unchanged whatever
        /// format is passed, and disposing deletes the file.
        /// </summary>
        class ScannedImage : IScannedImage
        {
            private string _file;

            public ScannedImage(string file)
            {
                _file = file;
            }

            public void SaveTo(string file, ImageFormat format)
            {
                File.Copy(_file, file, true);
            }

            /// <summary>
            /// Delete errors are swallowed, so disposing twice or after the file is gone has no
            /// effect.
            /// </summary>
            void IDisposable.Dispose()
            {
                try
                {
                    File.Delete(_file);
                }
                catch { }
            }

            /// <summary>
            /// Writes every frame of every frame dimension to its own BMP temp file, lazily as the
            /// caller iterates; the source image stays open until iteration ends, and the caller
            /// owns each returned image.
            /// </summary>
            public IEnumerable<ScannedImage> InvertPages()
            {
                using (var image = System.Drawing.Image.FromFile(_file))
                    foreach (Guid uid in image.FrameDimensionsList)
                    {
                        FrameDimension fd = new FrameDimension(uid);
                        int frameCount = image.GetFrameCount(fd);
                        for (int i = 0; i < frameCount; ++i)
                        {
                            image.SelectActiveFrame(fd, i);

                            // GetTempFileName creates an empty .tmp file; it is deleted and only
                            // its name is reused with a .bmp extension.
                            var file = Path.GetTempFileName();
                            File.Delete(file);
                            file = Path.ChangeExtension(file, ".bmp");
                            image.Save(file, ImageFormat.Bmp);
                            yield return new ScannedImage(file);
                        }
                    }
            }
        }
    
        private static ILog Logger = LogManager.GetLogger();
    
        private IScanSource _source;
        private int _imageCount;
        private int _errorCount;
        private IStatusAndControl _control;
        private ImageScannedEventHandler _onImageReceived;
        private Process _process;
        private ManualResetEvent _exited = new ManualResetEvent(false);
        private ManualResetEvent _consoleComplete = new ManualResetEvent(false);

        public OutOfProcScan(IScanSource source, ImageScannedEventHandler imageReceived)
        {
            _source = source;
            _onImageReceived = imageReceived;
        }

        /// <summary>
        /// Blocks the calling thread; _source must be a TwainScanner, because the cast below would
        /// otherwise throw, and that failure is reported as a scan failure.
        /// </summary>
        public void Execute(IStatusAndControl control)
        {
            var request = new ScanRequest();

            _control = control;
            try
            {
                using (var temp = ServiceManager.Get<IManagedTempFileService>().CreateDirectory())
                {
                    var reqfile = Path.Combine(temp.Directory, "request.xml");

                    request.ScannerName = _source.Name;
                    request.ScannerId = ((TwainScanner)_source).SourceIx;    //the only implementation.
                    request.OutputDir = temp.Directory;
                    // A fresh name per scan; the finally block signals an event with this name
                    // when the child is still running.
                    request.MutexName = "SVScan-" + PelvaVio.Core.Utils.UniqueId.New();
                    // ImageFormat.Tiff prints as "Tiff", so the child receives "img{0}.Tiff".
                    request.FileNameFormat = "img{0}." + ImageFormat.Tiff;

                    _source.Options.IsLoggingEnabled = true;
                    _source.Options.LogFilePath = Path.Combine(ClientConstants.LogDirectory, "VintaSoft.Twain.Log");
                    request.Settings = _source.Options.Settings;

                    using (TextWriter writer = File.CreateText(reqfile))
                        ScanRequest.Serializer.Serialize(writer, request);

                    var command = Path.Combine(Runtime.BaseDirectory, "PelvaVio.Client.Scanner.Process.exe");

                    //Start the process
                    _process = new Process();
                    // Only this object's StartInfo is used: Process.Start(psi) returns a separate
                    // Process that replaces it in _process.
                    var psi = _process.StartInfo;
                    psi.FileName = command;
                    // Quoted so a temp path containing spaces reaches the child as one argument.
                    psi.Arguments = string.Format("\"{0}\"", reqfile);
                    psi.CreateNoWindow = true;
                    psi.UseShellExecute = false;
                    psi.ErrorDialog = false;
                    // Redirection requires UseShellExecute false and feeds p_OutputDataReceived
                    // once BeginOutputReadLine starts the asynchronous reads.
                    psi.RedirectStandardOutput = true;
                    psi.WorkingDirectory = Runtime.BaseDirectory;
                
                    Logger.DebugFormat("Starting scan process: {0}", psi.FileName);

                    _process = Process.Start(psi);
                    Logger.DebugFormat("Scanning process started for scanner: {0}", _source.Name);

                    _process.Exited += _process_Exited;
                    _process.EnableRaisingEvents = true;
                    _process.OutputDataReceived += p_OutputDataReceived;
                    _process.BeginOutputReadLine();

                    //Handle the case where the process has already exited, 
                    //event never gets raised then...
                    if (_process.HasExited)
                        _exited.Set();

                    WaitHandle[] handles = { control.CancelHandle, _exited };
                    // Returns on either cancellation or process exit; Cancelled is checked
                    // afterwards rather than the returned index.
                    WaitHandle.WaitAny(handles);

                    if (control.Cancelled)
                        throw new OperationCanceledException();

                    // The one-minute timeout result is ignored, so a child whose output never
                    // closes only delays the exit checks.
                    _consoleComplete.WaitOne(new TimeSpan(0, 1, 0), false);

                    Logger.DebugFormat("Scanning process exited({0}) for scanner: {1}", _process.ExitCode, _source.Name);
                    ScanFailedException.Assert(_process.HasExited && _process.ExitCode == 0, Resources.ScanFailed);
                    ScanNoImageException.Assert(_imageCount > 0);
                }
            }
            catch (BelnoRenException e)
            {
                // If the child already sent an ERROR line, or the user cancelled, no second error
                // is reported; the exception is always rethrown.
                if (_errorCount == 0 && !_control.Cancelled)
                    control.Status.ReportError(new ErrorDetail(e));
                throw;
            }
            catch (ThreadAbortException)
            {
                // Aborts and cancellations are rethrown without reporting an error.
                throw;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                if (_errorCount == 0 && !_control.Cancelled)
                    control.Status.ReportError(new ErrorDetail(Resources.ScanFailed, e));
                throw;
            }
            finally
            {
                // Clearing _control makes any later output lines be ignored by the callback.
                _control = null;

                // Reached after a cancel or an exception while the child is still running; the
                // child receives the event name in its request file.
                if ((_process != null) && !_process.HasExited)
                {
                    bool created;
                    var signal = new EventWaitHandle(false, EventResetMode.ManualReset, request.MutexName, out created);
                    signal.Set();
                }
            }
        }

        void _process_Exited(object sender, EventArgs e)
        {
            _exited.Set();
        }

        /// <summary>
        /// Runs on a process-output thread; _control is copied once so the finally block in Execute
        /// clearing it cannot break a line halfway through.
        /// </summary>
        void p_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            var control = _control;
            if (e == null || control == null || control.Cancelled)
                return;
        
            if (e.Data == null)
            {
                _consoleComplete.Set();
                return;
            }

            // A limit of 3 keeps any tabs in the text part; "STATUS\t40\tWarming%20up" gives
            // progress 40 and text "Warming up".
            string[] parts = e.Data.Split(new[] { '\t' }, 3);
            if (parts.Length != 3)
                return;

            int progress = 0;
            // A non-numeric progress field leaves progress at 0.
            int.TryParse(parts[1], out progress);
            parts[2] = Uri.UnescapeDataString(parts[2]);
            
            // Case-insensitive kinds; unknown kinds and lines without exactly three parts are
            // dropped.
            switch (parts[0].ToUpper())
            {
                case "DEBUG":
                    Logger.DebugFormat("{0}: {1}", _source, parts[2]);
                    break;
                case "STATUS":
                    Logger.DebugFormat("{0}: Status {1}% complete, {2}", _source, progress, parts[2]);
                    control.Status.ReportProgress(new ProgressDetail(0, 100, progress));
                    control.Status.ReportStatus(new StatusDetail(parts[2]));
                    break;
                case "ERROR":
                    Logger.DebugFormat("{0}: Error Message = {1}", _source, parts[2]);
                    control.Status.ReportError(new ErrorDetail(parts[2]));
                    // Interlocked because Execute reads _errorCount on another thread to decide
                    // whether to report its own error.
                    Interlocked.Increment(ref _errorCount);
                    break;
                case "FILE":

                    Logger.DebugFormat("{0}: Recieved file {1} = {2}", _source, _imageCount, parts[2]);
                    _imageCount++;

                    // The using deletes the file as soon as the callback returns, so handlers must
                    // save or copy it before returning.
                    if (_onImageReceived != null && File.Exists(parts[2]))
                        using (ScannedImage file = new ScannedImage(parts[2]))
                        {
                            OnImageReceived(_source, new ImageScannedEventArgs(file));
                        }
                    break;
            }
        }

        /// <summary>
        /// For black-and-white scans with InvertBlackAndWhite set, each frame is delivered as a
        /// separate BMP image instead of the original file. Any exception falls back to delivering
        /// the original, even if some frames were already delivered.
        /// </summary>
        private void OnImageReceived(object sender, ImageScannedEventArgs e)
        {
            var handler = _onImageReceived;
            if (handler != null)
            {
                try
                {
                    var s = e.Image as ScannedImage;
                    if (s != null
                        && _source.Options.InvertBlackAndWhite 
                        && _source.Options.PixelType == PixelType.BW)
                    {
                        foreach (var image in s.InvertPages())
                            handler(sender, new ImageScannedEventArgs(image));
                        // Deletes the original and returns, skipping the normal delivery; the
                        // caller's using then disposes it again, which does nothing.
                        using (s)
                            return;
                    }
                }
                catch { } //on failure, use normal...

                handler(sender, e);
            }
        }

        public void Dispose()
        {
            
        }
    }
}
