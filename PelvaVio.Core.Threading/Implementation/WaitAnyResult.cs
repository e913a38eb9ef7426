/*
 * Runs WaitHandle.WaitAny at construction and reads the signalled index using StatusAndControl's
 * layout: 0 is queue shutdown, 1 is command cancel, and 2 onward are the caller's handles.
 */
namespace PelvaVio.Core.Threading.Implementation
{
    using System.Threading;

    using PelvaVio.Core.Threading.Interfaces;

    internal class WaitAnyResult : IWaitAnyResult
    {
        private const int QUEUE_CANCEL = 0;
        private const int COMMAND_CANCEL = 1;

        private int _index = -1;

        internal WaitAnyResult(WaitHandle[] array, int milliseconds)
        {
            _index = WaitHandle.WaitAny(array, milliseconds, false);
        }

        internal WaitAnyResult(WaitHandle[] array)
        {
            _index = WaitHandle.WaitAny(array);
        }

        #region IWaitAnyResult Members

        public bool WaitAbandonded
        {
            // True only when the timed wait runs out; the untimed overload waits indefinitely and
            // so never sets this.
            get { return _index == WaitHandle.WaitTimeout; }
        }

        public bool Cancel
        {
            get { return CancelQueue || CancelCommand; }
        }

        public bool CancelQueue
        {
            get { return QUEUE_CANCEL == _index; }
        }

        public bool CancelCommand
        {
            get { return COMMAND_CANCEL == _index; }
        }

        public int WaitOffset
        {
            // Index 4 gives offset 2, the caller's third handle. Offset means nothing on a timeout
            // or cancel; a cancel yields -2 or -1.
            get { return _index - 2; }
        }

        #endregion IWaitAnyResult Members
    }
}
