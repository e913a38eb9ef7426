/*
 * Base for producer-consumer queues that accept status-reporting commands. Enqueue wraps each
 * command with the caller's status and the pool's shutdown state, then places the wrapper on the
 * inherited queue. Both constructors end up setting a 30-second shutdown timeout.
 */
namespace PelvaVio.Core.Threading.Implementation
{
    using System;

    using PelvaVio.Core.Queues;
    using PelvaVio.Core.Threading.Interfaces;

    /// <summary>
    /// Thread Pool Base
    /// </summary>
    public abstract class PCQueueBase : BasePCQueue, IDisposable
    {
        #region Constructors

        protected PCQueueBase(int minThreads, int maxThreads)
            : this(minThreads, maxThreads, null)
        {
        }

        protected PCQueueBase(int minThreads, int maxThreads, string threadName)
            : base(minThreads, maxThreads, threadName)
        {
            _shutdownTimeout = new TimeSpan(0, 0, 30);
        }

        #endregion Constructors

        #region Public Methods

        public virtual void Enqueue(IStatusComplete status,
                                    ICommandWithStatus command)
        {
            // _pool is passed as the shutdown state, so a command's WaitAny and Cancelled also
            // react to pool shutdown, not just to the caller's cancel.
            CommandWraper wraper = new CommandWraper(new StatusAndControlComplete(status, _pool),
                                                     command);
            _queue.Enqueue(wraper);
        }

        #endregion Public Methods
    }
}
