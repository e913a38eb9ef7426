/*
 * Topic and delegate for engagement-options changes; the event holds no data of its own, so
 * Publish forwards whatever instance the caller built on EventTopic.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class EngagementOptionsChangedEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/EngagementOptionsChanged";
		public delegate void EventDelegate(object sender, EngagementOptionsChangedEventArgs args);

		public static void Publish(object sender, EngagementOptionsChangedEventArgs args)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender,  args);
		}
	}
}
