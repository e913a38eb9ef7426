/*
 * Announces on the event broker that a data queue changed, and carries the queue's user context so
 * subscribers can tell which context the update belongs to.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class DataQueueUpdatedEventArgs : EventArgs
    {
        public const string EventTopic = "event://PelvaVio/DataQueueUpdated";

        public delegate void EventDelegate(object sender, DataQueueUpdatedEventArgs args);

        private readonly IUserContext _ctx;

        public DataQueueUpdatedEventArgs(IUserContext context)
        {
            _ctx = context;
        }

        public IUserContext OriginatingContext
        {
            get { return _ctx; }
        }

        /// <summary>
        /// The context comes from the queue itself, not from the sender, which only identifies who
        /// published.
        /// </summary>
        public static void Publish(QueueName queue, object sender)
        {
            PelvaVio.ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new DataQueueUpdatedEventArgs(queue.Context));

        }

    }

}
