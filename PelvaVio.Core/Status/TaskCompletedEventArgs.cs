/*
 * Serializable args raised by ITask.Complete and read by WaitForComplete; both constructors keep
 * only the success flag, which Success returns.
 */
using System;

namespace PelvaVio.Core.Status
{
    public delegate void TaskCompletedEventHandler(object sender, TaskCompletedEventArgs args);

    [Serializable]
    public sealed class TaskCompletedEventArgs : EventArgs
    {
        public TaskCompletedEventArgs(ITask task, bool success)
        {
            _success = success;
        }

        public TaskCompletedEventArgs(bool success)
        {
            _success = success;
        }

        public bool Success
        {
            get { return _success; }
        }

        private bool _success;
    }
}
