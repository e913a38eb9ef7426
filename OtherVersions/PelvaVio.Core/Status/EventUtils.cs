using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelnoRen.Shared;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Core.Status
{
	/// <summary>
	/// Helpful methods in dealing with events in the context of the user interface.
	/// </summary>
	[DebuggerNonUserCode]
	public static class EventUtils
	{
		private static ILog Logger = LogManager.GetLogger();

		/// <summary>
		/// Defines how to presume the execution of the call
		/// </summary>
		public enum ControlInvokeType
		{
			/// <summary>
			/// Block the current thread until the results of the handler are processed in the appropriate thread
			/// </summary>
			SynchronousInvoke,

			/// <summary>
			/// Dispatch the call into the controls invocation process and return, never blocking the current thread
			/// </summary>
			AsynchronousInvoke,

			/// <summary>
			/// Assume that the current thread is the correct one for the controls, if they provide blocking methods, the current thread may block on this call, do not use unless you are SURE
			/// that the thread is correct.
			/// </summary>
			DirectInvoke
		}

		/// <summary>
		/// Dispatches the call to the given method in a thread-safe way.  This asumes that the
		/// target of the delegate is a Windows.Forms.Control.
		/// </summary>
		public static void BeginInvoke(Delegate method, object sender, EventArgs argument)
		{
			BeginInvoke(string.Empty, method, sender, argument);
		}

		/// <summary>
		/// A disposed control or one without a handle cannot marshal a call, so those are treated
		/// as needing no invoke.
		/// </summary>
		private static bool ControlShouldInvoke(Control control)
		{
			return control != null && !control.IsDisposed && control.IsHandleCreated && control.InvokeRequired;
		}

		private static bool ControlShouldInvoke(ControlInvokeType invokeType, Control control)
		{
			// DirectInvoke and non-control targets always run on the calling thread.
			if (invokeType == ControlInvokeType.DirectInvoke || control == null)
				return false;

			return control.InvokeRequired;
		}

		/// <summary>
		/// Dispatches the call to the given method in a thread-safe way.  This asumes that the
		/// target of the delegate is a Windows.Forms.Control.
		/// </summary>
		public static void BeginInvoke(string eventName, Delegate method, object sender, EventArgs argument)
		{
			BeginInvoke(eventName, ControlInvokeType.SynchronousInvoke, method, sender,argument);
		}

		/// <summary>
		/// A private method for dealing with control invoking that utilizes a ManualResetEvent
		/// to wait for completion without the possibility of blocking the system.
		/// </summary>
		internal static void SynchronousInvoke(string eventName, Control control, Delegate method, params object[] arguments)
		{
			// Signalled when the control is disposed, so the wait below ends even if the queued
			// call never runs.
			ManualResetEvent mre = new ManualResetEvent(false);
			EventHandler disposedcallback = delegate(object o, EventArgs e)
			{
				if (mre != null)
				{
					try
					{
						mre.Set();
					}
					catch (ObjectDisposedException) {}
				}
			};

			// Subscribed before the disposed check and BeginInvoke, so a dispose racing with the
			// call still releases the wait.
			control.Disposed += disposedcallback;
			try
			{
				// Fails early for an already-disposed control, since BeginInvoke on it would not
				// run the delegate.
				ControlInvokeException.Assert(control.IsDisposed == false,
											  eventName,
											  Resources.MethodToString(method.Target.GetType(), method.Method.Name));

				IAsyncResult result = control.BeginInvoke(method, arguments);
				// Blocks until the call completes or the control is disposed, whichever happens
				// first; the delegate's own exception is not rethrown here.
				WaitHandle.WaitAny(new WaitHandle[] { result.AsyncWaitHandle, mre });
			}
			catch (ObjectDisposedException e)
			{
				Logger.Error(e);
				return;
			}
			finally
			{
				// Unhooked before the event is closed so a later dispose cannot call Set on a
				// closed handle; the ObjectDisposedException catch covers the remaining race.
				control.Disposed -= disposedcallback;
				mre.Close();
			}
		}

		/// <summary>
		/// Dispatches the call to the given method in a thread-safe way.  This makes no assumptions that the
		/// target of the delegate is a Windows.Forms.Control and will simply DynamicInvoke the class if it
		/// is not.  If the target of the event is a Windows.Forms.Control, then this method defers to that
		/// object for invoking the method.
		/// </summary>
		public static void BeginInvoke(string eventName, ControlInvokeType invokeType, Delegate method, params object[] arguments)
		{
			// Each delegate in a multicast chain is dispatched separately, so one failing handler
			// does not stop the rest, and each may need its own control thread.
			foreach (Delegate del in method.GetInvocationList())
			{
				try
				{
					if (ControlShouldInvoke(invokeType, del.Target as Control))
					{
						if(invokeType == ControlInvokeType.SynchronousInvoke)
							SynchronousInvoke(eventName, (Control)del.Target, del, arguments);
						else
							((Control)del.Target).BeginInvoke(del, arguments);
					}
					else
					{
						del.DynamicInvoke(arguments);
					}
				}
				catch (ThreadAbortException)
				{
					// Rethrown so thread aborts are not swallowed by the general catch below.
					throw;
				} // really get out of here
				catch (Exception ex) // This protects us from callers.
				{
					// DynamicInvoke wraps handler exceptions, so the inner one is unwrapped to log
					// the real cause.
					if (ex is TargetInvocationException && ex.InnerException != null)
						ex = ex.InnerException;

					string message = Resources.EventInvokeErrorMessage(eventName,
					                                                   Resources.MethodToString(del.Target != null ? del.Target.GetType() : del.Method.DeclaringType, del.Method.Name));

					Logger.Error(message, ex);
					ExceptionHandling.Instance.OnErrorAsync(ex);
				}
			}
		}
	}
}
