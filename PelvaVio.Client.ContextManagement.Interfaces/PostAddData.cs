/*
 * Wraps item details as event args that are also an application event, so they can be handed
 * around as an IApplicationEvent and later published on the PostAddData topic.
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
    public class PostAddData : DataContextEventArgs<IItemDataDetails>, IApplicationEvent
    {
        public const string EventTopic = "event://PelvaVio/QuickBooks/PostAddData";

        public delegate void EventDelegate(object sender, PostAddData args);

        public PostAddData(IItemDataDetails details) : base(details)
        {
        }

        public void Publish()
        {
            // The instance is passed as both the sender and the argument.
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, this, this);
        }

        #region IApplicationEvent Members

        public void Publish(HostInfo hostInfo)
        {
            // The host is ignored; publishing is the same for every host.
            Publish();
        }

        #endregion
    }
}
