/*
 * Publish creates a new instance and sends it with the given sender through the service manager's
 * broker. Each read of Dispatcher constructs a separate EventDispatcher for this topic rather than
 * returning a cached one.
 */
using System;
using PelvaVio.Core.EventBroker;
using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	/// <summary>
	/// Request with no payload, sent on the BelnoRenWebDrive topic.
	/// </summary>
	public class RequestBelnoRenWebDriveEventArgs : EventArgs
	{
		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<RequestBelnoRenWebDriveEventArgs>(EventTopic); }
		}

		public delegate void EventDelegate(object sender, RequestBelnoRenWebDriveEventArgs args);
		public const string EventTopic = "event://PelvaVio/BelnoRenWebDrive";

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestBelnoRenWebDriveEventArgs());
		}

		public RequestBelnoRenWebDriveEventArgs()
		{
		}
	}
}
