/*
 * A thread-safe FIFO of commands shared by producers and consumer threads: a linked list holds the
 * commands, a semaphore counts them, and a manual-reset event signals shutdown. Enqueue adds a
 * command under a lock, releases the semaphore and then tells the one registered handler the new
 * size. Dequeue waits on the semaphore or the shutdown event and returns null on shutdown or
 * timeout.
 */
namespace PelvaVio.Core.Queues {
  public class ProducerConsumer {
    static readonly PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();
    internal delegate void OnEnqueue(object sender, int QueueSize);
    ProducerConsumer.OnEnqueue _OnEnqueueHandler;
    int _shutdownFlag;
    string _name;
    class CommandDelegateWrapper : ICommand {
      CommandDelegate _command;
      internal CommandDelegateWrapper(CommandDelegate command)
      {
        ParameterChecker.NotNull(command);
        _command = command;
      }
      public void Execute(IShutdownState state)
      {
        _command(state);
      }
      public void Dispose()
      {
      }
    }
    internal void Verbose(string message, params object[] input)
    {
    }
    System.Collections.Generic.LinkedList<ICommand> _commands = new System.Collections.Generic.LinkedList<ICommand>();
    System.Threading.Semaphore _counter = new System.Threading.Semaphore(0,int.MaxValue);
    System.Threading.ManualResetEvent _shutdown = new System.Threading.ManualResetEvent(false);
    /// <summary>
    /// Index 0 is the counter and index 1 the shutdown event; Dequeue relies on this order, since a
    /// WaitAny result of 0 means one item was claimed.
    /// </summary>
    System.Threading.WaitHandle[] _waits = new System.Threading.WaitHandle[2];
    public ProducerConsumer(string name)
    {
      _name = name;
      _waits[0] = _counter;
      _waits[1] = _shutdown;
    }
    /// <summary>
    /// Returns the previous handler so a caller can restore it; the swap uses the same lock as
    /// Enqueue.
    /// </summary>
    internal PelvaVio.Core.Queues.ProducerConsumer.OnEnqueue AssignOnEnqueueHandler(PelvaVio.Core.Queues.ProducerConsumer.OnEnqueue OnEnqueueHandler)
    {
      PelvaVio.Core.Queues.ProducerConsumer.OnEnqueue prev;
      lock (_commands) {
        prev = _OnEnqueueHandler;
        _OnEnqueueHandler = OnEnqueueHandler;
      }
      return prev;
    }
    /// <summary>
    /// Called under the queue lock with the pending commands; returning false drops the command
    /// without waking any consumer.
    /// </summary>
    public virtual bool Filter(ICommand cmd, System.Collections.Generic.LinkedList<ICommand> cmds)
    {
      return true;
    }
    public void Enqueue(CommandDelegate c)
    {
      Enqueue(new PelvaVio.Core.Queues.ProducerConsumer.CommandDelegateWrapper(c));
    }
    public void Enqueue(ICommand c)
    {
      BelnoRen.QueueShutdownException.Assert(_shutdownFlag == 0);
      int enqueuedCount = 0;
      PelvaVio.Core.Queues.ProducerConsumer.OnEnqueue handler = null;
      lock (_commands) {
        if (!Filter(c,_commands)) {
          Logger.Info("Filter threw out command -- not enqueuing");
          return;
        }
        _commands.AddLast(c);
        enqueuedCount = _commands.Count;
        handler = _OnEnqueueHandler;
      }
      // Released only after the command is in the list, so a consumer woken by the semaphore
      // always finds an item to remove.
      _counter.Release();
      if (handler != null) {
        handler(this,enqueuedCount);
      }
    }
    internal ICommand Dequeue(int millisecondsTimeout)
    {
      // After shutdown no wait happens and pending commands stay in the list; otherwise any result
      // but 0, such as the shutdown index or a timeout, yields null.
      int result = _shutdownFlag != 0?1:System.Threading.WaitHandle.WaitAny(_waits,millisecondsTimeout,true);
      if (_shutdownFlag != 0 || result != 0) {
        if (_shutdownFlag != 0) {
          Verbose("Calling ProducerConsumerQueue::Dequeue returned null(), shutdown was requested.");
        }
        else {
          Verbose("Calling ProducerConsumerQueue::Dequeue returned null(), wait={0}",result);
        }
        return null;
      }
      lock (_commands) {
        PelvaVio.Core.Queues.ICommand C = _commands.First.Value;
        _commands.RemoveFirst();
        return C;
      }
    }
    internal void Shutdown()
    {
      // Setting the event wakes every consumer blocked in WaitAny, including those waiting without
      // a timeout.
      System.Threading.Interlocked.Exchange(ref _shutdownFlag,1);
      _shutdown.Set();
      Verbose("Exiting ProducerConsumerQueue::Shutdown()");
    }
  }
}
