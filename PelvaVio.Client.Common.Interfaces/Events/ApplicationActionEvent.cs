/*
 * Base for events whose topic comes from the concrete subclass T. GetEventTopic is an instance
 * method, so the static Dispatcher and Publish first build a throwaway T through the new()
 * constraint just to read the topic. Publish(object) then sends a fresh default T, not any
 * existing instance.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public abstract class ApplicationActionEvent<T> : System.EventArgs, IApplicationEvent
		where T : ApplicationActionEvent<T>, new()
	{
		protected abstract string GetEventTopic();

		public static IEventDispatcher Dispatcher
		{
			get
			{
				T instance = new T();
				return new EventDispatcher<T>(instance.GetEventTopic());
			}
		}

		public static void Publish(object sender)
		{
			T instance = new T();
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(instance.GetEventTopic(), sender, instance);
		}

		public delegate void EventDelegate(object sender, T args);

		public void Publish(HostInfo hostInfo)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(GetEventTopic(), hostInfo, this);
		}
	}
}
