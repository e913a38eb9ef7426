/*
 * Carries ConnectionDetails as event data and publishes it on a fixed broker topic through the
 * service manager's IEventBroker; subscribers match on EventTopic and the EventDelegate signature.
 */
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class ConnectionChangedEventArgs : DataEventArgs<ConnectionDetails>
    {
        /// <summary>
        /// The new keyword hides the base class's EventDelegate, so Publish&lt;EventDelegate&gt;
        /// uses this signature with the typed args.
        /// </summary>
        public new delegate void EventDelegate(object s, ConnectionChangedEventArgs e);

        public const string EventTopic = "event://PelvaVio/ConnectionChanged";

        public ConnectionChangedEventArgs(ConnectionDetails details)
            : base(details)
        {
            ParameterChecker.NotNull(details);
        }

        public static void Publish(object sender, ConnectionDetails details)
        {
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new ConnectionChangedEventArgs(details), true);
        }
    }
}
