/*
 * A blocking completion sink. Wait may run the supplied task body on the calling thread, passing
 * itself as the status, then blocks until ReportComplete sets the completion event. Cancellation
 * uses a separate event, and the reason is stored before it is set. Status, progress, error and
 * data reports are discarded. Both events are manual-reset, so once set they stay set.
 */
namespace PelvaVio.Core.Threading.Implementation
{
    using System.Threading;

    using PelvaVio.Core.Threading.Interfaces;
    public class WaitOnComplete : IStatusComplete
    {
        private ExecuteTaskDelegate _execute;

        /// <summary>
        /// Signled when this object is complete
        /// </summary>
        private ManualResetEvent _event = new ManualResetEvent(false);

        /// <summary>
        /// Signaled when a cancel is requested
        /// </summary>
        private ManualResetEvent _cancel = new ManualResetEvent(false);

        /// <summary>
        /// cancel reason holder
        /// </summary>
        private CancelReason _reason;

        #region Constructors

        public WaitOnComplete()
        {
        }

        public WaitOnComplete(ExecuteTaskDelegate execute)
        {
            _execute = execute;
        }

        #endregion Constructors

        #region IStatusComplete Members

        public void Wait()
        {
            if (_execute != null)
            {
                // The task runs synchronously. If it reports completion before returning, the wait
                // below returns at once; if it throws, the exception leaves Wait before any
                // waiting.
                _execute(this);
            }

            _event.WaitOne();
        }

        public void ReportComplete(CompleteDetail details)
        {
            // The detail is dropped; only the fact of completion is kept.
            _event.Set();
        }

        #endregion IStatusComplete Members

        #region IStatus Members

        public WaitHandle CancelHandle
        {
            get { return _cancel; }
        }

        public void ReportStatus(StatusDetail status)
        {
        }

        public void ReportProgress(ProgressDetail progress)
        {
        }

        public void ClearStatus()
        {
        }

        public void ReportError(ErrorDetail error)
        {
        }

        public void ReportData(object data)
        {
        }

        public void RequestAbort(CancelReason reason)
        {
            // The reason is stored before the handle is set, so a thread woken by the handle reads
            // the new reason.
            _reason = reason;
            _cancel.Set();
        }

        public CancelReason CancelReason
        {
            get { return _reason; }
        }

        #endregion IStatus Members
    }
}
