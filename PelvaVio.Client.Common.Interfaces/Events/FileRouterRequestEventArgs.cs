/*
 * Request to route a file: four settable, unchecked strings give the file, its folder, a
 * description and a target. Dispatcher gives subscribers a dispatcher on EventTopic, and Publish
 * sends the caller's instance there.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class FileRouterRequestEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/FileRouterRequest";
		public delegate void EventDelegate(object sender, FileRouterRequestEventArgs args);
		public string Filename { get; set; }
		public string FolderName { get; set; }
		public string RouteDescription { get; set; }
		public string RouteTo { get; set; }

		public static IEventDispatcher Dispatcher
		{
			get { return new EventDispatcher<FileRouterRequestEventArgs>(EventTopic); }
		}

		public static void Publish( object sender, FileRouterRequestEventArgs args)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender,  args);
		}
	}
}
