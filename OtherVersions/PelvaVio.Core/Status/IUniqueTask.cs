#region Using Directives

using System.Windows;
using PelvaVio;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Status;

#endregion

namespace PelvaVio.Core.Status
{
    #region IUniqueTask Definition

    /// <summary>
    /// I task is used to describe a unique task that runs on a currentUser in BelnoRen, specifically
    /// for commands.  It outlines when the task is completed, when it starts, and how to get the status
    /// of task. Base abstract class for Task-based BelnoRen objects LoadTasks.
    /// </summary>
    public abstract class IUniqueTask : ITask
    {
        #region Constructors

        /// <summary>
        /// Constructor for an IUniqueTask.
        /// </summary>
        /// <param name="REQUIRED_TaskName">Name for the Task class.</param>
        /// <param name="source">Sender for StatusEvents.</param>
        protected IUniqueTask(string REQUIRED_TaskName, object source)
            : base(REQUIRED_TaskName, source)
        {
        }

        #endregion

        #region Data Properties

        /// <summary>
        /// Gets the unique identifier of the task.
        /// </summary>
        public abstract string Id { get; }

        #endregion
    }

    #endregion
}
