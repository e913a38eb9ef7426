/*
 * A data-free event type that supplies its topic to the ApplicationActionEvent base through the
 * GetEventTopic override.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class OptionsRequestEventArgs : ApplicationActionEvent<OptionsRequestEventArgs>
    {public OptionsRequestEventArgs() : base() {}
        // the event's topic
        public const string EventTopic = "event://PelvaVio/OptionsRequest";

        protected override string GetEventTopic()
        {
            return EventTopic;
        }
    }
}
