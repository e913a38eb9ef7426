/*
 * Event carrying a user context under the RequestAttach topic, which the GetEventTopic override
 * supplies to the ApplicationContextActionEvent base.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class RequestAttachEventArgs : ApplicationContextActionEvent<RequestAttachEventArgs>
    {
        public const string EventTopic = "event://PelvaVio/RequestAttach";

        public RequestAttachEventArgs(IUserContext ctx)
            : base(ctx)
        {
        }

        protected override string GetEventTopic()
        {
            return EventTopic;
        }

        /// <summary>
        /// The sender argument is not used; the HostInfo is both the event's context and the
        /// argument to the inherited Publish.
        /// </summary>
        public static void Publish(object sender, HostInfo context)
        {
            new RequestAttachEventArgs(context).Publish(context);
        }
    }
}
