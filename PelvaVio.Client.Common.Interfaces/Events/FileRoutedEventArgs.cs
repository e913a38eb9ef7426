/*
 * Two file-routing events. FileRoutedSuccessEventArgs is a settable record of a routed file's
 * name, client and outcome flags with a Dispatcher for subscribers; FileRoutedEventArgs offers a
 * file that a handler can claim. Each publishes the caller's instance on its own topic.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class FileRoutedSuccessEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/FileRoutedSuccessEventArgs";
		public delegate void EventDelegate(object sender, FileRoutedSuccessEventArgs args);
		public string Filename      { get; set; }
		public string Client        { get; set; }
		public bool   Canceled      { get; set; }
		public bool   BelnoRenExiting {get ; set; }


		public static IEventDispatcher Dispatcher
		{
			get {   return new EventDispatcher<FileRoutedSuccessEventArgs>(EventTopic); } 
		}

        public static void Publish(object sender, FileRoutedSuccessEventArgs args)
		{
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender,  args);
		}
	}

	public class FileRoutedEventArgs : EventArgs
	{
        public const string EventTopic = "event://PelvaVio/FileRoutedEventArgs";
        /// <summary>
        /// Starts canceled with the filename set; only FileConsumed changes either value, because
        /// both setters are private.
        /// </summary>
        public FileRoutedEventArgs(string filename)
        {
            Canceled     = true;
            Filename     = filename;
        }

        public string Filename { get; private set; }

        public bool Canceled { get; private set; }

        /// <summary>
        /// Claims the file: for new FileRoutedEventArgs("a.pdf"), after this call Canceled reads
        /// false and Filename reads null.
        /// </summary>
        public void FileConsumed()
		{
			Canceled     = false;
			Filename     = null;
		}

        public delegate void EventDelegate(object sender, FileRoutedEventArgs args);
        public static void Publish(object sender, FileRoutedEventArgs args)
		{
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, args);
		}
	}
}
