/*
 * Data-less request for print driver configuration: Dispatcher gives subscribers a new dispatcher
 * on EventTopic at each read, and Publish sends a fresh empty instance there with the caller as
 * sender.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class RequestPrintDriverConfigurationEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/PrintDriverConfiguration";
		public delegate void EventDelegate(object sender, RequestPrintDriverConfigurationEventArgs args);

		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<RequestPrintDriverConfigurationEventArgs>(EventTopic); }
		}

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestPrintDriverConfigurationEventArgs());
		}
	}
}
