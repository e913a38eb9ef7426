/*
 * Defines two update events, each with its own topic, dispatcher and Publish helper that fetches
 * the broker from ServiceManager. Only the check-for-updates argument carries data.
 */
namespace PelvaVio.Client.Common.Interfaces.Events
{
    using System;
    using PelvaVio;
    using PelvaVio.Core.EventBroker;

    /// <summary>
    /// Carries no data; the topic alone identifies a request to run automatic updates.
    /// </summary>
    public class RequestAutomaticUpdateEventArgs : EventArgs
    {
        public const string EventTopic = "event://PelvaVio/RequestAutomaticUpdates";

        public static IEventDispatcher Dispatcher
        {
            get { return new EventDispatcher<RequestAutomaticUpdateEventArgs>(EventTopic); }
        }

        public static void Publish(object sender)
        {
            var eventBroker = ServiceManager.Instance.Get<IEventBroker>();
            eventBroker.Publish<EventDelegate>(EventTopic, sender, new RequestAutomaticUpdateEventArgs());
        }

        public delegate void EventDelegate(object sender, RequestAutomaticUpdateEventArgs args);
    }

    public class CheckForUpdatesEventArgs : EventArgs
    {
        public const string EventTopic = "event://PelvaVio/CheckForUpdates";

        /// <summary>
        /// Lets subscribers tell an automatic check from a requested one.
        /// </summary>
        public bool AutomaticUpdate { get; set; }

        public static IEventDispatcher Dispatcher
        {
            get { return new EventDispatcher<CheckForUpdatesEventArgs>(EventTopic); }
        }

        /// <summary>
        /// The argument is created without setting AutomaticUpdate, so events sent through this
        /// helper always carry false.
        /// </summary>
        public static void Publish(object sender)
        {
            var eventBroker = ServiceManager.Instance.Get<IEventBroker>();
            eventBroker.Publish<EventDelegate>(EventTopic, sender, new CheckForUpdatesEventArgs());
        }

        public delegate void EventDelegate(object sender, CheckForUpdatesEventArgs args);
    }
}
