#region Using Directives

using System;
using BelnoRen.Shared;
using PelvaVio;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Queues;

#endregion

namespace PelvaVio.Core.Status
{
    #region TaskCreatedEventArgs Definition

    /// <summary>
    /// Event Arguments for a TaskCreatedEvent.
    /// </summary>
    public sealed class TaskCreatedEventArgs : DataEventArgs<ITask>
    {
        internal TaskCreatedEventArgs(ITask t) : base(t)
        {
        }
    }

    #endregion

    #region TaskStartedEventArgs

    /// <summary>
    /// Event Arguments for a TaskStartedEvent.
    /// </summary>
    public sealed class TaskStartedEventArgs : DataEventArgs<ITask>
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly, such as ITask.Start, raises
        /// these args.
        /// </summary>
        internal TaskStartedEventArgs(ITask t) : base(t)
        {
        }
    }

    #endregion

    #region TaskCompletedEventArgs Defintion

    /// <summary>
    /// Event Arguments for a TaskCompletedEvent.
    /// </summary>
    [Serializable]
    public sealed class TaskCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Status of the Task after completion, whether it was successful or not. True is success
        /// false is not success.
        /// </summary>
        private bool _success;

        /// <summary>
        /// Constructor for a TaskCompletedEventArgs.
        /// </summary>
        /// <param name="task">The completed task.</param>
        /// <param name="success">Whether the task succeeded.</param>
        public TaskCompletedEventArgs(ITask task, bool success)
        {
            // Only the success flag is kept. The task argument is not stored.
            _success = success;
        }


        /// <summary>
        /// Constructor for a TaskCompletedEventArgs.
        /// </summary>
        /// <param name="success">Whether the task succeeded.</param>
        public TaskCompletedEventArgs(bool success)
        {
            _success = success;
        }

        /// <summary>
        /// Gets the success of a task after completion.
        /// </summary>
        public bool Success
        {
            get { return _success; }
        }
    }

    #endregion

    #region Task Delegates

    /// <summary>
    /// Function to be called after Task is created delegate.
    /// </summary>
    public delegate void TaskCreatedEventHandler(object sender, TaskCreatedEventArgs args);

    /// <summary>
    /// Function to be called after Task begins running delegate.
    /// </summary>
    public delegate void TaskStartedEventHandler(object sender, TaskStartedEventArgs args);

    /// <summary>
    /// Function to be called after Task is completed delegate.
    /// </summary>
    public delegate void TaskCompletedEventHandler(object sender, TaskCompletedEventArgs args);

    #endregion
}
