/*
 * Adapts a plain EventHandler to IEventDispatcher, so Dispatch calls the wrapped handler directly
 * with the sender and args it is given.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Core.EventBroker
{
	public class EventDelgateDispatcher : IEventDispatcher
	{
		private EventHandler _handler;

		public EventDelgateDispatcher(EventHandler handler)
		{
			_handler = handler;
		}

		public void Dispatch(object sender, EventArgs args)
		{
			_handler.Invoke(sender, args);
		}
	}
}
