/*
 * Wraps a completion status object, forwarding every call to it unchanged, and also routes an
 * error completion to the application's exception handling. ReportError additionally keeps the
 * last error detail it saw.
 */
using System.Threading;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    internal class UploadErrorStatus : IStatusComplete
    {
        private readonly IStatusComplete _statusFinal;
        private ErrorDetail _errorInfo;

        public UploadErrorStatus(IStatusComplete statusFinal)
        {
            _statusFinal = statusFinal;
            _errorInfo = null;
        }

        public WaitHandle CancelHandle
        {
            get { return _statusFinal.CancelHandle; }
        }

        public CancelReason CancelReason
        {
            get { return _statusFinal.CancelReason; }
        }

        public void ReportComplete(CompleteDetail details)
        {
            // The wrapped status receives the completion first, before any error handling runs.
            _statusFinal.ReportComplete(details);

            // Null details and non-error outcomes are only forwarded. When an error completion
            // carries no exception, a general upload-failed message with a new
            // ApplicationException is reported instead.
            if (details != null &&
                details.Success == CompleteStatus.Error)
            {
                if (details.Error != null)
                    Core.ExceptionHandling.Instance.OnError(details.Error);
                else
                    Core.ExceptionHandling.Instance.OnError(Resources.GeneralUploadFailedMessage, new System.ApplicationException());
            }
        }

        public void ClearStatus()
        {
            _statusFinal.ClearStatus();
        }

        public void ReportData(object data)
        {
            _statusFinal.ReportData(data);
        }

        public void ReportError(ErrorDetail error)
        {
            // Remembers the latest error detail, replacing any earlier one.
            _errorInfo = error;
            _statusFinal.ReportError(error);
        }

        public void ReportProgress(ProgressDetail progress)
        {
            _statusFinal.ReportProgress(progress);
        }

        public void ReportStatus(StatusDetail status)
        {
            _statusFinal.ReportStatus(status);
        }
    }
}
