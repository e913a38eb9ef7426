/*
 * Task base that also requires derived classes to expose a string Id.
 */
namespace PelvaVio.Core.Status
{
    public abstract class IUniqueTask : ITask
    {
        protected IUniqueTask(string REQUIRED_TaskName, object source) : base(REQUIRED_TaskName, source) { }
        public abstract string Id { get; }
    }
}
