/*
 * Event carrying a user context under the RequestViewNotes topic, which the GetEventTopic override
 * hands to the ApplicationContextActionEvent base.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class RequestViewNotesEventArgs : ApplicationContextActionEvent<RequestViewNotesEventArgs>
    {
        public const string EventTopic = "event://PelvaVio/RequestViewNotes";

        public RequestViewNotesEventArgs(IUserContext context) : base(context)
        {
        }

        protected override string GetEventTopic()
        {
            return EventTopic;
        }

        /// <summary>
        /// The sender is ignored; the HostInfo serves as both the context and the Publish argument.
        /// </summary>
        public static void Publish(object sender, HostInfo context)
        {
            new RequestViewNotesEventArgs(context).Publish(context);
        }
    }
}
