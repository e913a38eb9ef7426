#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using BelnoRen.Shared;
using PelvaVio;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Status;

#endregion

namespace PelvaVio.Core.Status
{
    /// <summary>
    /// This enumeration represents all of the valid states that an ITask can be in at any point.
    /// </summary>
    public enum TaskState
    {
        /// <summary>
        /// The task is waiting to begin execution.
        /// </summary>
        Pending,

        /// <summary>
        /// The task is currently running.
        /// </summary>
        Running,

        /// <summary>
        /// The task has completed.
        /// </summary>
        Completed,

        /// <summary>
        /// The task has been disposed.
        /// </summary>
        Disposed
    }

    /// <summary>
    /// An ITask is a class that represents some execution or background task that occurs in BelnoRen.
    /// <para>Specifically it provides information on whether the Task has started, if it is running, 
    /// </para> if it is completed and/or disposed of.
    /// </summary>
    public abstract class ITask : IDisposable
    {
        /// <summary>
        /// Ids start one past the history size so the first slot used is 1025 % 1024 = 1, and an id
        /// of zero is never handed out. Ids grow by one per task and are never reused.
        /// </summary>
        private static int __globalNextTaskId = HISTORY_SIZE + 1;
        private const int HISTORY_SIZE = 1024;
        /// <summary>
        /// Ring buffer of the last 1024 created tasks, indexed by id % 1024. A newer task
        /// overwrites the slot of the task created 1024 ids earlier. This array is also the lock
        /// object for all static task state.
        /// </summary>
        private readonly static ITask[] __allTasks = new ITask[HISTORY_SIZE];

        private static ILog Logger = LogManager.GetLogger();

        private event TaskStartedEventHandler _startEvent;

        private event TaskCompletedEventHandler _completeEvent;

        private static event TaskCreatedEventHandler __taskCreated;

        private TaskState _state;

        private bool _failed;

        private readonly int _taskId;

        private readonly string _taskName;

        private object _sender;

        private IShutdownState _shutdown;

        private readonly string _createStack = string.Empty;

        /// <summary>
        /// A wrapper around the StatusProvider for tasking objects.
        /// </summary>
        protected readonly IStatusProvider Notify;

        /// <summary>
        /// Constructor for an ITask.
        /// </summary>
        /// <param name="REQUIRED_TaskName">Name for the Task class.</param>
        /// <param name="source">Sender for StatusEvents.</param>
        protected ITask(string REQUIRED_TaskName, object source)
        {
            if (source == null)
            {
                source = this;
            }

            // The built-in debug loggers are attached before any caller can subscribe, so they run
            // first among the handlers.
            _startEvent += ITask__startEvent;
            _completeEvent += ITask__completeEvent;

            _sender = source;

            // After the null check above, _sender is never null here.
            if (_sender == null)
            {
                _sender = this;
            }

            _taskName = REQUIRED_TaskName;
            _state = TaskState.Pending;

            Notify = ServiceManager.Instance.Get<IStatusFactory>().Make(_sender);

            // This must run last. It publishes this instance to other threads through the registry
            // and the created event, so every field has to be assigned first.
            OnTaskCreated(this, out _taskId);
        }


        /// <summary>
        /// Destructor for an ITask.
        /// </summary>
        ~ITask()
        {
            // Reaching the finalizer means Dispose was never called, because Dispose suppresses
            // finalization. This reports the leak and does not clean anything up.
            if (_state != TaskState.Disposed)
            {
                ExceptionHandling.Instance.OnError(Resources.TaskNotDisposed(this),
                    new InvalidOperationException());
            }
        }

        /// <summary>
        /// Gets the State of the Task.  This can be Pending, Running, Completed 
        /// or Disposed.
        /// </summary>
        public TaskState TaskState
        {
            get { return _state; }
        }

        /// <summary>
        /// Gets the readable name of the Task.
        /// </summary>
        public string TaskDescription
        {
            get { return _taskName; }
        }

        /// <summary>
        /// Gets the boolean of whether a Task has failed or not.
        /// </summary>
        public bool Failed
        {
            get { return _failed; }
        }

        /// <summary>
        /// Gets the current StatusProvider object for the Task.
        /// </summary>
        public IStatusEvents Status
        {
            get { return Notify; }
        }


        private void ITask__startEvent(object sender, TaskStartedEventArgs args)
        {
            Logger.DebugFormat("Task has started.", this);
        }

        private void ITask__completeEvent(object sender, TaskCompletedEventArgs e)
        {
            Logger.DebugFormat("Task has completed.", this);
        }

        /// <summary>
        /// Registers a function to be called after Task begins execution.
        /// </summary>
        public event TaskStartedEventHandler OnStarted
        {
            add { _startEvent += value; }
            remove { _startEvent -= value; }
        }


