/*
 * Runs one TWAIN scan for a chosen source and hands each acquired page to subscribers of
 * OnImageRecieved. Execute opens a library instance through TwainScanController, configures the
 * source, hooks three library events and starts acquisition. It then pumps window messages until
 * Twain_ScanCompleted signals _completed. The progress and image handlers rely on _controller,
 * which Execute sets first and clears in its finally block, so any handler firing outside a run
 * returns at once. Dispose releases the library instance and deletes the temporary file made in
 * the constructor.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Vintasoft.Twain;
using BelnoRen;
using BelnoRen.Client;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Scanner.Implementation
{
    /// <summary>
    /// IScanTask is used as a base class here: the constructor chains to its constructor, and
    /// Execute, Dispose and the event are overrides.
    /// </summary>
    internal class TwainScanTask : IScanTask
    {
        /// <summary>
        /// One logger is shared by every instance of the class.
        /// </summary>
        private static ILog Logger = LogManager.GetLogger();

        private TwainScanner _source;
        private TwainScanOptions _options;
        private VSTwain _twain;
        /// <summary>
        /// Path the library writes acquired images to; Path.GetTempFileName creates an empty file
        /// there when the task is built, and Dispose deletes it.
        /// </summary>
        private string _tempFile;
        /// <summary>
        /// Non-null only while Execute runs; the event handlers read null as "no scan in progress".
        /// </summary>
        private IStatusAndControl _controller;

        /// <summary>
        /// Each flag turns on one clean-up step in Twain_ImageAcquired; all start as false.
        /// </summary>
        private bool ShouldDespeckle;
        private bool ShouldDeskew;
        private bool ShouldDetectBorder;

        #region Events

        /// <summary>
        /// Backing delegate for OnImageRecieved, updated only through the lock-free add and remove
        /// accessors below.
        /// </summary>
        ImageScannedEventHandler _imageRecieved;
        public override event ImageScannedEventHandler OnImageRecieved
        {
            add
            {
                // Compare-and-swap loop: a new delegate is built from a snapshot and stored only
                // if the field still holds that snapshot; otherwise CompareExchange returns the
                // newer value and the loop retries with it, so concurrent subscriptions are not
                // lost.
                ImageScannedEventHandler o1 = _imageRecieved;
                ImageScannedEventHandler o2;
                do
                {
                    o2 = o1;
                    ImageScannedEventHandler n = (ImageScannedEventHandler)Delegate.Combine(o2, value);
                    o1 = System.Threading.Interlocked.CompareExchange<ImageScannedEventHandler>(ref _imageRecieved, n, o2);
                }
                while (o1 != o2);
            }
            remove
            {
                // Same retry loop as add, but built with Delegate.Remove; removing a handler that
                // is not subscribed leaves the list as it was.
                ImageScannedEventHandler o1 = _imageRecieved;
                ImageScannedEventHandler o2;
                do
                {
                    o2 = o1;
                    ImageScannedEventHandler n = (ImageScannedEventHandler)Delegate.Remove(o2, value);
                    o1 = System.Threading.Interlocked.CompareExchange<ImageScannedEventHandler>(ref _imageRecieved, n, o2);
                }
                while (o1 != o2);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The base receives a description built from the source, plus the source itself; the
        /// temporary file exists on disk from here until Dispose.
        /// </summary>
        internal TwainScanTask(TwainScanner source, TwainScanOptions options)
            : base(Resources.ScanTaskDesc(source), source)
        {
            this._source = source;
            this._options = options;
            this._tempFile = Path.GetTempFileName();
        }

        /// <summary>
        /// Fallback so the library instance and the temporary file are still released when Dispose
        /// is not called.
        /// </summary>
        ~TwainScanTask()
        {
            Dispose(false);
        }

        #endregion

        #region Properties

        private VSTwain Twain
        {
            get
            {
                return this._twain;
            }

            set
            {
                this._twain = value;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This method does the actual work
        /// </summary>
        public override void Execute(IStatusAndControl control)
        {
            // Stored first so the event handlers can report status and see cancellation during the
            // run.
            this._controller = control;

            // report an initial status
            this._controller.Status.ReportStatus(new StatusDetail(Resources.ScanStarted(this._source)));

            // Execute needs _twain to be empty; it is cleared only by the catch block below and by
            // Dispose.
            ScanInProgressException.Assert(this._twain == null);
            this.Twain = TwainScanController.OpenTwain();

            try
            {
                // configure and open VSTwain
                this.Twain.SourceIndex = this._source.SourceIx;
                // The driver shows no dialog or indicators, so all feedback reaches the user
                // through ProgressChanged and the status reports.
                this.Twain.ShowUI = false;
                this.Twain.ModalUI = true;
                this.Twain.ShowIndicators = false;
                this.Twain.DisableAfterAcquire = true;
                this.Twain.OpenDataSource();

                // A source still in StateNone after OpenDataSource did not open, so this is
                // reported as a connection failure, not as a scan error.
                if (this.Twain.DataSourceState == DataSourceState.StateNone)
                {
                    throw new ScanConnectFailureException(this._source);
                }

                // report any change to the devices state, error we not report yet
                ScanFailedException.Assert(this.Twain.ErrorCode == ErrorCode.NoError, this.Twain.ErrorString);

                Twain.AppProductName = "BelnoRen";
                // Units are set before SetupDevice runs, so the option setup sees inches as the
                // active unit.
                Twain.UnitOfMeasure = UnitOfMeasure.UOM_INCHES;

                // attempt to setup the device
                // - these options are quite device dependent and may not be supported by all
                // devices, so we'll ignore any errors since scanning will normally still work
                // using default settings
                try
                {
                    this._options.SetupDevice(this.Twain);
                }
                catch (Exception ex)
                {
                    Logger.Error("Unable to configure device.", ex);
                }

                // Acquired images go to this task's own temporary file.
                this.Twain.FileName = this._tempFile;
                
                // Subscribed for this run only; Twain_ScanCompleted removes all three handlers
                // again.
                this.Twain.ImageAcquired += new VSTwain.ImageAcquiredEventHandler(Twain_ImageAcquired);
                this.Twain.ProgressChanged += new VSTwain.ProgressChangedEventHandler(Twain_ProgressChanged);
                this.Twain.ScanCompleted += new VSTwain.ScanCompletedEventHandler(Twain_ScanCompleted);

                // start scanning
                // - device progress and state messages will invoke our event handlers as they occur
                this.Twain.Acquire();

                // wait for scanning to complete (or be cancelled)
                while (!this._completed.WaitOne(0, false))
                {
                    // WaitOne(0) only polls, and DoEvents keeps window messages moving on this
                    // thread while it waits, so the loop ends only when ScanCompleted sets
                    // _completed.
                    Application.DoEvents();

                    // Cancellation does not leave the loop; it asks the library to stop and keeps
                    // waiting for ScanCompleted.
                    if (this._controller.Cancelled)
                    {
                        // cancel the transfer any any pending image(s)
                        this.Twain.CancelTransfer = true;
                    }
                }

                // Errors raised during acquisition show up only after completion, so they are
                // checked here, before the source is closed.
                if (this.Twain.ErrorCode != ErrorCode.NoError)
                {
                    Logger.Info(string.Format("Device '{0}' returned error {1}: {2}", this._source.Name, this.Twain.ErrorCode, this.Twain.ErrorString));
                    throw new ScanFailedException(this.Twain.ErrorString);
                }

                // close the device and shutdown the library
                this.Twain.CloseDataSource();
            }
            catch (Exception ex)
            {
                // Generic message used unless the exception or the library gives a more specific
                // one.
                string err = Resources.ScanFailed;

                if (ex is BelnoRenException)
                {
                    // our code explicitely stated this failure
                    err = ex.Message;
                }
                else if (this.Twain.ErrorCode != ErrorCode.NoError)
                {
                    // this is a scanner error
                    if (!string.IsNullOrEmpty(this.Twain.ErrorString))
                    {
                        err = this.Twain.ErrorString;
                    }

                    Logger.Info(string.Format("Device '{0}' returned error {1}: {2}", this._source.Name, this.Twain.ErrorCode, err));
                }

                // Every failure is logged and reported to the controller before being rethrown as
                // a ScanFailedException carrying the chosen message.
                Logger.Error(err, ex);
                this._controller.Status.ReportError(new ErrorDetail(err, ex));

                // don't close the driver, if an error occurred the driver will close itself
                this.Twain = null;

                throw new ScanFailedException(err);
            }
            finally
            {
                // Clearing the controller turns any late library events into no-ops.
                this._controller = null;
            }
        }

        private void Twain_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // events can trigger at odd times
            if (this._controller == null)
            {
                return;
            }

            if (this._controller.Cancelled)
            {
                // cancel the transfer any any pending image(s)
                this.Twain.CancelTransfer = true;
                return;
            }

            // Progress is always on a 0 to 100 scale; the cast drops any fractional part of
            // PercentComplete.
            this._controller.Status.ReportProgress(new ProgressDetail(0, 100, (int)e.PercentComplete));

            // Only these five actions change the status text; any other action updates progress
            // alone.
            if (e.Action == Vintasoft.Twain.Action.ACTION_TRANSFERRING_IMAGE)
            {
                this._controller.Status.ReportStatus(new StatusDetail(Resources.Scanning));
            }
            else if (e.Action == Vintasoft.Twain.Action.ACTION_DESKEWING)
            {
                this._controller.Status.ReportStatus(new StatusDetail(Resources.Deskewing));
            }
            else if (e.Action == Vintasoft.Twain.Action.ACTION_DESPECKLING)
            {
                this._controller.Status.ReportStatus(new StatusDetail(Resources.Despeckling));
            }
            else if (e.Action == Vintasoft.Twain.Action.ACTION_DETECTING_BOUNDS)
            {
                this._controller.Status.ReportStatus(new StatusDetail(Resources.DetectingBorder));
            }
            else if (e.Action == Vintasoft.Twain.Action.ACTION_ROTATING)
            {
                this._controller.Status.ReportStatus(new StatusDetail(Resources.Rotating));
            }
        }

        private void Twain_ImageAcquired(object sender, EventArgs e)
        {
            // events can trigger at odd times
            if (this._controller == null)
            {
                return;
            }

            if (this._controller.Cancelled)
            {
                // cancel the transfer any any pending image(s)
                this.Twain.CancelTransfer = true;
                return;
            }

            // The newest image is the last one held: with NumImages equal to 3, index is 2.
            int index = this.Twain.NumImages - 1;

            // do despeckle, deskew, and detect borders, this can have different results depending upon the options are carried out and in what order

            if (this.ShouldDespeckle)
            {
                // Each clean-up step has its own try, so a failing step is logged and the later
                // steps and the delivery to listeners still run.
                try
                {
                    this.Twain.DespeckleImage(index, 8, 25, 30, 400);
                }
                catch (Exception ex)
                {
                    Logger.Info(string.Format("Device '{0}' returned error: {1}", this._source.Name, ex.Message));
                }
            }

            if (this.ShouldDeskew)
            {
                try
                {
                    this.Twain.DeskewImage(index, BorderColor.AutoDetect, 1, 1);
                }
                catch (Exception ex)
                {
                    Logger.Info(string.Format("Device '{0}' returned error: {1}", this._source.Name, ex.Message));
                }
            }

            if (ShouldDetectBorder)
            {
                try
                {
                    this.Twain.DetectImageBorder(index, 5, 5, 5);
                }
                catch (Exception ex)
                {
                    Logger.Info(string.Format("Device '{0}' returned error: {1}", this._source.Name, ex.Message));
                }
            }
            // The wrapper is disposed as soon as the event returns, so subscribers must copy what
            // they need during the call.
            using (var img = new TwainScannedImage(Twain, index))
                _imageRecieved(this, new ImageScannedEventArgs(img));
        }

        /// <summary>
        /// Starts unsignaled; Twain_ScanCompleted sets it to release the wait loop in Execute.
        /// </summary>
        ManualResetEvent _completed = new ManualResetEvent(false);
        private void Twain_ScanCompleted(object sender, EventArgs e)
        {
            try
            {
                // events can trigger at odd times
                if (this._controller != null)
                {
                    if (!this._controller.Cancelled)
                    {
                        this._controller.Status.ReportProgress(new ProgressDetail(0, 100, 100));
                        this._controller.Status.ReportStatus(new StatusDetail(Resources.ScanCompleted));
                    }
                }
            }
            finally
            {
                // Set in finally so Execute stops waiting even if status reporting throws.
                this._completed.Set();

                if (this.Twain != null)
                {
                    // New delegate instances still remove the earlier subscriptions, because
                    // delegate equality compares target and method.
                    this.Twain.ImageAcquired -= new VSTwain.ImageAcquiredEventHandler(this.Twain_ImageAcquired);
                    this.Twain.ProgressChanged -= new VSTwain.ProgressChangedEventHandler(this.Twain_ProgressChanged);
                    this.Twain.ScanCompleted -= new VSTwain.ScanCompletedEventHandler(this.Twain_ScanCompleted);
                }
            }
        }

        public override void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Library errors on dispose are logged, not thrown, and failed file deletes are ignored;
        /// _twain is nulled and File.Exists is checked, so later calls do nothing more.
        /// </summary>
        protected virtual void Dispose(bool isDisposed)
        {
            if (_twain != null)
            {
                try
                {
                    _twain.Dispose();
                }
                catch (Exception ex)
                {
                    Logger.Error("Twain Api Disposed", ex);
                }
            }
            _twain = null;
            if (this._tempFile != null && File.Exists(this._tempFile))
            {
                try
                {
                    File.Delete(this._tempFile);
                }
                catch { }
            }
        }

        #endregion

    }
}
