/*
 * Context-bound counterpart of ApplicationActionEvent: subclasses supply a user context and a
 * topic, and Publish sends the instance itself with the HostInfo as sender. Without a new()
 * constraint it offers no static Publish or Dispatcher.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public abstract class ApplicationContextActionEvent<T> : ContextBoundEventArgs, IApplicationEvent
		where T : ApplicationContextActionEvent<T>
	{
		protected abstract string GetEventTopic();

		protected ApplicationContextActionEvent(IUserContext context) : base(context)
		{
		}

		public delegate void EventDelegate(object sender, T args);

		public void Publish(HostInfo hostInfo)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(GetEventTopic(), hostInfo, this);
		}
	}
}
