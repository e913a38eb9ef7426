/*
 * Carries no data. Publish sends a new instance under the exit-request topic with the caller as
 * sender, and Dispatcher hands out a dispatcher bound to the same topic.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class ExitRequestEventArgs : EventArgs
    {
        public delegate void EventDelegate(object sender, ExitRequestEventArgs args);

        public const string EventTopic = "event://PelvaVio/ExitRequest";

        public static IEventDispatcher Dispatcher
        {
            // Each read builds a new dispatcher instance rather than returning a shared one.
            get { return new EventDispatcher<ExitRequestEventArgs>(EventTopic, true); }
        }

        public static void Publish(object sender)
        {
            PelvaVio.ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new ExitRequestEventArgs(), true);
        }
    }
}
