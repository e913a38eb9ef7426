using System;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// An event that you can use to request that this host close its neighbor
    /// </summary>
    [Serializable]
    public class CloseDatabase : DataContextEventArgs<HostInfo, IApplicationContext>
    {

        /// <summary>
        /// Pre-Filter Event that is published informing the database is closing
        /// </summary>
        public const string PrefilterEventTopic = "event://PelvaVio/QuickBooks/DatabaseClosing";

        /// <summary>
        /// Event that is published informing the database is closing
        /// </summary>
        public const string EventTopic = "event://PelvaVio/QuickBooks/CloseDatabase";

        /// <summary>
        /// Delegate for this event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public delegate void EventDelegate(object sender, CloseDatabase args);

        /// <summary>
        /// Create a close database event using the origin host information
        /// </summary>
        /// <param name="host"></param>
        /// <param name="details"></param>
        public CloseDatabase(HostInfo host, IApplicationContext details) : base(host, details)
        {
        }

        /// <summary>
        /// Publish the event
        /// </summary>
        /// <param name="sender"></param>
        public void Publish(object sender)
        {
            // Publish the Pre-Filter Event  
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(PrefilterEventTopic, sender, this);

            // Publish the Event
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, this);
        }

    }
}
