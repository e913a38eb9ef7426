namespace PelvaVio.Core.Threading
{
    using System.Threading;

    using PelvaVio.Core.Threading.Interfaces;

    /// <summary>
    /// Routes status alerts from one status to another
    /// </summary>
    public class StatusRouter : IStatusComplete
    {
        /// <summary>
        /// Status recipient
        /// </summary>
        private IStatusComplete _status;

        /// <summary>
        /// Complete event
        /// </summary>
        private ManualResetEvent _complete = new ManualResetEvent(false);

        #region Constructors

        /// <summary>
        /// Constructor that requires a status change recipient
        /// </summary>
        /// <param name="status">Recipient of status events</param>
        public StatusRouter(IStatusComplete status)
        {
            // The recipient is used on every call, so a null value fails only when the first
            // report or cancel lookup is made.
            _status = status;
        }

        #endregion Constructors

        #region IStatusComplete Members

        /// <summary>
        /// Task is complete
        /// </summary>
        /// <param name="details"></param>
        public void ReportComplete(CompleteDetail details)
        {
            // Completion is not forwarded, so the recipient never sees it, and the details are
            // dropped. Nothing in this class waits on the event.
            _complete.Set();
        }

        #endregion IStatusComplete Members

        #region IStatus Members

        /// <summary>
        /// Routed cancel handle
        /// </summary>
        public WaitHandle CancelHandle
        {
            // Cancel comes from the recipient, so cancelling the recipient is also seen by code
            // holding this router.
            get { return _status.CancelHandle; }
        }

        public CancelReason CancelReason
        {
            get { return _status.CancelReason; }
        }

        #endregion IStatus Members

        #region Public Methods

        /// <summary>
        /// Route data event
        /// </summary>
        /// <param name="detail"></param>
        public void ReportData(object detail)
        {
            ((IStatus)_status).ReportData(detail);
        }

        /// <summary>
        /// Route status event
        /// </summary>
        /// <param name="status"></param>
        public void ReportStatus(StatusDetail status)
        {
            ((IStatus)_status).ReportStatus(status);
        }

        /// <summary>
        /// Route progress event
        /// </summary>
        /// <param name="progress"></param>
        public void ReportProgress(ProgressDetail progress)
        {
            ((IStatus)_status).ReportProgress(progress);
        }

        /// <summary>
        /// Route clear status event
        /// </summary>
        public void ClearStatus()
        {
            ((IStatus)_status).ClearStatus();
        }

        /// <summary>
        /// Route error status event
        /// </summary>
        /// <param name="error"></param>
        public void ReportError(ErrorDetail error)
        {
            ((IStatus)_status).ReportError(error);
        }

        #endregion Public Methods
    }
}
