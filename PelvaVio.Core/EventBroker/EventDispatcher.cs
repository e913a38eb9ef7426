/*
 * Implements IEventDispatcher by publishing to a broker topic, optionally on a background thread,
 * using the IEventBroker fetched from ServiceManager on each Dispatch.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Core.EventBroker
{
	public class EventDispatcher<T> : IEventDispatcher where T : EventArgs, new()
	{
		private string _topic;
		private bool _background;

		private delegate void EventDelegate(object sender, T args);

		public EventDispatcher(string topic, bool background)
		{
			_topic = topic;
			_background = background;
		}

		public EventDispatcher(string topic) : this(topic, false) { }

		public void Dispatch(object sender, EventArgs args)
		{
			// The published args are a new T built by its parameterless constructor, which is what
			// the new() constraint allows.
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(
				_topic, sender, new T(), _background);
		}
	}
}
