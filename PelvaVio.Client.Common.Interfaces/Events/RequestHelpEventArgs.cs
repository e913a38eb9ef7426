/*
 * Data-free help request. Publish sends a new instance under the HelpRequest topic with the given
 * sender, and each read of Dispatcher builds a new dispatcher bound to that topic.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class RequestHelpEventArgs : EventArgs
    {
        public const string EventTopic = "event://PelvaVio/HelpRequest";

        public delegate void EventDelegate(object sender, RequestHelpEventArgs args);

        public static IEventDispatcher Dispatcher
        {
            get { return new EventDispatcher<RequestHelpEventArgs>(EventTopic); }
        }

        public static void Publish(object sender)
        {
            PelvaVio.ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestHelpEventArgs());
        }
    }
}
