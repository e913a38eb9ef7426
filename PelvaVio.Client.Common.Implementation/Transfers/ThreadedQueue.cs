/*
 * Runs queued work items on a pool of background threads that grows with the queue and shrinks
 * when idle. Every worker waits on one shared manual-reset wake event, its own stop event and the
 * shared shutdown event. While wake is set, each worker repeatedly takes one item under the queue
 * lock and passes it to the work callback; the worker that finds the queue empty resets wake. The
 * queue object also serves as the lock for the thread count and the thread array.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    class ThreadedQueue<T> : IDisposable where T : class
    {
        private const int MAX_THREADS = 10;

        private static readonly ILog Logger = LogManager.GetLogger();

        public delegate void ErrorRaisedHandler(T task, Exception e);
        readonly Action<T> _doWork;
        readonly ErrorRaisedHandler _onError;
        readonly string _name;

        readonly ManualResetEvent _wake;
        readonly ManualResetEvent _shutdown;

        int _threadCount;
        readonly ThreadControl[] _threads;
        readonly Queue<T> _queue;
        
        public ThreadedQueue(Action<T> doWork, ErrorRaisedHandler onError, string name = null, int maxThreadCount = MAX_THREADS)
        {
            _doWork = doWork;
            _onError = onError;
            _name = name ?? "worker_";

            // Wake starts set, so a newly created worker runs DoWork at once; if the queue is
            // empty, DoWork simply resets it.
            _wake = new ManualResetEvent(true);
            _shutdown = new ManualResetEvent(false);

            _threadCount = 0;
            _threads = new ThreadControl[maxThreadCount];

            _queue = new Queue<T>();
        }

        class ThreadControl : IDisposable
        {
            readonly ThreadStart _task;
            readonly EventWaitHandle _shutdown;
            readonly ThreadStart _onIdle;
            readonly int _idleTimeout;

            readonly EventWaitHandle _wake;
            readonly ManualResetEvent _stop;
            readonly System.Threading.Thread _thread;

            public ThreadControl(ThreadStart task, string name, EventWaitHandle wakeEvent, EventWaitHandle shutdown, int idleTimeout, ThreadStart onIdle)
            {
                _task = task;
                _shutdown = shutdown;

                _idleTimeout = idleTimeout;
                _onIdle = onIdle;

                _stop = new ManualResetEvent(false);
                _wake = wakeEvent ?? new AutoResetEvent(false);
                _thread = new System.Threading.Thread(Run) {Name = name, IsBackground = true};
                _thread.Start();
            }

            private void Run()
            {
                var waitHandles = new WaitHandle[] { _wake, _stop, _shutdown };
                while (true)
                {
                    // WaitAny returns the lowest index among signaled handles, so while wake stays
                    // set a worker keeps taking items even after stop or shutdown; it exits only
                    // once wake is reset. Index 0 runs the task, a timeout runs the idle callback,
                    // and index 1 or 2 ends the loop.
                    int index = WaitHandle.WaitAny(waitHandles, _idleTimeout, false);
                    if (index != 0 && index != WaitHandle.WaitTimeout)
                    {
                        break;
                    }
                    try
                    {
                        if (index == WaitHandle.WaitTimeout)
                        {
                            _onIdle();
                        }
                        else
                        {
                            _task();
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        //we want to back out because we're being force shutdown
                        return;
                    }
                    catch (System.Exception e)
                    {
                        // Other exceptions are logged and the thread keeps serving.
                        LogManager.GetLogger().Error(e);
                    }
                }
            }

            public void Dispose()
            {
                try
                {
                    using (_stop)
                    {
                        _stop.Set();
                        // Join blocks until Run observes the stop event; any failure here is
                        // swallowed so disposal completes, and the using block then closes the
                        // stop event.
                        _thread.Join();
                    }
                }
                catch { }
            }
        }

        public void Dispose()
        {
            // Setting shutdown first makes later Enqueue calls return at once; with the queue
            // cleared, workers reset wake and then see shutdown.
            _shutdown.Set();
            ThreadControl[] threads;
            lock (_queue)
            {
                _queue.Clear();
                _threadCount = 0;
                threads = (ThreadControl[])_threads.Clone();
                Array.Clear(_threads, 0, _threads.Length);
            }
            // Workers are joined outside the lock because a worker inside DoWork needs that lock
            // to finish; empty slots are null, which a using block skips.
            foreach (var thread in threads)
            {
                using (thread)
                {
                    
                }
            }
        }

        public void Enqueue(IEnumerable<T> items, bool skipIfPresent)
        {
            int howManyItemsWereAdded;
            lock (_queue)
            {
                if (_shutdown.WaitOne(0, false))
                    return;

                howManyItemsWereAdded = 0;
                foreach (var item in items)
                {
                    if (skipIfPresent && _queue.Contains(item))
                        continue;

                    howManyItemsWereAdded++;

                    _queue.Enqueue(item);
                }
                _wake.Set();

                //the first time through we'll assume half the new elements will take the same amount of time
                int threadLimit = Math.Max(1, Math.Min(_threadCount + howManyItemsWereAdded/2, _threads.Length));

                while (_threadCount < _queue.Count && _threadCount < threadLimit)
                {
                    var threadNumber = _threadCount;
                    _threadCount+=1;
                    _threads[threadNumber] = new ThreadControl(DoWork, _name + threadNumber, _wake, _shutdown, 60 * 1000, OnIdle);
                }
            }
        }

        public void Enqueue(T item, bool skipIfPresent)
        {
            lock (_queue)
            {
                if (_shutdown.WaitOne(0, false))
                    return;

                //This is here because queue can't seem to avoid duplicates
                //and a document can't be uploaded twice at the same time,...
                if (!skipIfPresent || !_queue.Contains(item))
                {
                    _queue.Enqueue(item);
                }
                
                _wake.Set();

                // At most one worker is added per call, and only while workers are fewer than
                // queued items.
                if (_threadCount < _queue.Count && _threadCount < _threads.Length)
                {
                    var threadNumber = _threadCount;
                    _threadCount+=1;

                    _threads[threadNumber] = new ThreadControl(DoWork, _name + threadNumber, _wake, _shutdown, 60 * 1000, OnIdle);
                }
            }
        }

        void ReduceThreads()
        {
            ThreadControl myThread = null;
            lock (_queue)
            {
                // A worker is retired only when nothing is queued, and the highest-numbered slot
                // is taken, which need not be the thread that went idle.
                if (_queue.Count > 0 || _threadCount == 0)
                    return;

                var threadNumber = --_threadCount;
                myThread = _threads[threadNumber];
                _threads[threadNumber] = null;
            }
            // Disposing joins that thread, so it happens after the lock is released.
            using (myThread)
            {
            }
        }

        void OnIdle()
        {
            if (_shutdown.WaitOne(0, false))
                return;

            // Waking the workers makes them check the queue again, so anything still queued is
            // taken before shrinking.
            _wake.Set();

            // ReduceThreads runs on another thread because it joins a worker, and this callback
            // itself runs on a worker.
            new ThreadStart(ReduceThreads).BeginInvoke(null, null);
        }

        void DoWork()
        {
            var item = default(T);
            try
            {
                lock (_queue)
                {
                    if (_queue.Count > 0)
                    {
                        item = _queue.Dequeue();
                    }
                    else
                    {
                        // Resetting wake here is what sends every worker back to waiting once the
                        // queue is drained.
                        _wake.Reset();
                        return;
                    }
                }
                _doWork(item);
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (Exception e)
            {
                try
                {
                    // The error callback receives the failed item; without a callback or an item
                    // the exception is only logged, and a failure inside the callback is logged
                    // together with the original one.
                    if (_onError != null && item != null)
                    {
                        _onError(item, e);
                    }
                    else
                    {
                        Logger.Error(e);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(e);
                    Logger.Error(ex);
                }
            }
        }
    }
}
