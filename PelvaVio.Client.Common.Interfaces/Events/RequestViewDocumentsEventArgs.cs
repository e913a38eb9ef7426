/*
 * Event carrying a user context under the RequestViewDocuments topic, which the GetEventTopic
 * override hands to the ApplicationContextActionEvent base.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class RequestViewDocumentsEventArgs : ApplicationContextActionEvent<RequestViewDocumentsEventArgs>
    {
        public const string EventTopic = "event://PelvaVio/RequestViewDocuments";

        public RequestViewDocumentsEventArgs(IUserContext context) : base(context)
        {
        }

        protected override string GetEventTopic()
        {
            return EventTopic;
        }

        /// <summary>
        /// The sender argument is ignored; the HostInfo becomes both the event's context and the
        /// argument to the inherited Publish.
        /// </summary>
        public static void Publish(object sender, HostInfo context)
        {
            new RequestViewDocumentsEventArgs(context).Publish(context);
        }
    }
}