        /// <summary>
        /// Registers a function to be called after Task completes.
        /// </summary>
        public event TaskCompletedEventHandler OnCompleted
        {
            add { _completeEvent += value; }
            remove { _completeEvent -= value; }
        }

        /// <summary>
        /// Implicit conversion from ITask to CommandDelegate.
        /// </summary>
        /// <param name="task">Task to convert.</param>
        /// <returns>Converted CommandDelegate (function to run task).</returns>
        public static implicit operator CommandDelegate(ITask task)
        {
            return task.Start;
        }


        /// <summary>
        /// Executes a task, requesting an abort once a shutdown is signalled.
        /// </summary>
        /// <param name="shutdown">ShutdownState.</param>
        public void Start(IShutdownState shutdown)
        {
            _shutdown = shutdown;
            // The shutdown flag is polled only when the task raises progress or status messages. A
            // task that raises neither is never asked to abort.
            Status.OnProgress += Status_CheckShutdown;
            Status.OnStatusMessage += Status_CheckShutdown;
            Start();
        }

        private void Status_CheckShutdown(object sender, EventArgs args)
        {
            if (_shutdown != null && _shutdown.ShutdownState)
            {
                RequestAbort();
                // Clearing the reference makes RequestAbort fire at most once per Start, even if
                // more status events follow.
                _shutdown = null;
            }
        }

        /// <summary>
        /// Executes a task without watching for a shutdown.
        /// </summary>
        public void Start()
        {
            // A task can be started only once. A Completed or Disposed task cannot be restarted.
            TaskAlreadyStartedException.Assert(_state == TaskState.Pending, this);

            // The state changes before the started event and before StartTask, so a synchronous
            // StartTask can call Complete, which requires Running.
            _state = TaskState.Running;

            EventUtils.BeginInvoke("OnStarted", _startEvent, _sender,
                new TaskStartedEventArgs(this));
            StartTask();
        }

        /// <summary>
        /// Sets the State of the task as being Completed.
        /// </summary>
        protected void Complete(bool success)
        {
            // Complete is valid only from Running. A second call throws.
            TaskNotRunningException.Assert(_state == TaskState.Running, this);

            // _failed is set before _state becomes Completed, so a waiter that sees Completed
            // reads the final Failed value.
            _failed = !success;

            _state = TaskState.Completed;

            EventUtils.BeginInvoke("OnCompleted", _completeEvent, _sender, new TaskCompletedEventArgs(this, success));
        }

        /// <summary>
        /// Tells the thread: "Wait until the task is complete, then tell me.."
        /// </summary>
        public bool WaitForComplete()
        {
            // This is the fast path when the task has already finished. A Disposed task that never
            // ran reports success here because Failed is still false.
            if (TaskState == TaskState.Completed || TaskState == TaskState.Disposed)
            {
                return !Failed;
            }

            bool successFlag = false;

            ManualResetEvent mre = new ManualResetEvent(false);
            // Success is taken from the event args and not from Failed, because the handler runs
            // before this thread reads shared state.
            TaskCompletedEventHandler e = delegate(object o, TaskCompletedEventArgs args)
            {
                successFlag = args.Success;
                mre.Set();
            };

            OnCompleted += e;

            try
            {
                // The state is checked again after subscribing. If Complete ran between the first
                // check and the subscription, its event would be missed and WaitOne would block
                // forever.
                if (TaskState == TaskState.Completed || TaskState == TaskState.Disposed)
                {
                    return !Failed;
                }

                // There is no timeout. A Pending task that is never started blocks this call
                // forever.
                mre.WaitOne();
                return successFlag;
            }
            finally
            {
                OnCompleted -= e;
            }
        }


        /// <summary>
        /// Function to be overridden that performs the work of the task.
        /// </summary>
        protected abstract void StartTask();

        /// <summary>
        /// Request that a Task Cancel what it's doing.
        /// </summary>
        public virtual void RequestAbort()
        {
            Logger.DebugFormat("Request to abort task {0} was ignored.", this);
        }

        /// <summary>
        /// Returns whether the ITask and calling Task are Equal.  Compares taskIds.
        /// </summary>
        /// <param name="obj">ITask in question.</param>
        /// <returns>Whether the two ITasks are the same or not.</returns>
        public override bool Equals(object obj)
        {
            if (this != null && obj is ITask)
            {
                return _taskId == ((ITask) obj)._taskId;
            }
            else
            {
                return base.Equals(obj);
            }
        }

        /// <summary>
        /// Gets the HashCode for the ITask.
        /// </summary>
        /// <returns>TaskID HashCode.</returns>
        public override int GetHashCode()
        {
            // Hash and equality are both based on the id, so they stay consistent. Ids are unique
            // per process.
            return _taskId;
        }


