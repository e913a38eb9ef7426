/*
 * Request with no payload on the CanonIntegration topic. Publish sends a fresh instance with the
 * caller as sender through the broker, and Dispatcher returns a newly built dispatcher for the
 * topic on each read.
 */
using System;
using PelvaVio.Core.EventBroker;
using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class RequestCanonIntegrationEventArgs : EventArgs
	{
		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<RequestCanonIntegrationEventArgs>(EventTopic); }
		}

		public delegate void EventDelegate(object sender, RequestCanonIntegrationEventArgs args);
		public const string EventTopic = "event://PelvaVio/CanonIntegration";

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestCanonIntegrationEventArgs());
		}

		public RequestCanonIntegrationEventArgs()
		{
		}
	}
}
