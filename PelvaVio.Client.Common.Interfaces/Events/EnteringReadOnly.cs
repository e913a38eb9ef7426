/*
 * Sends a notice with no payload on the EnteringReadOnly topic, building a new instance on each
 * Publish call and passing the caller as sender.
 */
using System;
using PelvaVio.Core.EventBroker;

using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class EnteringReadOnly : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/EnteringReadOnly";

		public delegate void EventDelegate(object sender, EnteringReadOnly args);

		public EnteringReadOnly()
		{
		}

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new EnteringReadOnly());
		}
	}
}
