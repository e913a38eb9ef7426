/*
 * Wraps a task context so it can be published on any topic chosen at call time; the args object is
 * both the sender and the payload.
 */
using PelvaVio.Core.EventBroker;

using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public class UITaskContextEventArgs : DataEventArgs<IUITaskContext>
	{
		public delegate void EventDelegate(object sender, UITaskContextEventArgs args);

		public UITaskContextEventArgs(IUITaskContext context) : base(context)
		{
		}

		public void Publish(string eventTopic)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(eventTopic, this, this);
		}
	}
}
