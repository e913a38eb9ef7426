/*
 * Wraps delete details as event args that are also an application event, so they can be handed
 * around as an IApplicationEvent and later published on the PostDeleteData topic.
 */
using System;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces.Events;


namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// An EventArgs to communicate an IApplicationContext and a HostInfo
    /// </summary>
    [Serializable]
    public class PostDeleteData : DataContextEventArgs<QBDeleteDetails>, IApplicationEvent
    {
        public const string EventTopic = "event://PelvaVio/QuickBooks/PostDeleteData";

        public delegate void EventDelegate(object sender, PostDeleteData args);

        public PostDeleteData(QBDeleteDetails details) : base(details)
        {
        }

        public void Publish()
        {
            // The instance itself serves as both the sender and the event argument.
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, this, this);
        }

        #region IApplicationEvent Members

        public void Publish(HostInfo hostInfo)
        {
            // The host argument is unused; this just forwards to Publish().
            Publish();
        }

        #endregion
    }
}
