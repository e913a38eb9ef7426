/*
 * Two IEventDispatcher implementations: one publishes a fresh, default-constructed T on a broker
 * topic, and the other forwards the call straight to a wrapped EventHandler.
 */
using System;

namespace PelvaVio.Core.EventBroker
{
	public class EventDispatcher<T> : IEventDispatcher
		where T : EventArgs, new()
	{
		private string _topic;
		private bool _background;

		public EventDispatcher(string topic, bool background)
		{
			_topic = topic;
			_background = background;
		}

		public EventDispatcher(string topic)
			: this(topic, false)
		{ }

		private delegate void EventDelegate(object sender, T args);

		public void Dispatch(object sender, EventArgs args)
		{
			// The incoming args are ignored; each dispatch sends a new T instance, in the
			// background when the dispatcher was built with that flag.
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(
				_topic, sender, new T(), _background);
		}
	}

	public class EventDelgateDispatcher : IEventDispatcher
	{
		private EventHandler _handler;

		public EventDelgateDispatcher(EventHandler handler)
		{
			_handler = handler;
		}

		public void Dispatch(object sender, EventArgs args)
		{
			this._handler(sender, args);
		}
	}
}
