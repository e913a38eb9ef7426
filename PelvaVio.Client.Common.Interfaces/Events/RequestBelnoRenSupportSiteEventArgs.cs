using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    /// <summary>
    /// Carries no data; subscribers listen for BelnoRenSupportSiteRequest, not the class name.
    /// </summary>
    public class RequestBelnoRenSupportSiteEventArgs : ApplicationActionEvent<RequestBelnoRenSupportSiteEventArgs>

    {public RequestBelnoRenSupportSiteEventArgs() : base() {}
        // the event's topic
        public const string EventTopic = "event://PelvaVio/BelnoRenSupportSiteRequest";

        protected override string GetEventTopic()
        {
            return EventTopic;
        }

    }
}
