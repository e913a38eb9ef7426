/*
 * Runs a UI task as a command and keeps the calling thread's Windows Forms messages flowing until
 * the task finishes. Execute builds the task from the creation strategy and the stored context,
 * subscribes to its completion, publishes it in _uitask and starts it. Focus, Cancel and Dispatch
 * act only on the published task, and do nothing or return false while none is set. On completion,
 * the handler removes this name's singleton from the factory, calls the supplied callback, then
 * releases Execute's loop, whose finally clears the task and disposes the task and context.
 */
using System;
using System.Threading;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Implementation
{
    internal class UITaskCommand : ICommand
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        private readonly UITaskCreationStrategy _strategy;
        private readonly TaskCompletedEventHandler _onComplete;
        private readonly string _name;
        private readonly UITaskFactory _factory;

        /// <summary>
        /// Set only by task_OnCompleted; Execute polls it instead of blocking so messages keep
        /// being pumped.
        /// </summary>
        private readonly ManualResetEvent _complete = new ManualResetEvent(false);
        /// <summary>
        /// Guards _uitask between Dispatch and the clearing in Execute's finally; Focus and Cancel
        /// read the field without it.
        /// </summary>
        private readonly Object _lock = new Object();
        private IUITask _uitask;
        private IUITaskContext _context;

        public UITaskCommand(UITaskFactory factory, string name, UITaskCreationStrategy strategy, IUITaskContext context, TaskCompletedEventHandler onComplete)
        {
            _factory = factory;
            _name = name;
            _strategy = strategy;
            _context = context;
            _onComplete = onComplete;
        }

        /// <summary>
        /// Reads the field once, so the caller works with one snapshot even if Execute clears the
        /// field afterward.
        /// </summary>
        private bool GetTask(out IUITask task)
        {
            task = _uitask;
            return task != null;
        }

        public void Focus()
        {
            IUITask focused;
            if (GetTask(out focused)) focused.Focus();
        }

        public bool Cancel()
        {
            IUITask cancelled;
            return GetTask(out cancelled) && cancelled.Cancel();
        }

        public bool Dispatch(IUITaskContext context)
        {
            IUITask dispatched;
            lock (_lock)
            {
                bool focused;
                if (GetTask(out dispatched))
                {
                    focused = dispatched.Dispatch(context);
                    return focused;
                }
            }
            return false;
        }

        public void Execute(IShutdownState state)
        {
            IUITask utask = null;
            try
            {
                utask = _strategy.Creator(_context);
                try
                {
                    utask.OnCompleted += task_OnCompleted;
                    // Published before Start so Focus, Cancel and Dispatch can reach the task
                    // while it runs.
                    _uitask = utask;
                    utask.Start();

                    // Waits up to 10 ms per round, then pumps pending messages, so the task's UI
                    // stays responsive on this thread.
                    while (!_complete.WaitOne(10, false))
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    Logger.DebugFormat("Execute: Successful exit of task process {0}", _name);
                }
                catch (ThreadAbortException)
                {
                    // Routes the failure through the normal completion path, so the singleton is
                    // removed, the callback runs and the wait event is set.
                    task_OnCompleted(this, new TaskCompletedEventArgs(utask, false));
                }
                catch (Exception e)
                {
                    ExceptionHandling.Instance.OnError(e);
                    task_OnCompleted(this, new TaskCompletedEventArgs(utask, false));
                }
            }
            catch (ThreadAbortException)
            {
                //Don't re-raise - VERY IMPORTANT!
            }
            catch (Exception e)
            {
                ExceptionHandling.Instance.OnError(e);
                // When the creator itself threw, no completion handler ran, so the singleton entry
                // is removed here instead.
                if (utask == null)
                    _factory.RemoveSingleton(_name);
            }
            finally
            {
                lock (_lock)
                    if (GetTask(out utask)) _uitask = null;

                if (utask != null)
                    utask.Dispose();
                if (_context != null)
                {
                    if (_context is IDisposable)
                    {
                        var disposable = _context as IDisposable;
                        disposable.Dispose();
                    }
                    _context = null;
                }
            }
        }

        private void task_OnCompleted(object sender, TaskCompletedEventArgs e)
        {
            _factory.RemoveSingleton(_name);
            Logger.DebugFormat("task_OnCompleted Success={0}, Name={1}", e.Success, _name);
            // Releases the polling loop in Execute only after the callback below has finished.
            try
            {
                if (_onComplete != null)
                    _onComplete(sender, e);
            }
            finally
            {
                _complete.Set();
            }
            IUITask task;
            // Detaches this handler from whichever task is still published at this point.
            if (GetTask(out task))
            {
                task.OnCompleted -= task_OnCompleted;
            }
        }

        /// <summary>
        /// Holds no cleanup; the task and context are disposed at the end of Execute.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
