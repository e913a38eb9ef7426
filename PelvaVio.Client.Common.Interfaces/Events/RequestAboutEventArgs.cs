/*
 * Defines the request-About event, with a dispatcher bound to its topic and a Publish helper that
 * sends an empty argument through the broker from ServiceManager.
 */
namespace PelvaVio.Client.Common.Interfaces.Events
{
    using System;
    using PelvaVio;
    using PelvaVio.Core.EventBroker;

    public class RequestAboutEventArgs : EventArgs
    {
        public const string EventTopic = "event://PelvaVio/AboutRequest";

        /// <summary>
        /// Each read builds a new dispatcher.
        /// </summary>
        public static IEventDispatcher Dispatcher
        {
            get { return new EventDispatcher<RequestAboutEventArgs>(EventTopic); }
        }

        /// <summary>
        /// The broker is looked up again on every call.
        /// </summary>
        public static void Publish(object sender)
        {
            var eventBroker = ServiceManager.Instance.Get<IEventBroker>();
            eventBroker.Publish<EventDelegate>(EventTopic, sender, new RequestAboutEventArgs());
        }

        public delegate void EventDelegate(object sender, RequestAboutEventArgs args);
    }
}
