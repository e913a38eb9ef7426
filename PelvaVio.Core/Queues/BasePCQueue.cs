using System;
using System.Collections.Generic;
using System.Threading;

namespace PelvaVio.Core.Queues
{
	/// <summary>
	/// A base class for producer consumer queue implementations
	/// </summary>
	public abstract class BasePCQueue : IDisposable
	{
        /// <summary>
        /// Queue that manages worker thread callbacks for various events.
        /// </summary>
        protected readonly ProducerConsumer _queue;

        /// <summary>
        /// A configurable pool of worker threads that are used by the Queue
        /// </summary>
        protected readonly PCThreadPool _pool;

        /// <summary>
        /// The time to wait for the Queue thread pool to shut down.
        /// </summary>
        protected TimeSpan _shutdownTimeout = new TimeSpan(0,1,0);

        /// <summary>
        /// Sets up a PC queue will a minimum and maximum thread count
        /// Each thread in the pool is STA for UI implementations
        /// </summary>
        /// <param name="minThreads"></param>
        /// <param name="maxThreads"></param>
        protected BasePCQueue(int minThreads, int maxThreads)
			: this(minThreads, maxThreads, null)
		{ }

        /// <summary>
        /// Sets up a PC queue will a minimum and maximum thread count
        /// Each thread in the pool derives its name from this GetType().FullName + "-" + x where x is the zero based thread_id
        /// </summary>
        /// <param name="minThreads"></param>
        /// <param name="maxThreads"></param>
        /// <param name="threadName"></param>
        protected BasePCQueue(int minThreads, int maxThreads, string threadName)
        {
            // The queue is named after the concrete subclass, so each derived queue can be told
            // apart.
            _queue = new ProducerConsumer(GetType().FullName);
            if (threadName == null)
                threadName = GetType().FullName;
            // Passes virtual methods from the constructor, so overrides run against a subclass
            // whose own constructor has not finished yet.
            _pool = new PCThreadPool(_queue, minThreads, maxThreads, OnUnhandledException, threadName, OnPreStartThread);
        }

        /// <summary>
        /// Callback that allows the user to inject something to the thread before it starts.
        /// The default behavior sets the thread to apartment sthreading state STA
        /// </summary>
        /// <param name="t"></param>
        protected virtual void OnPreStartThread(Thread t)
        {
            // SetApartmentState must be called before the thread starts, which is why it happens
            // in this pre-start callback.
            t.SetApartmentState(ApartmentState.STA);
        }

        /// <summary>
        /// callback that allows the user to inject some event for a thread unhandled exception
        /// Pass this as a parameter to the pool if you provide the constructor with a maxThreads count other then 1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnUnhandledException(Object sender, Exception e)
        {
            ExceptionHandling.Instance.OnError(Resources.UnknownError, e);
        }

        /// <summary>
        /// Pool shidown timeout for the queue
        /// This value comes into play during the .Dispose call on a background thread pool
        /// Once shut down the queue cannot be restarted
        /// </summary>
        protected TimeSpan ShutdownTimeout
        {
            get { return _shutdownTimeout; }
            set { _shutdownTimeout = value; }
        }

        /// <summary>
        /// IDisposable support for async queue classes
        /// </summary>
        public virtual void Dispose()
        {
            if (_pool != null)
            {
                // First asks for a graceful shutdown; if the pool has not joined within
                // ShutdownTimeout, forces shutdown and then waits with no limit.
                _pool.Shutdown(false);
                if (!_pool.Join(this.ShutdownTimeout))
                {
                    _pool.Shutdown(true);
                    _pool.Join();
                }
            }
        }
    }
}
