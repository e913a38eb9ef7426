/*
 * Args for a task's OnStarted event, carrying the started task as data; only this assembly can
 * construct them.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Core.Status
{
    public delegate void TaskStartedEventHandler(object sender, TaskStartedEventArgs args);

    public sealed class TaskStartedEventArgs : DataEventArgs<ITask>
    {
        internal TaskStartedEventArgs(ITask t) : base(t) { }
    }
}
