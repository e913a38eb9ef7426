/*
 * Starts a task and blocks the caller until the task completes or Cancel is called, asking the
 * task to abort on cancel.
 */
#region "Using Directives"

using System;
using System.Threading;
using PelvaVio.Core.Status;

#endregion

namespace PelvaVio.Core.Status
{
    public class TaskWait : IDisposable
    {
        #region "Members"

        private ITask _task;
        private ManualResetEvent _event = new ManualResetEvent(false);
        /// <summary>
        /// Set by Cancel; at index 1 in Run's handle array, so a WaitAny result of 1 means
        /// cancellation.
        /// </summary>
        private ManualResetEvent _cancel = new ManualResetEvent(false);

        #endregion

        #region "Constructor"

        public TaskWait(ITask task)
        {
            _task = task;
            task.OnCompleted += task_OnCompleted;
        }

        #endregion

        #region "Methods"

        public void Cancel ()
        {
            _cancel.Set ();
        }

        public void Run()
        {
            WaitHandle[] handles = new WaitHandle[] { _event, _cancel };
            _task.Start();
            // If both handles are set, WaitAny returns the lowest index, so completion wins over
            // cancellation.
            if (WaitHandle.WaitAny(handles) == 1)
                _task.RequestAbort();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (_task != null)
            {
                // ITask.Dispose asserts the task is not Running, so this throws if the task is
                // still running.
                _task.Dispose();
                _task = null;
            }
        }

        #endregion

        #region "Event Handlers"

        void task_OnCompleted(object sender, TaskCompletedEventArgs args)
        {
            _event.Set();
        }

        #endregion
    }
}
