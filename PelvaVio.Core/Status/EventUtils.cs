using System;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using BelnoRen.Shared;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Core.Status
{
    /// <summary>
    /// A utility helper for events.
    /// </summary>
    [DebuggerNonUserCode]
    public static class EventUtils
    {
        private static ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// An invokation type.
        /// </summary>
        public enum ControlInvokeType
        {
            /// <summary>
            /// Invoke the method on a control's thread and wait until it
            /// has run or the control is disposed.
            /// </summary>
            SynchronousInvoke,
            /// <summary>
            /// Asynchronously invoke the method on a control's thread.
            /// Also known as Control.BeginInvoke.
            /// </summary>
            AsynchronousInvoke,
            /// <summary>
            /// Invoke the method directly ignoring any control associations.
            /// </summary>
            DirectInvoke,
            /// <summary>
            /// The toolbar's name for a synchronous invoke: its wait also ends when the control
            /// is disposed, so it can't hang on a closed toolbar.
            /// </summary>
            RetryTimeout = SynchronousInvoke,
        };

        /// <summary>
        /// Fires an event on the proper thread; a control's thread is waited for until it has run it.
        /// </summary>
        public static void BeginInvoke(Delegate method, object sender, System.EventArgs argument)
        {
            // An empty event name is used in the error log when a handler fails.
            BeginInvoke(string.Empty, method, sender, argument);
        }

        static bool ControlShouldInvoke(Control control)
        {
            // A control without a handle, or one already disposed, cannot marshal a call, so the
            // caller must run the handler directly.
            return (control != null) && !control.IsDisposed && control.IsHandleCreated && control.InvokeRequired;
        }

        static bool ControlShouldInvoke(EventUtils.ControlInvokeType invokeType, Control control)
        {
            // DirectInvoke and targets that are not controls always run on the calling thread, and
            // so does a control that can no longer marshal a call (Mono answers InvokeRequired for a
            // closed window from another thread).
            if (invokeType == ControlInvokeType.DirectInvoke)
                return false;
            return ControlShouldInvoke(control);
        }

        /// <summary>
        /// Fires an event on the proper thread; a control's thread is waited for until it has run it.
        /// </summary>
        public static void BeginInvoke(string eventName, Delegate method, object sender, System.EventArgs argument)
        {
            BeginInvoke(eventName, ControlInvokeType.SynchronousInvoke, method, new object[] { sender, argument });
        }

        /// <summary>
        /// Posts the call to the control's thread and blocks until it has run or the control is
        /// disposed, so a control closing mid-wait cannot hang the caller.
        /// </summary>
        internal static void SynchronousInvoke(string eventName, Control control, Delegate method, params object[] arguments)
        {
            ManualResetEvent mre = new ManualResetEvent(false);
            // The handle may already be closed when Disposed fires late, so Set can throw
            // ObjectDisposedException; that is ignored.
            EventHandler disposed = delegate { try { mre.Set(); } catch (ObjectDisposedException) { } };
            control.Disposed += disposed;
            try
            {
                // Raises a ControlInvokeException naming the event and target method if the
                // control is already disposed.
                ControlInvokeException.Assert(!control.IsDisposed, eventName, Core.EventBroker.Resources.MethodToString(method.Target.GetType(), method.Method.Name));
                IAsyncResult ar = control.BeginInvoke(method, arguments);
                // Wakes on whichever comes first: the invoke finishing or the control being
                // disposed.
                WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, mre });
            }
            catch (ObjectDisposedException ode)
            {
                Logger.Error(ode);
            }
            finally
            {
                // The handler is detached before the event is closed, so a later Disposed cannot
                // touch a closed handle.
                control.Disposed -= disposed;
                mre.Close();
            }
        }

        /// <summary>
        /// Fires an event on the proper thread, as the invoke type says.
        /// </summary>
        public static void BeginInvoke(string eventName, ControlInvokeType invokeType, Delegate method, params object[] arguments)
        {
            // Each handler in a multicast delegate is run on its own, so one failing handler does
            // not stop the rest.
            foreach (Delegate current in method.GetInvocationList())
            {
                try
                {
                    // Only handlers whose target is a control needing a thread switch are
                    // marshalled; all others run inline.
                    if (ControlShouldInvoke(invokeType, current.Target as Control))
                    {
                        if (invokeType == ControlInvokeType.SynchronousInvoke)
                            SynchronousInvoke(eventName, (Control)current.Target, current, arguments);
                        else
                            ((Control)current.Target).BeginInvoke(current, arguments);
                    }
                    else
                    {
                        // DynamicInvoke wraps handler exceptions in TargetInvocationException,
                        // which is unwrapped below.
                        current.DynamicInvoke(arguments);
                    }
                }
                catch (ThreadAbortException)
                {
                    // Thread aborts are passed on so the thread can end; everything else is logged
                    // and reported.
                    throw;
                }
                catch (System.Exception e)
                {
                    if (e is TargetInvocationException && e.InnerException != null)
                        e = e.InnerException;

                    string scrubbedException = Core.EventBroker.Resources.EventInvokeErrorMessage(eventName, 
                        Core.EventBroker.Resources.MethodToString(current.Target != null ? current.Target.GetType() : current.Method.DeclaringType, current.Method.Name));
                    Logger.Error(scrubbedException, e);
                    // Errors are reported asynchronously so that the other handlers still run.
                    ExceptionHandling.Instance.OnErrorAsync(e);
                }
            }
        }
    }
}
