/*
 * Publish sends a new instance, with the caller as sender, through the broker from the service
 * manager. Dispatcher builds a new EventDispatcher bound to the same topic on every read, so two
 * reads never return the same object.
 */
using System;
using PelvaVio.Core.EventBroker;
using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	/// <summary>
	/// Request with no payload, sent on the BelnoRenHome topic.
	/// </summary>
	public class RequestBelnoRenHomeEventArgs : EventArgs
	{
		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<RequestBelnoRenHomeEventArgs>(EventTopic); }
		}

		public delegate void EventDelegate(object sender, RequestBelnoRenHomeEventArgs args);
		public const string EventTopic = "event://PelvaVio/BelnoRenHome";

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestBelnoRenHomeEventArgs());
		}

		public RequestBelnoRenHomeEventArgs()
		{
		}
	}
}
