/*
 * Runs a task synchronously. The constructor subscribes to completion before anything starts, so
 * completion cannot be missed. Run starts the task and blocks until it completes or Cancel is
 * called from another thread, and Dispose disposes the task once.
 */
using System;
using System.Threading;

namespace PelvaVio.Core.Status
{
    /// <summary>
    /// Easy adaptor to deal with the async/sync nature of Task.
    /// </summary>
    public class TaskWait : IDisposable
    {
        public TaskWait(ITask task)
        {
            _task = task;
            task.OnCompleted += task_OnCompleted;
        }

        public void Cancel()
        {
            _cancel.Set();
        }

        public void Run()
        {
            ManualResetEvent[] handles = new ManualResetEvent[] { _event, _cancel };

            _task.Start();
            // Index 1 is the cancel handle. The abort is only requested, and Run returns without
            // waiting for the task to stop, so a later Dispose may meet a task that is still
            // Running.
            if (ManualResetEvent.WaitAny(handles) == 1)
            {
                _task.RequestAbort();
            }
        }

        void task_OnCompleted(object sender, TaskCompletedEventArgs args)
        {
            _event.Set();
        }

        ManualResetEvent _event = new ManualResetEvent(false);
        ManualResetEvent _cancel = new ManualResetEvent(false);

        #region IDisposable Members

        public void Dispose()
        {
            if (_task != null)
            {
                _task.Dispose();
                _task = null;
            }
        }

        #endregion

        private ITask _task = null;
    }
}
