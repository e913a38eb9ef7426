/*
 * Publishes a request to pause the transfer described by a TransferDetails, on the RequestPause
 * topic, through the event broker taken from the service manager instance.
 */
using PelvaVio.Core.EventBroker;
using static PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class RequestPauseTransferStatusEventArgs : DataEventArgs<TransferDetails>
    {
        public const string EventTopic = "event://PelvaVio/RequestPause";

        public RequestPauseTransferStatusEventArgs(TransferDetails details)
            : base(details)
        {
        }

        /// <summary>
        /// Wraps the details in a new args object; handlers must match EventDelegate to receive it.
        /// </summary>
        public static void Publish(object sender, TransferDetails details)
        {
            Instance.Get<IEventBroker>().Publish<EventDelegate>(
                EventTopic, sender, new RequestPauseTransferStatusEventArgs(details));
        }

        public delegate void EventDelegate(object sender, RequestPauseTransferStatusEventArgs args);

    }
    
}
