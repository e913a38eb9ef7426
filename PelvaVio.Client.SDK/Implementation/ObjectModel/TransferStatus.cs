/*
 * Adapts an IProgressMonitor to the IStatusComplete interface used by queue tasks. Progress and
 * status text are forwarded as they arrive, and the monitor's Complete is called at most once,
 * either from ReportComplete or, if that never happened, from Dispose as an error. Exceptions
 * thrown by the monitor are logged and swallowed.
 */
using System;
using System.Threading;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
    internal class TransferStatus : IStatusComplete, IDisposable
    {
        #region Fields
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Set on the first completion so that later ReportComplete or Dispose calls do not reach
        /// the monitor again.
        /// </summary>
        private bool _completed;
        private int _lastPercent;
        private string _errorText;
        private string _statusText;
        private readonly IProgressMonitor _progress;
        private readonly ManualResetEvent _mreCancel;
        #endregion
        #region Constructors
        public TransferStatus(IProgressMonitor progress)
        {
            _mreCancel = new ManualResetEvent(false);
            _completed = false;
            _lastPercent = 0;
            _errorText = null;
            _statusText = string.Empty;

            // A null monitor is replaced, so _progress is never null later.
            _progress = progress ?? new SilentProgressMonitor();
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            // Dispose after a successful ReportComplete does nothing; without one, the monitor is
            // completed as an error.
            Complete(false);
        }
        #endregion

        private void Complete(bool success)
        {
            try
            {
                if (!_completed)
                {
                    _completed = true;
                    // The error text from ReportError takes precedence over the last status text.
                    _progress.Complete(success ? OperationStatus.OperationComplete : OperationStatus.OperationError, _errorText ?? _statusText);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #region IStatusComplete Implementation

        public void ReportError(ErrorDetail error)
        {
            _errorText = error.Message;
        }

        public void ReportComplete(CompleteDetail details)
        {
            Complete(details.Success == CompleteStatus.Success);
        }

        /// <summary>
        /// Nothing in this class sets this event, so its state stays unset unless other code
        /// signals it.
        /// </summary>
        public WaitHandle CancelHandle
        {
            get
            {
                return _mreCancel;
            }
        }

        public CancelReason CancelReason { get { return CancelReason.App; } }

        public void ClearStatus()
        {
            // Do Nothing. No Need to implement at this time. (nothing implements Clear)
        }

        public void ReportData(object data)
        {
            // Do Nothing.  The SDK does not support this.
        }

        public void ReportProgress(ProgressDetail progress)
        {
            try
            {
                // With Min 0, Max 200 and Current 50, this gives 50*100/200 = 25. Taking the
                // maximum with the previous value keeps the percent from moving backwards, and it
                // is capped at 100, while a range with Max at or below Min resets it to 0.
                _lastPercent = progress.Max <= progress.Min ? 0 : Math.Min(100, Math.Max(_lastPercent, (progress.Current * 100) / (progress.Max - progress.Min)));
                _progress.SetProgress(_lastPercent, _statusText);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public void ReportStatus(StatusDetail status)
        {
            try
            {
                // The text is kept so later progress updates and the final Complete message reuse
                // it.
                _statusText = status.Message;
                _progress.SetProgress(_lastPercent, _statusText);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        #endregion
    }
}
