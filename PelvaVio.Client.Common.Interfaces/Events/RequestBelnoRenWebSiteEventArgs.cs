using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    /// <summary>
    /// Carries no data; subscribers listen for BelnoRenWebSiteRequest, not the class name.
    /// </summary>
    public class RequestBelnoRenWebSiteEventArgs : ApplicationActionEvent<RequestBelnoRenWebSiteEventArgs>
    {
        // the event's topic
        public const string EventTopic = "event://PelvaVio/BelnoRenWebSiteRequest";

        protected override string GetEventTopic()
        {
            return EventTopic;
        }
        public RequestBelnoRenWebSiteEventArgs() : base() {}
    }
}
