/*
 * Sealed, data-less notice on the scan-window-closed topic: subscribers obtain a dispatcher
 * through Dispatcher, and Publish sends a new empty instance with the caller as sender through the
 * broker from ServiceManager.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public sealed class ScanWindowClosedRequestEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/ScanWindowClosed";
		public delegate void EventDelegate(object sender, ScanWindowClosedRequestEventArgs args);

		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<ScanWindowClosedRequestEventArgs>(EventTopic); }
		}

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new ScanWindowClosedRequestEventArgs());
		}
	}
}
