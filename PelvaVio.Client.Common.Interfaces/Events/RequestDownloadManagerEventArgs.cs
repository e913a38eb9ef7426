/*
 * Data-free event asking for the download manager. Publish sends a new instance under the
 * RequestDownloadManager topic with the caller as sender, and each read of Dispatcher builds a new
 * dispatcher for that topic.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class RequestDownloadManagerEventArgs : EventArgs
    {
        public delegate void EventDelegate(object sender, RequestDownloadManagerEventArgs args);

        public const string EventTopic = "event://PelvaVio/RequestDownloadManager";

        public static IEventDispatcher Dispatcher
        {
            get { return new EventDispatcher<RequestDownloadManagerEventArgs>(EventTopic); }
        }

        public static void Publish(object sender)
        {
            PelvaVio.ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestDownloadManagerEventArgs());
        }

    }
}
