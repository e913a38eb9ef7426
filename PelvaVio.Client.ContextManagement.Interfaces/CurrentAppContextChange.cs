using System;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// An event that you can use to request that this host close its neighbor
    /// </summary>
    [Serializable]
    public class CurrentAppContextChange : EventArgs
    {
        /// <summary>
        /// Event that is published informing the current application context has changed
        /// </summary>
        public const string PossibleEventTopic = "event://PelvaVio/QuickBooks/CurrentAppContextChange";

        /// <summary>
        /// Event that is published informing the current application context has changed
        /// </summary>
        public const string ChangeEventTopic = "event://PelvaVio/QuickBooks/CurrentAppContextHasChanged";

        /// <summary>
        /// The host doubles as the user context given as the publish source.
        /// </summary>
        readonly HostInfo _host;
        readonly IApplicationContext _details;

        /// <summary>
        /// Create a close database event using the origin host information
        /// </summary>
        /// <param name="host"></param>
        /// <param name="details"></param>
        public CurrentAppContextChange(HostInfo host, IApplicationContext details)
        {
            _host = host;
            _details = details;
        }

        /// <summary>
        /// Source of this context
        /// </summary>
        public IUserContext Context
        {
            get
            {
                return _host;
            }
        }

        /// <summary>
        /// Publish the notification to the UI
        /// </summary>
        public void Publish()
        {
            // Only the possible-change topic is published here; nothing in this class publishes
            // ChangeEventTopic.
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<CurrentAppContextChange>>(PossibleEventTopic, Context, this);
        }
    }
}
