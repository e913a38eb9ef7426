/*
 * Event arguments with no data for the topic that requests opening the web drive. Publish sends a
 * fresh instance through the broker from ServiceManager.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class RequestOpenWebDriveEventArgs : EventArgs
	{
		public delegate void EventDelegate(object sender, RequestOpenWebDriveEventArgs args);

		public const string EventTopic = "event://PelvaVio/OpenWebDrive";

		public static IEventDispatcher Dispatcher
		{
			// Each read builds a new dispatcher bound to EventTopic.
			get { return new EventDispatcher<RequestOpenWebDriveEventArgs>(EventTopic); }
		}

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestOpenWebDriveEventArgs());
		}
	}
}
