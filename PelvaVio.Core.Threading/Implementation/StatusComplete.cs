namespace PelvaVio.Core.Threading.Implementation
{
    using System;
    using System.Threading;

    using PelvaVio.Core.Threading.Interfaces;

    /// <summary>
    /// Status sink that raises an event for each report of the running task, so a dialog or panel
    /// can show them; RequestAbort asks the task to cancel.
    /// </summary>
    public class StatusComplete : IStatusComplete
    {
        /// <summary>
        /// Manual reset: once set, it stays signaled for every waiter. Nothing here resets it, so
        /// one instance serves one run.
        /// </summary>
        private readonly ManualResetEvent _cancel = new ManualResetEvent(false);
        private CancelReason _reason = CancelReason.None;

        /// <summary>
        /// Each Report method raises its event on the calling thread, so a form's handler must
        /// switch to the UI thread itself.
        /// </summary>
        public event EventHandler<StatusEventArgs> OnStatus;
        public event EventHandler<ProgressEventArgs> OnProgress;
        public event EventHandler<ClearEventArgs> OnClear;
        public event EventHandler<ErrorEventArgs> OnError;
        public event EventHandler<DataDetailEventArgs> OnData;
        public event EventHandler<CompleteEventArgs> OnComplete;

        /// <summary>Signals the task to cancel for the given reason.</summary>
        public void RequestAbort(CancelReason reason)
        {
            // The reason is stored before the handle is set, so a thread woken by CancelHandle
            // reads the new reason.
            _reason = reason;
            _cancel.Set();
        }

        #region IStatusComplete Members

        public void ReportComplete(CompleteDetail details)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a call on null.
            EventHandler<CompleteEventArgs> handler = OnComplete;
            if (handler != null)
                handler(this, new CompleteEventArgs(details));
        }

        public WaitHandle CancelHandle
        {
            get { return _cancel; }
        }

        public CancelReason CancelReason
        {
            get { return _reason; }
        }

        #endregion IStatusComplete Members

        #region IStatus Members

        public void ReportStatus(StatusDetail status)
        {
            EventHandler<StatusEventArgs> handler = OnStatus;
            if (handler != null)
                handler(this, new StatusEventArgs(status));
        }

        public void ReportProgress(ProgressDetail progress)
        {
            EventHandler<ProgressEventArgs> handler = OnProgress;
            if (handler != null)
                handler(this, new ProgressEventArgs(progress));
        }

        public void ClearStatus()
        {
            EventHandler<ClearEventArgs> handler = OnClear;
            if (handler != null)
                handler(this, new ClearEventArgs());
        }

        public void ReportError(ErrorDetail error)
        {
            EventHandler<ErrorEventArgs> handler = OnError;
            if (handler != null)
                handler(this, new ErrorEventArgs(error));
        }

        public void ReportData(object data)
        {
            EventHandler<DataDetailEventArgs> handler = OnData;
            if (handler != null)
                handler(this, new DataDetailEventArgs(data));
        }

        #endregion IStatus Members
    }
}
