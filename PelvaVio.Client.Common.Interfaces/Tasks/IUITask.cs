/*
 * Abstract base for UI tasks that holds the IUITaskContext it was created with and routes abort
 * requests to the subclass's Cancel.
 */
using PelvaVio.Core.Status;
using BelnoRen;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    public abstract class IUITask : ITask
    {
        private readonly IUITaskContext _context;
        protected IUITask(string taskName, IUITaskContext context, object sender)
            : base(taskName, sender)
        {
            _context = context;
        }

        public IUITaskContext Context
        {
            get { return _context; }
        }

        /// <summary>
        /// requesting an abort utilizes Cancel.
        /// </summary>
        public override void RequestAbort()
        {
            // The bool returned by Cancel is discarded because RequestAbort returns nothing.
            Cancel();
        }

        public abstract void Focus();

        public abstract bool Cancel();

        /// <summary>
        /// Returns false by default, declining any further context; subclasses override this to
        /// accept one.
        /// </summary>
        public virtual bool Dispatch(IUITaskContext context)
        {
            // we are not yet built to handle it.
            return false;
        }
    }
}
