/*
 * Binds one publisher event to a topic. Construction attaches a handler to the event, each raise
 * forwards to the topic's subscribers, and Dispose detaches the handler. The publisher is held
 * weakly.
 */
using System;
using System.Reflection;

namespace PelvaVio.Core.EventBroker
{
	internal class Publication : IDisposable
	{
		private EventInfo eventInfo;
		private WeakReference publisher;
		private EventTopic eventTopic;
		private bool _silent;

		public Publication(EventTopic eventTopic,object publisher, EventInfo eventInfo, bool silent)
		{
			_silent = silent;
			this.eventInfo = eventInfo;
			this.publisher = new WeakReference(publisher);
			this.eventTopic = eventTopic;

			this.eventInfo.AddEventHandler(publisher, NotifyDelegate);
		}
		public object Publisher
		{
			get { return publisher.Target; }
		}
		public void Notify(object sender, EventArgs args)
		{
			eventTopic.Fire(eventInfo, sender, args, _silent);
		}
		public void Dispose()
		{
			object publisherObj = Publisher;
			if (publisherObj != null)
				eventInfo.RemoveEventHandler(publisherObj, NotifyDelegate);
		}
		/// <summary>
		/// A new delegate is built on each read; RemoveEventHandler still matches it because
		/// delegate equality compares target and method.
		/// </summary>
		private Delegate NotifyDelegate
		{
			get { return Delegate.CreateDelegate(eventInfo.EventHandlerType, this, this.GetType().GetMethod("Notify")); }
		}
	}
}
