/*
 * Data-less event on the connected-desktop-closed topic. Dispatcher hands out a new dispatcher
 * bound to EventTopic on each read, and Publish sends a fresh empty instance with the caller as
 * sender through the broker from ServiceManager.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public sealed class ConnectedDesktopClosedEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/ConnectedDesktopClosedEvent";
		public delegate void EventDelegate(object sender, ConnectedDesktopClosedEventArgs args);

		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<ConnectedDesktopClosedEventArgs>(EventTopic); }
		}

		public static void Publish( object sender)
		{
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new ConnectedDesktopClosedEventArgs());
		}
	}
}
