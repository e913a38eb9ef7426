/*
 * Args for the static task-created notification, carrying the new task as data; only this assembly
 * can construct them.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Core.Status
{
    public delegate void TaskCreatedEventHandler(object sender, TaskCreatedEventArgs args);

    public sealed class TaskCreatedEventArgs : DataEventArgs<ITask>
    {
        internal TaskCreatedEventArgs(ITask t) : base(t) { }
    }
}
