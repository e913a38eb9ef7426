/*
 * Announces that a file route ended for the named file; Filename is settable and unchecked, and
 * Publish sends the caller's own instance on EventTopic with the given sender.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class FileRouteExitedEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/FileRouteExitedEventArgs";
		public delegate void EventDelegate(object sender, FileRouteExitedEventArgs args);
		public string Filename { get; set; }

		public static void Publish(object sender, FileRouteExitedEventArgs args)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender,  args);
		}
	}
}
