/*
 * Sealed, data-less request to show the client view. Dispatcher returns a new dispatcher bound to
 * EventTopic on every read, and Publish sends a fresh empty instance on that same topic with the
 * caller as sender, through the broker from ServiceManager.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public sealed class ShowClientViewEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/ShowClientViewEvent";
		public const string EventTopicDeferred = "event://PelvaVio/ShowClientViewEventDeferred";
		public delegate void EventDelegate(object sender, ShowClientViewEventArgs args);

		public static IEventDispatcher Dispatcher
		{
			get {return new EventDispatcher<ShowClientViewEventArgs>(EventTopic); }
		}

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new ShowClientViewEventArgs());
		}
	}
}
