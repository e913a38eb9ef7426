/*
 * Defines the request-client-notify event: a topic, a dispatcher for that topic, and a Publish
 * helper that sends an argument with no data through the broker.
 */
namespace PelvaVio.Client.Common.Interfaces.Events
{
    using System;
    using PelvaVio;
    using PelvaVio.Core.EventBroker;

    public class RequestClientNotifyEventArgs : EventArgs
    {
        public const string EventTopic = "event://PelvaVio/RequestClientNotify";

        public static IEventDispatcher Dispatcher
        {
            // A new dispatcher is created on every access rather than cached.
            get { return new EventDispatcher<RequestClientNotifyEventArgs>(EventTopic); }
        }

        public static void Publish(object sender)
        {
            // Fetches the broker from ServiceManager on each call, so it must already be
            // registered.
            var eventBroker = ServiceManager.Instance.Get<IEventBroker>();
            eventBroker.Publish<EventDelegate>(EventTopic, sender, new RequestClientNotifyEventArgs());
        }

        public delegate void EventDelegate(object sender, RequestClientNotifyEventArgs args);
    }
}
