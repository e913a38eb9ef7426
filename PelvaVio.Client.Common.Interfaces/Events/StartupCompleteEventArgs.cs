/*
 * Announces through the event broker that startup has finished, using data-free args on the
 * StartComplete topic.
 */
using System;
using PelvaVio.Core.EventBroker;
using static PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class StartupCompleteEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/StartComplete";

		public StartupCompleteEventArgs()
		{
		}

		public static void Publish(object sender)
		{
			// Unlike the other Publish helpers, this one passes an extra true argument to the
			// broker.
			Instance.Get<IEventBroker>().Publish<EventDelegate>(
				EventTopic, sender, new StartupCompleteEventArgs(), true);
		}

		public delegate void EventDelegate(object sender, StartupCompleteEventArgs args);
	}
}
