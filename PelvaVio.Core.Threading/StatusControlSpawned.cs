/*
 * A completion sink for a subtask run under an existing IStatusAndControl. Status, progress, error
 * and data reports pass through to that control's status, and cancellation comes from its cancel
 * handle. Completion is recorded locally. Wait blocks until the subtask completes or the outer
 * control is cancelled, and it throws OperationCanceledException on cancel. Details stays null
 * until ReportComplete stores one.
 */
namespace PelvaVio.Core.Threading
{
    using System.Threading;

    using PelvaVio.Core.Threading.Interfaces;

    public class StatusControlSpawned : IStatusComplete
    {
        private IStatusAndControl _status;

        private IStatus Status
        {
            get { return _status.Status; }
        }

        private ManualResetEvent _complete = new ManualResetEvent(false);
        private CompleteDetail _details;

        #region Constructors

        public StatusControlSpawned(IStatusAndControl status)
        {
            _status = status;
        }

        #endregion Constructors

        #region Properties

        public CompleteDetail Details
        {
            get
            {
                return _details;
            }
        }

        #endregion Properties

        #region IStatusComplete Members

        /// <summary>
        /// Task is complete
        /// </summary>
        /// <param name="details"></param>
        public void ReportComplete(CompleteDetail details)
        {
            // The detail is stored before the event is set, so a thread released from Wait reads
            // it.
            _details = details;
            _complete.Set();
        }

        #endregion IStatusComplete Members

        #region IStatus Members

        public WaitHandle CancelHandle
        {
            get
            {
                return _status.CancelHandle;
         }
        }

        public CancelReason CancelReason
        {
            get {
                return _status.CancelReason;
            }
        }

        #endregion IStatus Members

        #region Public Methods

        public void Wait()
        {
            // Only the outer cancel handle is watched here, not the queue's shutdown signal.
            WaitHandle[] wait = {CancelHandle, _complete};
            // Cancel sits at index 0. If both handles are signalled, WaitAny returns the lower
            // index, so cancellation wins even after completion and the call throws.
            if (WaitHandle.WaitAny(wait) == 0)
            {
                throw new System.OperationCanceledException();
            }
        }

        public void ReportData(object detail)
        {
            Status.ReportData(detail);
        }

        public void ReportStatus(StatusDetail status)
        {
            Status.ReportStatus(status);
        }

        public void ReportProgress(ProgressDetail progress)
        {
            Status.ReportProgress(progress);
        }

        public void ClearStatus()
        {
            Status.ClearStatus();
        }

        public void ReportError(ErrorDetail error)
        {
            Status.ReportError(error);
        }

        #endregion Public Methods
    }
}
