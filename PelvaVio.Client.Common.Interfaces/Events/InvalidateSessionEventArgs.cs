/*
 * Session invalidation signal with no sender and no data. Publish and PublishSync both send a new
 * instance on EventTopic, using EventHandler as the delegate type, and differ only in that
 * PublishSync passes false as the extra broker argument.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class InvalidateSessionEventArgs : EventArgs
	{
        public const string EventTopic = "event://PelvaVio/InvalidateSession";

		public static void Publish()
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<InvalidateSessionEventArgs>>(EventTopic, null, new InvalidateSessionEventArgs());
		}

        public static void PublishSync()
        {
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<InvalidateSessionEventArgs>>(EventTopic, null, new InvalidateSessionEventArgs(),false);
        }
	}
}