        /// <summary>
        /// Gets the ITask in string form: "State Task #taskId: taskName".
        /// </summary>
        /// <returns>Custom ID in string form.</returns>
        public override string ToString()
        {
            return string.Format("{0} Task #{1}: {2}", _state, _taskId, _taskName);
        }

        /// <summary>
        /// Disposes a Task as long as it's not running.
        /// </summary>
        public void Dispose()
        {
            // Disposing is allowed from Pending or Completed. Disposing a running task throws
            // before any cleanup.
            TaskDisposedWhileRunningException.Assert(!(_state == TaskState.Running), this);

            Logger.Info(string.Format("Task '{0}' disposed.", this));

            // The finally block marks the task Disposed and removes it from the registry even if
            // the derived Dispose throws.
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

        /// <summary>
        /// Dispose function, intended to be overridden in derived Task classes.
        /// </summary>
        protected abstract void Dispose(bool disposing);

        #region Task State Watching

        /// <summary>
        /// Lets other objects listen to when any new ITask is created.
        /// </summary>
        /// <param name="handler">Event that is called when listening.</param>
        public static void StartListening(TaskCreatedEventHandler handler)
        {
            ITask[] dontCare = null;
            StartListening(handler, ref dontCare);
        }

        /// <summary>
        /// Gets an array of ITasks that are actively running.
        /// </summary>
        public static ITask[] ActiveTasks
        {
            get
            {
                // The buffer is sized to the whole ring, so a snapshot never truncates the list.
                ITask[] taskList = new ITask[HISTORY_SIZE];
                int count = StartListening(null, ref taskList);

                List<ITask> tasks = new List<ITask>();

                for (int i = 0; i < count; ++i)
                {
                    tasks.Add(taskList[i]);
                }

                return tasks.ToArray();
            }
        }

        /// <summary>
        /// Lets other classes hook onto when any ITask is created, and also gets the list of
        /// the running Tasks.
        /// </summary>
        /// <param name="handler">Event that is called when there is a new ITask.</param>
        /// <param name="array">Previously running ITasks.</param>
        public static int StartListening(TaskCreatedEventHandler handler, ref ITask[] array)
        {
            int nextTaskId;
            ITask[] allTasks;

            // The id counter, the snapshot and the handler subscription are taken under one lock.
            // Because of this, a task created afterwards both raises the event and is absent from
            // the returned list, and no task is missed or seen twice.
            lock (__allTasks)
            {
                nextTaskId = __globalNextTaskId;
                allTasks = (ITask[]) __allTasks.Clone();
                if (handler != null)
                {
                    __taskCreated += handler;
                }
            }

            if (array == null)
            {
                return 0;
            }

            int index = 0;
            // Slots are walked newest to oldest over the last 1023 ids. For example, if the next
            // id is 1030, the loop visits ids 1029 down to 7. It stops early when the caller's
            // array is full.
            for (int id = nextTaskId - 1; index < array.Length && id > nextTaskId - HISTORY_SIZE; --id)
            {
                ITask task = allTasks[id % HISTORY_SIZE];
                // Null slots belong to tasks that were disposed or to ids that were never used.
                if (task != null)
                {
                    array[index++] = task;
                }
            }

            return index;
        }

        /// <summary>
        /// Call to describe removing an event that ws previously added, when a new ITask is created.
        /// In this case called OnTaskCreated.
        /// </summary>
        /// <param name="handler">Handler to remove.</param>
        public static void StopListening(TaskCreatedEventHandler handler)
        {
            if (handler != null)
            {
                lock (__allTasks)
                {
                    __taskCreated -= handler;
                }
            }
        }

        private static void OnTaskCreated(ITask task, out int myId)
        {
            TaskCreatedEventHandler h;
            lock (__allTasks)
            {
                myId = __globalNextTaskId++;
                __allTasks[myId % HISTORY_SIZE] = task;
                // The handler list is copied under the lock and invoked outside it, so subscribers
                // do not run while the lock is held.
                h = __taskCreated;
            }

            if (h != null)
            {
                EventUtils.BeginInvoke("OnTaskCreated", EventUtils.ControlInvokeType.AsynchronousInvoke, h, task._sender,
                    new TaskCreatedEventArgs(task));
            }
        }

        private static void OnTaskDispose(ITask task)
        {
            lock (__allTasks)
            {
                // The slot is cleared only if it still holds this task. A newer task that reused
                // the slot 1024 ids later stays registered.
                if (ReferenceEquals(__allTasks[task._taskId % HISTORY_SIZE], task))
                {
                    __allTasks[task._taskId % HISTORY_SIZE] = null;
                }
            }
        }

        #endregion
    }
}
