/*
 * Bridges a named system wait handle into the event broker. The constructor registers with the
 * broker and starts a background MTA thread. Run waits on either the stop event or the named
 * event, and publishes a RequestBelnoRenWebSiteEventArgs action each time the named event fires.
 * Any process that opens the same name can signal it. Dispose unregisters, sets the stop event and
 * joins the thread, so the named handle is closed before Dispose returns.
 */
using System;
using System.Threading;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Common.Interfaces
{
	[ServiceImplementation(ServiceLocation.ProcessLocal, ServiceConfiguration.DoNotReplaceExisting, typeof(RequestBelnoRenPortalHandler))]
	internal class RequestBelnoRenPortalHandler : IDisposable
	{
		private static readonly ILog Logger = LogManager.GetLogger();

		private readonly ManualResetEvent _stop;
		private readonly Thread _waitForSignal;

		public RequestBelnoRenPortalHandler()
		{
			ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
			// Starts unsignalled, so Run keeps waiting until Dispose sets it.
			_stop = new ManualResetEvent(false);
			_waitForSignal = new Thread(Run);
			// Marked as background so an undisposed handler does not keep the process alive.
			_waitForSignal.IsBackground = true;
			_waitForSignal.SetApartmentState(ApartmentState.MTA);
			_waitForSignal.Start();
		}

		public void Dispose()
		{
			ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
			_stop.Set();
			// Blocks until Run sees the stop signal and closes its handle.
			_waitForSignal.Join();
		}

		private void Run()
		{
			// Named and auto-reset, so each Set from another process wakes this wait once and then
			// resets.
			var handle = new EventWaitHandle(false, EventResetMode.AutoReset, @"event://PelvaVio/BelnoRenWebSiteRequest");
			// The stop event is at index 0, so WaitAny returning 0 ends the loop.
			var handles = new WaitHandle[] { _stop, handle };
			int pollEvent;
			// A 12-hour timeout returns WaitHandle.WaitTimeout, which is not 0, so the loop simply
			// waits again.
			while ((pollEvent = WaitHandle.WaitAny(handles, TimeSpan.FromHours(12), false)) != 0)
			{
				try
				{
					// Filters out timeouts, so only index 1, the named event, publishes.
					if (pollEvent == 1)
					{
						ApplicationActionEvent<RequestBelnoRenWebSiteEventArgs>.Publish(new object());
					}
				}
				catch (Exception ex)
				{
					// Errors are logged and the loop goes on, so one failed publish does not stop
					// listening.
					Logger.Error(ex);
				}
			}

			handle.Close();
		}
	}
}
