/*
 * Signals connection idleness on EventTopic through one shared instance: the private constructor
 * and static Singleton mean every Publish sends the same object, passing false and true as the
 * broker's extra arguments.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class ConnectionIdleEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/ConnectionIdle";
		private ConnectionIdleEventArgs() { }
		private static ConnectionIdleEventArgs Singleton = new ConnectionIdleEventArgs();

		public static void Publish( object sender)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<ConnectionIdleEventArgs>>(EventTopic,sender, Singleton, false, true);
		}
	}
}
