using System;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// An EventArgs to communicate an IApplicationContext and a HostInfo
    /// </summary>
    [Serializable]
    public class PostDataDetails : DataContextEventArgs<IItemDataDetails>, IApplicationEvent
    {
        public const string EventTopic = "event://PelvaVio/QuickBooks/PostDataDetails";

        /// <summary>
        /// Delegate for the resulting event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public delegate void EventDelegate(object sender, PostDataDetails args);

        /// <summary>
        /// Create an event with the IApplicationContext and HostInfo
        /// </summary>
        /// <param name="details"></param>
        public PostDataDetails(IItemDataDetails details) : base(details)
        {
        }

        /// <summary>
        /// Publish the event on the event broker
        /// </summary>
        public void Publish()
        {
            // The event itself is passed as the sender, so handlers cannot tell who raised it.
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, this, this);
        }

        #region IApplicationEvent Members

        /// <summary>
        /// Ignores the host and publishes on the broker like the parameterless overload, so
        /// dispatcher routing does not change the topic.
        /// </summary>
        public void Publish(HostInfo hostInfo)
        {
            Publish();
        }

        #endregion
    }
}
