namespace PelvaVio.Core.Threading.Implementation
{
    using System.Threading;

    using PelvaVio.Core.Queues;
    using PelvaVio.Core.Threading.Interfaces;

    public class StatusAndControl : IStatusAndControl
    {
        private IStatusComplete _status;
        private IShutdownState _state;

        public StatusAndControl(IStatusComplete status,
                                IShutdownState state)
        {
            _status = status;
            _state = state;
        }

        #region IStatusAndControl Members

        /// <summary>
        /// Cancel handle
        /// </summary>
        public WaitHandle CancelHandle
        {
            get { return _status.CancelHandle; }
        }

        public IStatus Status
        {
            get { return _status; }
        }

        public bool Cancelled
        {
            // A zero timeout polls without blocking; true when either shutdown or cancel is
            // signalled, since no extra handles are added.
            get { return !(WaitHandle.WaitAny(MakeArray(), 0, false) == WaitHandle.WaitTimeout); }
        }

        public CancelReason CancelReason
        {
            get { return _status.CancelReason; }
        }

        public IWaitAnyResult WaitAny(int milliseconds, params WaitHandle[] handles)
        {
            return new WaitAnyResult(MakeArray(handles), milliseconds);
        }

        public IWaitAnyResult WaitAny(params WaitHandle[] handles)
        {
            return new WaitAnyResult(MakeArray(handles));
        }

        #endregion IStatusAndControl Members

        #region Private Methods

        /// <summary>
        /// Builds the handle list with shutdown at index 0 and cancel at index 1, then the caller's
        /// handles from index 2. For example, 3 caller handles give an array of 5, and the caller's
        /// first handle is reported as offset 0.
        /// </summary>
        private WaitHandle[] MakeArray(params WaitHandle[] array)
        {
            WaitHandle[] wait;
            wait = new WaitHandle[array.Length + 2];
            if (array.Length != 0)
            {
                System.Array.Copy(array, 0, wait, 2, array.Length);
            }

            wait[0] = _state.ShutdownSignal;
            wait[1] = _status.CancelHandle;

            return wait;
        }

        #endregion Private Methods
    }
}
