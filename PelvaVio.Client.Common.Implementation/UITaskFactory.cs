/*
 * Registers UI task creation strategies by name and runs tasks either inline on the caller's
 * thread (RunTask) or by enqueuing commands on a producer-consumer queue that a pool of STA
 * threads consumes. Task types flagged Singleton are tracked in _singletons. A second spawn of a
 * tracked type hands the new context to the live command on a fresh thread and focuses it, instead
 * of queuing another command. Once a shutdown flag is set by Shutdown or the shutdown event, the
 * entry points dispose incoming contexts and refuse work. Each lookup uses the _creators indexer,
 * so a type must be registered first or KeyNotFoundException is thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Status;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using System.Threading;


namespace PelvaVio.Client.Common.Implementation
{
    [ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Standard, typeof(IUITaskFactory), Priority = ServiceLoadPriority.Normal)]
    class UITaskFactory : IUITaskFactory
    {
        static ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Maps a task type to the tracker of its live singleton command; every access locks this
        /// dictionary itself, so lookup, add and remove never interleave.
        /// </summary>
        Dictionary<string, OnCompleteSingleton> _singletons = new Dictionary<string, OnCompleteSingleton>();
        /// <summary>
        /// Filled by Register and read without a lock by every other method.
        /// </summary>
        Dictionary<string, UITaskCreationStrategy> _creators = new Dictionary<string, UITaskCreationStrategy>();

        ProducerConsumer _queue = new ProducerConsumer(typeof(UITaskFactory).ToString());
        /// <summary>
        /// Set to true and never cleared; checked without a lock at the start of RunTask,
        /// DispatchToTask and SpawnTask.
        /// </summary>
        bool _shutdown = false;

        PCThreadPool _pool;

        private UITaskFactory()
        {
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);

            // Consumes the commands that SpawnTask enqueues; exceptions escaping a pool thread are
            // only logged, and each thread is set up by the pre-start hook.
            _pool = new PCThreadPool(_queue, 2, 100, new PCThreadPool.OnUnhandledException(OnUnhandledException), typeof(UITaskFactory).ToString(), _pool_OnPreStartThread);
        }

        void _pool_OnPreStartThread(Thread t)
        {
            // Apartment state can only be changed before a thread starts, which is why this runs
            // in the pre-start hook; STA is the model COM-based UI components require.
            t.SetApartmentState(ApartmentState.STA);
        }

        void OnUnhandledException(object sender, Exception e)
        {
            Logger.Error("Unhandled Exception", e);
        }

        /// <summary>
        /// Only stops new work being accepted; the pool keeps running until OnShutdown or Dispose
        /// stops it.
        /// </summary>
        public void Shutdown()
        {
            _shutdown = true;
        }

        [EventSubscription("event://PelvaVio/Shutdown")]
        void OnShutdown(object sender, ShutdownEventArgs args)
        {
            _shutdown = true;

            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);

            if (_pool != null)
                _pool.Shutdown(false);
        }



        /// <summary>
        /// Shutdown state that always reports false and whose event is never set, so an inline
        /// command run by RunTask is never told to stop.
        /// </summary>
        class NoShutdown : IShutdownState
        {
            internal static NoShutdown Instance = new NoShutdown();

            public bool ShutdownState { get { return false; } }
            public System.Threading.WaitHandle ShutdownSignal { get { return _evnt; } }

            ManualResetEvent _evnt = new ManualResetEvent(false);
        }

        /// <summary>
        /// Example: a creator whose ContextType is a base class accepts any derived context, while
        /// an unrelated context type throws InvalidCastException before a command exists.
        /// </summary>
        UITaskCommand CreateTaskCommand(IUITaskContext context, TaskCompletedEventHandler onComplete)
        {
            ParameterChecker.NotNull(context);

            var creator = _creators[context.TaskType];
            if (!creator.ContextType.IsAssignableFrom(context.GetType()))
                throw new InvalidCastException();

            return new UITaskCommand(this, context.TaskType, creator, context, onComplete);
        }

        public bool RunTask(IUITaskContext context)
        {
            return RunTask(context, null);
        }

        /// <summary>
        /// Runs the command on the caller's thread; success stays false unless Execute raises the
        /// completion callback with a successful result.
        /// </summary>
        public bool RunTask(IUITaskContext context, TaskCompletedEventHandler onComplete)
        {
            if (_shutdown)
            {
                if (context is IDisposable)
                    ((IDisposable)context).Dispose();
                return false;
            }

            bool success = false;

            var command = CreateTaskCommand(context, (o, args) =>
                {
                    if (onComplete != null)
                        onComplete(o, args);
                    success = args.Success;
                });

            // Passing a never-shutdown state lets the inline run ignore the factory's own shutdown
            // flag after the check above.
            command.Execute(NoShutdown.Instance);

            return success;
        }

        public bool CancelUITask(string name)
        {
            Logger.DebugFormat("Cancel Task {0}", name);
            // The indexer throws KeyNotFoundException for an unregistered name before the
            // singleton lookup.
            var creator = _creators[name];

            lock (_singletons)
            {
                OnCompleteSingleton track = null;
                // Returns false when no singleton of this type is currently tracked.
                if (_singletons.TryGetValue(name, out track) && track != null)
                    return track.Cancel();
            }

            return false;
        }

        public void FocusUITask(string name)
        {
            Logger.DebugFormat("Focus Task {0}", name);
            var creator = _creators[name];

            lock (_singletons)
            {
                OnCompleteSingleton track = null;
                if (_singletons.TryGetValue(name, out track) && track != null)
                    track.Focus();
            }
        }

        /// <summary>
        /// Returns true as soon as the thread starts, not when Dispatch finishes; if the live
        /// command rejects the context, that thread disposes it.
        /// </summary>
        bool DispatchToTask(OnCompleteSingleton track, IUITaskContext context)
        {
            if (track == null)
                return false;

            // use a seperate thread because this could take a while
            Thread t = new Thread(() =>
                {
                    if (!track.Dispatch(context))
                    {
                        if (context is IDisposable)
                            ((IDisposable)context).Dispose();
                    }
                });

            t.Start();
            return true;
        }

        /// <summary>
        /// Only singleton types are handled; for other types, or when no command is tracked, the
        /// context is left untouched.
        /// </summary>
        public void DispatchToTask(IUITaskContext context)
        {
            if (_shutdown)
            {
                if (context is IDisposable)
                    ((IDisposable)context).Dispose();
                return;
            }

            var creator = _creators[context.TaskType];

            if ((creator.Flags & UITaskCreationFlags.Singleton) == UITaskCreationFlags.Singleton)
            {
                lock (_singletons)
                {
                    OnCompleteSingleton track = null;
                    _singletons.TryGetValue(context.TaskType, out track);

                    DispatchToTask(track, context);
                }
            }
        }

        /// <summary>
        /// On shutdown the caller is still notified, with a failed TaskCompletedEventArgs, and the
        /// context is disposed.
        /// </summary>
        public void SpawnTask(IUITaskContext context, TaskCompletedEventHandler onComplete)
        {
            if (_shutdown)
            {
                if (onComplete != null)
                    onComplete(this, new TaskCompletedEventArgs(null, false));
                if (context is IDisposable)
                    ((IDisposable)context).Dispose();
                return;
            }

            Logger.DebugFormat("Spawning Task {0}", context.TaskType);
            var creator = _creators[context.TaskType];

            if ((creator.Flags & UITaskCreationFlags.Singleton) == UITaskCreationFlags.Singleton)
            {
                TaskCompletedEventArgs completed = new TaskCompletedEventArgs(null, false);

                lock (_singletons)
                {
                    OnCompleteSingleton track = null;
                    _singletons.TryGetValue(context.TaskType, out track);
                    // A tracked singleton takes the new context and is brought to the front
                    // instead of a second command being queued.
                    if (DispatchToTask(track, context))
                    {
                        track.Focus();
                        Logger.DebugFormat("Singleton already exists for task {0}", context.TaskType);
                        return;
                    }

                    // Check, add and enqueue all run under one lock, so two concurrent spawns of
                    // the same type cannot both create commands; Add would otherwise throw on the
                    // duplicate key.
                    var command = CreateTaskCommand(context, onComplete);
                    track = new OnCompleteSingleton(command);
                    _singletons.Add(context.TaskType, track);

                    Logger.DebugFormat("Enqueing task for {0}", context.TaskType);
                    _queue.Enqueue(command);
                }
            }
            else
            {
                var command = CreateTaskCommand(context, onComplete);

                Logger.DebugFormat("Enqueing task for {0}", context.TaskType);
                _queue.Enqueue(command);
            }
        }

        /// <summary>
        /// Once the entry is gone, the next SpawnTask of this type creates and queues a new
        /// command.
        /// </summary>
        internal void RemoveSingleton(string name)
        {
            Logger.DebugFormat("Removing Singleton {0}", name);
            lock (_singletons)
            {
                _singletons.Remove(name);
            }
        }


        public void SpawnTask(IUITaskContext context)
        {
            SpawnTask(context, null);
        }


        /// <summary>
        /// Dictionary.Add throws ArgumentException if the name is already registered, so each name
        /// can be registered only once.
        /// </summary>
        public void Register(string name, UITaskCreationStrategy creator)
        {
            ParameterChecker.NotNull(name);
            ParameterChecker.NotNull(creator);

            _creators.Add(name, creator);
        }

        /// <summary>
        /// Applies the same type check as CreateTaskCommand but calls the creator directly,
        /// building the task without a command or queue.
        /// </summary>
        IUITask MakeTask(IUITaskContext context)
        {
            ParameterChecker.NotNull(context);
            var creator = _creators[context.TaskType];

            if (!creator.ContextType.IsAssignableFrom(context.GetType()))
                throw new InvalidCastException();

            return creator.Creator(context);
        }

        /// <summary>
        /// Thin wrapper kept in _singletons that forwards Dispatch, Focus and Cancel to the command
        /// it was created with.
        /// </summary>
        class OnCompleteSingleton
        {
            private UITaskCommand _command;

            public OnCompleteSingleton(UITaskCommand command)
            {
                _command = command;
            }


            public bool Dispatch(IUITaskContext context)
            {
                return _command.Dispatch(context);
            }

            public void Focus()
            {
                _command.Focus();
            }

            public bool Cancel()
            {
                return _command.Cancel();
            }
        }


        #region IDisposable Members

        public void Dispose()
        {
            // Five seconds is the grace period for the pool to finish after a normal shutdown.
            var wait = new TimeSpan(0, 0, 5);

            if (_pool != null)
            {
                if (!_pool.ShutdownState)
                    _pool.Shutdown(false);

                // If the threads are still running after that, shutdown is forced with true and
                // the join then waits without a time limit.
                if (!_pool.Join(wait))
                {
                    _pool.Shutdown(true);
                    _pool.Join();
                }
            }
        }

        #endregion

    }
}
