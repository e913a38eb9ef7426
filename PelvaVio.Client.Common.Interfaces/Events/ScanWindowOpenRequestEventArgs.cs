/*
 * Sealed, data-less request to open the scan window; Dispatcher returns a new dispatcher bound to
 * EventTopic on every read, and Publish sends a fresh instance on that topic with the given
 * sender.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public sealed class ScanWindowOpenRequestEventArgs : EventArgs
	{
        public const string EventTopic = "event://PelvaVio/ScanWindowOpenRequest";
		public delegate void EventDelegate(object sender, ScanWindowOpenRequestEventArgs args);

		public static IEventDispatcher Dispatcher
		{
			get {return new EventDispatcher<ScanWindowOpenRequestEventArgs>(EventTopic); }
		}

        public static void Publish(object sender)
		{
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new ScanWindowOpenRequestEventArgs());
		}
	}
}
