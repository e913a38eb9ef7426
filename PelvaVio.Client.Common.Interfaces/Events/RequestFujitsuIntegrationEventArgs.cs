/*
 * Request with no payload on the FujitsuIntegration topic. Publish hands a new instance and the
 * sender to the service manager's broker, and every read of Dispatcher creates a new dispatcher
 * for the topic.
 */
using System;
using PelvaVio.Core.EventBroker;

using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class RequestFujitsuIntegrationEventArgs : EventArgs
	{
		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<RequestFujitsuIntegrationEventArgs>(EventTopic); }
		}

		public delegate void EventDelegate(object sender, RequestFujitsuIntegrationEventArgs args);
		public const string EventTopic = "event://PelvaVio/FujitsuIntegration";

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestFujitsuIntegrationEventArgs());
		}

		public RequestFujitsuIntegrationEventArgs()
		{
		}
	}
}
