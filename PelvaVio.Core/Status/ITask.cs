/*
 * Base class for tasks that move through Pending, Running and Completed to Disposed. It raises
 * started and completed events and exposes a status provider made by IStatusFactory for its
 * sender. Derived classes implement StartTask and call Complete when done; callers Start the task,
 * may wait with WaitForComplete, and must Dispose it, or the finalizer reports an error. Each task
 * also gets a sequential id and is recorded in a static 1024-slot ring that all tasks share.
 * StartListening and ActiveTasks read that ring under one lock, and task-created handlers follow
 * it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PelvaVio.Core.Log;
using PelvaVio.Core.EventBroker;
using BelnoRen.Shared;

namespace PelvaVio.Core.Status
{
    /// <summary>
    /// Lifecycle order: Pending until Start, Running until Complete, then Completed. Dispose sets
    /// Disposed and accepts any state except Running.
    /// </summary>
    public enum TaskState
    {
        Pending,
        Running,
        Completed,
        Disposed
    }

    /// <summary>
    /// Generic representation of a task.
    /// </summary>
    public abstract class ITask : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// Create a new task.
        /// </summary>
        /// <param name="REQUIRED_TaskName">name of the task being created</param>
        protected ITask(string REQUIRED_TaskName, object source)
        {
            // These logging handlers are subscribed first, so both event fields already hold a
            // delegate when Start or Complete raises them.
            _startEvent += new TaskStartedEventHandler(ITask__startEvent);
            _completeEvent += new TaskCompletedEventHandler(ITask__completeEvent);

            // A null source makes the task its own sender, both for events and for the status
            // provider.
            _sender = source;

            if (_sender == null)
                _sender = this;

            _taskName = REQUIRED_TaskName;
            _state = TaskState.Pending;
            // Every task depends on an IStatusFactory being available from ServiceManager.
            Notify = ServiceManager.Instance.Get<IStatusFactory>().Make(_sender);

            // This call comes last in the base constructor, so the id is assigned and the task is
            // listed and announced before any derived constructor body runs.
            OnTaskCreated(this, out _taskId);
        }

        void ITask__startEvent(object sender, TaskStartedEventArgs args)
        {
            Logger.DebugFormat("Task has started.", this);
        }

        void ITask__completeEvent(object sender, TaskCompletedEventArgs e)
        {
            Logger.DebugFormat("Task has completed.", this);
        }

        #region finalizer

        /// <summary>
        /// Reaching the finalizer without Dispose reports an error through ExceptionHandling.
        /// Dispose suppresses finalization, so disposed tasks never get here.
        /// </summary>
        ~ITask()
        {
            if (_state != TaskState.Disposed)
            {
                ExceptionHandling.Instance.OnError(Core.EventBroker.Resources.TaskNotDisposed(this), new InvalidOperationException());
            }
        }

        #endregion

        #region state accessors

        public TaskState TaskState
        {
            get { return _state; }
        }

        public string TaskDescription
        {
            get { return _taskName; }
        }

        public bool Failed
        {
            get { return _failed; }
        }

        protected abstract void StartTask();
        protected abstract void Dispose(bool disposing);

        /// <summary>
        /// Status exposes only the event side of Notify.
        /// </summary>
        public IStatusEvents Status
        {
            get { return Notify; }
        }

        private readonly string _createStack = string.Empty;

        public event TaskStartedEventHandler OnStarted
        {
            add { _startEvent += value; }
            remove { _startEvent -= value; }
        }

        public event TaskCompletedEventHandler OnCompleted
        {
            add { _completeEvent += value; }
            remove { _completeEvent -= value; }
        }

        #endregion

        /// <summary>
        /// Lets a task be passed where a CommandDelegate is expected; the method group conversion
        /// picks whichever Start overload matches the delegate's signature.
        /// </summary>
        public static implicit operator PelvaVio.Core.Queues.CommandDelegate(ITask task)
        {
            return task.Start;
        }

        private PelvaVio.Core.Queues.IShutdownState _shutdown = null;

        /// <summary>
        /// The shutdown flag is polled only when the task reports progress or a status message, so
        /// a task that never reports is never aborted this way.
        /// </summary>
        public void Start(PelvaVio.Core.Queues.IShutdownState shutdown)
        {
            _shutdown = shutdown;
            Status.OnProgress += Status_CheckShutdown;
            Status.OnStatusMessage += Status_CheckShutdown;
            Start();
        }

        void Status_CheckShutdown(object sender, EventArgs args)
        {
            if (_shutdown != null && _shutdown.ShutdownState)
            {
                RequestAbort();
                // Cleared so that abort is requested at most once, even though the handlers stay
                // subscribed.
                _shutdown = null;
            }
        }

        /// <summary>
        /// Start task.
        /// </summary>
        public void Start()
        {
            // A second Start fails this assert, because the state is no longer Pending.
            TaskAlreadyStartedException.Assert(_state == TaskState.Pending, this);
            // The state is set to Running before StartTask, so a task that finishes synchronously
            // can still call Complete, whose assert requires Running.
            _state = TaskState.Running;

            EventUtils.BeginInvoke("OnStarted", _startEvent, _sender, new TaskStartedEventArgs(this));

            StartTask();
        }

        /// <summary>
        /// Mark task as completed.
        /// </summary>
        /// <param name="success">was the task successful?</param>
        protected void Complete(bool success)
        {
            // Complete is valid only while Running, so a task completes at most once.
            TaskNotRunningException.Assert(_state == TaskState.Running, this);
            // Failed and the state are updated before the event is raised, so a reader that sees
            // Completed also sees the final Failed value.
            _failed = !success;
            _state = TaskState.Completed;

            EventUtils.BeginInvoke("OnCompleted", _completeEvent, _sender, new TaskCompletedEventArgs(this, success));
        }

        /// <summary>
        /// Wait until the task is completed.
        /// </summary>
        /// <returns>was the task successful?</returns>
        public bool WaitForComplete()
        {
            if (TaskState == TaskState.Completed || TaskState == TaskState.Disposed)
                return !Failed;

            bool successFlag = false;
            ManualResetEvent mre = new ManualResetEvent(false);
            TaskCompletedEventHandler completeHandler = delegate(object o, TaskCompletedEventArgs args)
            {
                successFlag = args.Success;
                mre.Set();
            };
            
            OnCompleted += completeHandler;
            try
            {
                // Checked again after subscribing: if Complete ran between the first check and the
                // subscription, its event may miss this handler, so the result comes from Failed
                // instead.
                if (TaskState == TaskState.Completed || TaskState == TaskState.Disposed)
                    return !Failed;
                
                // A Pending task that is never started blocks here indefinitely.
                mre.WaitOne();
                return successFlag;
            }
            finally
            {
                OnCompleted -= completeHandler;
            }
        }

        /// <summary>
        /// Request cancellation of the task.  The base implementation ignores the request.
        /// </summary>
        public virtual void RequestAbort()
        {
            Logger.DebugFormat("Request to abort task {0} was ignored.", this);
        }

        /// <summary>
        /// Equality and GetHashCode both use the id, which the shared counter hands out once per
        /// constructed task.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this != null && obj is ITask)
                return _taskId == ((ITask)obj)._taskId;

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return _taskId;
        }

        public override string ToString()
        {
            // For example, a running task with id 1030 named Copy prints "Running Task #1030:
            // Copy".
            return string.Format("{0} Task #{1}: {2}", _state, _taskId, _taskName);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Disposing a Running task fails this assert; Pending and Completed tasks may be
            // disposed.
            TaskDisposedWhileRunningException.Assert(_state != TaskState.Running, this);
            Logger.Info(string.Format("Task '{0}' disposed.", this));

            // The finally block marks the task Disposed, stops the finalizer and frees its ring
            // slot even if the derived Dispose throws.
            try
            {
                Dispose(true);
            }
            finally
            {
                _state = TaskState.Disposed;
                GC.SuppressFinalize(this);
                OnTaskDispose(this);
            }
        }

        #endregion

        #region Static client task enumeration

        /// <summary>
        /// The pending client tasks.
        /// Note: use StartListening to retrieve task notification for new tasks.
        /// </summary>
        private static readonly ITask[] __allTasks = new ITask[HISTORY_SIZE];

        /// <summary>
        /// Ids start above HISTORY_SIZE, so every j in the StartListening scan stays positive and j
        /// % HISTORY_SIZE is a valid slot; for example, the first task gets id 1025 and slot 1.
        /// </summary>
        private static int __globalNextTaskId = HISTORY_SIZE + 1;

        /// <summary>
        /// Task id n lives in slot n % 1024, so a new task overwrites the slot of the task created
        /// 1024 ids earlier, and only recent tasks stay listed.
        /// </summary>
        private const int HISTORY_SIZE = 1024;

        /// <summary>
        /// OnTaskCreated event with proper locking semantics.
        /// </summary>
       private static event TaskCreatedEventHandler __taskCreated;

        /// <summary>
        /// Register a handler for the OnTaskCreated event.
        /// </summary>
        /// <param name="handler">handler</param>
        /// <param name="null">if no event handler changes are required (except for checking for new tasks)</param>
        public static void StartListening(TaskCreatedEventHandler handler)
        {
            // With no array, this call only registers the handler.
            ITask[] tasks = null;
            StartListening(handler, ref tasks);
        }

        /// <summary>
        /// The list of recent tasks.
        /// </summary>
        public static ITask[] ActiveTasks
        {
            get
            {
                // Sized to the full ring so the history bounds the scan; only the filled prefix is
                // returned, newest first.
                var tasks = new ITask[HISTORY_SIZE];
                int count = StartListening(null, ref tasks);
                var realTasks = new List<ITask>();
                for (int i = 0; i < count; i++)
                    realTasks.Add(tasks[i]);

                return realTasks.ToArray();
            }
        }


        /// <summary>
        /// Register a handler for the OnTaskCreated event.
        /// </summary>
        /// <param name="handler">handler</param>
        /// <param name="null">if no event handler changes are required (except for checking for new tasks)</param>
        /// <param name="array">array to populate with recent tasks (can be null)</param>
        /// <returns>number of tasks listed in the array</returns>
        public static int StartListening(TaskCreatedEventHandler handler, ref ITask[] array)
        {
            int globalTaskId;
            ITask[] cloneTasks;
            
            // The snapshot and the handler registration share the lock with OnTaskCreated, so each
            // task is either in the snapshot or announced to the new handler.
            lock (__allTasks)
            {
                globalTaskId = __globalNextTaskId;
                cloneTasks = (ITask[])__allTasks.Clone();
                if (handler != null)
                    __taskCreated += handler;
            }

            if (array == null)
                return 0;

            int count = 0;
            // Scans ids newest first, from globalTaskId-1 down to globalTaskId-1023, skipping null
            // slots and stopping once the array is full. For example, with globalTaskId 1030 it
            // visits ids 1029 down to 7.
            for (int j = globalTaskId-1; count < array.Length && j > globalTaskId - HISTORY_SIZE; j--)
            {
                ITask task = cloneTasks[j%HISTORY_SIZE];
                if (task != null)
                    array[count++] = task;
            }

            return count;
        }

        /// <summary>
        /// Unregister a handler for the OnTaskCreated event.
        /// </summary>
        /// <param name="handler">handler</param>
        public static void StopListening(TaskCreatedEventHandler handler)
        {
            // A null handler is ignored.
            if (handler == null)
                return;

            lock (__allTasks)
            {
                __taskCreated -= handler;
            }
        }

        /// <summary>
        /// Called whenever a task is created.  Used to notify the enumeration.
        /// </summary>
        /// <param name="task"></param>
        private static void OnTaskCreated(ITask task, out int myId)
        {
            TaskCreatedEventHandler handler;
            lock (__allTasks)
            {
                // The id and the slot write happen together under the lock, so ids stay unique and
                // ordered across threads.
                myId = __globalNextTaskId++;
                __allTasks[myId % HISTORY_SIZE] = task;
                // The handler list is copied under the lock and invoked only after the lock is
                // released.
                handler = __taskCreated;
            }

            if (handler != null)
                EventUtils.BeginInvoke(
                    "OnTaskCreated",
                    EventUtils.ControlInvokeType.AsynchronousInvoke,
                    handler,
                    task._sender,
                    new TaskCreatedEventArgs(task));
        }

        /// <summary>
        /// Called whenever a task is disposed.  Used to notify the enumeration.
        /// </summary>
        /// <param name="task">task</param>
        private static void OnTaskDispose(ITask task)
        {
            lock (__allTasks)
            {
                // The slot is cleared only if it still holds this task, because a newer task with
                // an id 1024 higher may already occupy it and must stay listed.
                if (ReferenceEquals(__allTasks[task._taskId % HISTORY_SIZE], task))
                    __allTasks[task._taskId % HISTORY_SIZE] = null;
            }
        }

        #endregion

        private object _sender;

        private event TaskStartedEventHandler _startEvent;
        private event TaskCompletedEventHandler _completeEvent;

        private TaskState _state;
        private bool _failed;
        /// <summary>
        /// Assigned through OnTaskCreated's out parameter, which a readonly field permits only
        /// inside the constructor.
        /// </summary>
        private readonly int _taskId;
        private readonly string _taskName;

        /// <summary>
        /// The notification event system.
        /// </summary>
        protected readonly IStatusProvider Notify;
    }
}
