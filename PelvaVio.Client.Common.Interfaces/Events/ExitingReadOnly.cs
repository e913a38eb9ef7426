/*
 * Sends a notice with no payload on the ExitingReadOnly topic; each Publish call creates a new
 * instance and sends it through the service manager's broker.
 */
using System;
using PelvaVio.Core.EventBroker;
using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class ExitingReadOnly : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/ExitingReadOnly";

		public delegate void EventDelegate(object sender, ExitingReadOnly args);

		public ExitingReadOnly()
		{
		}

		public static void Publish(object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new ExitingReadOnly());
		}
	}
}
