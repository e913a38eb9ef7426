/*
 * A thread pool that drains a ProducerConsumer queue, keeping at least a minimum number of worker
 * threads and adding more, up to a maximum, as work backs up. The constructor hooks OnEnqueue into
 * the queue, so each enqueue can grow the pool. Workers loop in Execute, dequeuing and running
 * commands and counting themselves busy while a command runs; threads above the minimum poll
 * without waiting and exit when the queue is empty. Shutdown sets the shutdown event and shuts the
 * queue so blocked dequeues return null. It also detaches the growth hook and can abort workers;
 * Join then waits for them.
 */
namespace PelvaVio.Core.Queues {
  public class PCThreadPool : System.IDisposable, PelvaVio.Core.Queues.IShutdownState {
    public delegate void OnUnhandledException(object sender, System.Exception e);
    static readonly PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();
    PreStartThreadDelegate _preStartThread;
    PelvaVio.Core.Queues.ProducerConsumer _queue;
    int _totalThreads, _busyThreads;
    int _minThreads, _maxThreads;
    System.Collections.Generic.Dictionary<int,System.Threading.Thread> _threads = new System.Collections.Generic.Dictionary<int,System.Threading.Thread>();
    System.Threading.ManualResetEvent _shutdownEvent = new System.Threading.ManualResetEvent(false);
    PCThreadPool.OnUnhandledException _handler;
    string _threadName;
    bool _silent;
    public PCThreadPool(
      PelvaVio.Core.Queues.ProducerConsumer queue,
      int threads,
      PCThreadPool.OnUnhandledException handler,
      PreStartThreadDelegate preStartThreadDelegate
      )
      : this (queue,threads,threads,handler,null,preStartThreadDelegate)
    {
    }
    public PCThreadPool(
      PelvaVio.Core.Queues.ProducerConsumer queue,
      int minThreads,
      int maxThreads,
      PCThreadPool.OnUnhandledException handler,
      string threadName,
      PreStartThreadDelegate preStartThreadDelegate
      )
    {
      _preStartThread = preStartThreadDelegate;
      ParameterChecker.IsTrue(minThreads >= 1);
      ParameterChecker.IsTrue(maxThreads >= minThreads);
      ParameterChecker.NotNull(queue);
      ParameterChecker.NotNull(handler);
      _maxThreads = maxThreads;
      _minThreads = minThreads;
      _threadName = threadName;
      _handler = handler;
      _queue = queue;
      // Once hooked, every Enqueue on the queue calls OnEnqueue on the producer's thread, after
      // the queue lock is released.
      _queue.AssignOnEnqueueHandler(new PelvaVio.Core.Queues.ProducerConsumer.OnEnqueue(OnEnqueue));
      for (; minThreads > 0; minThreads-=1) {
        AddThread();
      }
    }
    void OnEnqueue(object sender, int QueueSize)
    {
      int TheadCount = _totalThreads;
      int EnqueuedCount = QueueSize;
      // Example: with 2 threads, 1 of them busy, and a queue size of 1 after the enqueue, 1 + 1 >=
      // 2, so a third thread is added if the maximum allows.
      if (TheadCount < _maxThreads && EnqueuedCount + _busyThreads >= TheadCount) {
        AddThread();
      }
    }
    public bool Silent
    {
      get {
        return _silent;
      }
      set {
        _silent = value;
      }
    }
    public System.Threading.WaitHandle ShutdownSignal
    {
      get {
        return _shutdownEvent;
      }
    }
    public bool ShutdownState
    {
      get {
        return _shutdownEvent.WaitOne(0,false);
      }
    }
    public void Shutdown()
    {
      Shutdown(true);
    }
    public void Shutdown(bool AbortThreads)
    {
      _shutdownEvent.Set();
      _queue.Shutdown();
      _queue.AssignOnEnqueueHandler(null);
      if (AbortThreads) {
        foreach (System.Threading.Thread t in SafeThreadEnum) {
          t.Abort();
        }
      }
    }
    /// <summary>
    /// Copies the threads under the lock so callers can iterate while workers remove themselves
    /// from the dictionary.
    /// </summary>
    private System.Collections.Generic.IEnumerable<System.Threading.Thread> SafeThreadEnum
    {
      get {
        System.Collections.Generic.List<System.Threading.Thread> list = new System.Collections.Generic.List<System.Threading.Thread>();
        lock (_threads) {
          list.AddRange(_threads.Values);
        }
        return list;
      }
    }
    public bool Join(System.TimeSpan timeout)
    {
      System.DateTime start = System.DateTime.UtcNow;
      foreach (System.Threading.Thread p in SafeThreadEnum) {
        // The timeout is one budget shared by all threads: each join gets what is left, e.g. a 10
        // s timeout where the first join took 7 s leaves 3 s for the next.
        System.TimeSpan adjusted = timeout - (System.DateTime.UtcNow - start);
        if (adjusted.Ticks < 0) {
          return false;
        }
        if (!p.Join(adjusted)) {
          return false;
        }
      }
      return true;
    }
    public void Join()
    {
      foreach (System.Threading.Thread p in SafeThreadEnum) {
        p.Join();
      }
    }
    internal void AddThread()
    {
      AddThread(false);
    }
    internal void AddThread(bool IgnoreMax)
    {
      System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(Execute));
      if (_preStartThread != null) {
        _preStartThread(t);
      }
      // The pre-start delegate may already have named the thread; the pool name is applied only
      // when the name is still empty.
      if (_threadName != null && string.IsNullOrEmpty(t.Name)) {
        t.Name = _threadName;
      }
      lock (_threads) {
        if (ShutdownState == false) {
          // IgnoreMax lets a caller exceed the maximum; a thread refused here, or one created
          // after shutdown, is never started.
          if (_threads.Count < _maxThreads || IgnoreMax == true) {
            t.Start();
            _threads.Add(t.ManagedThreadId,t);
            System.Threading.Interlocked.Increment(ref _totalThreads);
          }
        }
      }
    }
    void RemoveThread(int tID)
    {
      lock (_threads) {
        _threads.Remove(tID);
        System.Threading.Interlocked.Decrement(ref _totalThreads);
      }
    }
    void Execute()
    {
      for (
;;
) {
        try {
          // Threads above the minimum dequeue with a zero timeout and get null at once when
          // nothing is queued; the minimum threads pass -1 and block until an item or shutdown
          // arrives.
          int before = _totalThreads > _minThreads?0:-1;
          using (PelvaVio.Core.Queues.ICommand cmd = _queue.Dequeue(before)) {
            if (cmd == null) {
              if (ShutdownState == true || _totalThreads > _minThreads) {
                lock (_threads) {
                  // The count is checked again under the lock so two idle surplus threads cannot
                  // both exit and drop the pool below its minimum.
                  if (ShutdownState == true || _threads.Count > _minThreads) {
                    RemoveThread(System.Threading.Thread.CurrentThread.ManagedThreadId);
                    _queue.Verbose("Received null command, exiting, waited {0} ms",before);
                    return;
                  }
                }
              }
              _queue.Verbose("Received null command, ignored, waited {0}",before);
              continue;
            }
            System.IDisposable log = null;
            try {
              // The busy count feeds OnEnqueue's growth test and is restored in finally even when
              // the command throws.
              System.Threading.Interlocked.Increment(ref _busyThreads);
              if (!_silent) {
                log = Logger.Start("{0}",cmd);
              }
              cmd.Execute(this);
            }
            finally {
              if (log != null) {
                log.Dispose();
              }
              System.Threading.Interlocked.Decrement(ref _busyThreads);
            }
          }
        }
        catch (System.Threading.ThreadAbortException) {
          // An abort from Shutdown ends the worker here without reaching the handler.
          return;
        }
        catch (System.Exception e) {
          // Any other exception, from the command or from the queue, goes to the handler and the
          // worker keeps looping.
          _handler(this,e);
        }
      }
    }
    void System.IDisposable.Dispose()
    {
      Dispose(true);
    }
    void Dispose(bool disposing)
    {
      if (disposing) {
        Shutdown();
      }
    }
  }
}
