/*
 * Event arguments with no data for the topic that requests closing the web drive. Publish sends a
 * fresh instance through the broker from ServiceManager.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class RequestCloseBelnoRenWebDriveEventArgs : EventArgs
	{
		public delegate void EventDelegate(object sender, RequestCloseBelnoRenWebDriveEventArgs args);

		public const string EventTopic = "event://PelvaVio/DisconnectWebDrive";

		public static IEventDispatcher Dispatcher
		{
			// Each read builds a new dispatcher bound to EventTopic.
			get { return new EventDispatcher<RequestCloseBelnoRenWebDriveEventArgs>(EventTopic); }
		}

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestCloseBelnoRenWebDriveEventArgs());
		}
	}
}
