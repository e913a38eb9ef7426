/*
 * Getting-started request with two topic strings: Publish sends the caller's instance on
 * EventTopic, while Dispatcher hands out a dispatcher bound to EventTopicDeferred, so the two
 * members use different topics.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class GettingStartedEventArgs : EventArgs
	{
	    public const string EventTopic = "event://PelvaVio/GettingStartedRequest";
        public const string EventTopicDeferred = "event://PelvaVio/GettingStartedRequestDeferred";
		public delegate void EventDelegate(object sender, GettingStartedEventArgs args);

		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<GettingStartedEventArgs>(EventTopicDeferred); }
		}

		public static void Publish(object sender, GettingStartedEventArgs args)
		{
		    ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, args);
		}
	}
}
