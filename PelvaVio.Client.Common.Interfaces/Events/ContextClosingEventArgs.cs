/*
 * Announces that a user context is closing. The private constructor means instances come only from
 * Publish, which wraps the context and sends it on EventTopic with true as the broker's extra
 * argument.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class ContextClosingEventArgs : ContextBoundEventArgs
	{
		public const string EventTopic = "event://PelvaVio/ContextClosing";

		public delegate void EventDelegate(object sender, ContextClosingEventArgs args);

		private ContextClosingEventArgs(IUserContext context) : base(context) {}

		public static void Publish(object sender, IUserContext context)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new ContextClosingEventArgs(context), true);
		}
	}
}
