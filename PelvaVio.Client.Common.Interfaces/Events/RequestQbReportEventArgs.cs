/*
 * Data-less request event on the QBReport topic; Dispatcher and Publish both use EventTopic, and
 * Publish sends a fresh empty instance from the given sender.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class RequestQbReportEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/QBReport";
		public delegate void EventDelegate(object sender, RequestQbReportEventArgs args);

		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<RequestQbReportEventArgs>(EventTopic); }
		}

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestQbReportEventArgs());
		}
	}
}
