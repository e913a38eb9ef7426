/*
 * Asks listeners on the RequestAttachInbox topic to attach a file path to the inbox. The args
 * object's Canceled flag lets a handler report back to the publisher.
 */
using System;
using PelvaVio.Core.EventBroker;
using static PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{   
    public class RequestAttachInboxEventArgs : EventArgs
    {
        public const string EventTopic = "event://PelvaVio/RequestAttachInbox";

        private string _filePath;

        public RequestAttachInboxEventArgs(string filePath)
        {
            _filePath = filePath;
            // Canceled starts as true, so it stays true unless some handler sets it to false.
            Canceled = true;
        }

        public bool Canceled { get; set; }

        public string FilePath
        {
            get { return _filePath; }
        }

        public static void Publish(object sender, string filePath)
        {
            Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestAttachInboxEventArgs(filePath));
        }

        /// <summary>
        /// Publishing an args object built by the caller keeps a reference the caller can read
        /// Canceled from afterwards; the other overload creates its own args and never returns it.
        /// </summary>
        public static void Publish(object sender, RequestAttachInboxEventArgs args)
        {
            Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, args);
        }

        public delegate void EventDelegate(object sender, RequestAttachInboxEventArgs args);
    }
}
