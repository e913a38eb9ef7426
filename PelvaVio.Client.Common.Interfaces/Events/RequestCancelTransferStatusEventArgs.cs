/*
 * Publishes a request to cancel the transfer described by a TransferDetails, on the
 * RequestCancelTransfer topic, through the event broker taken from the service manager instance.
 */
using PelvaVio.Core.EventBroker;
using static PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class RequestCancelTransferStatusEventArgs : DataEventArgs<TransferDetails>
    {
        public const string EventTopic = "event://PelvaVio/RequestCancelTransfer";

        public RequestCancelTransferStatusEventArgs(TransferDetails details)
            : base(details)
        {
        }

        /// <summary>
        /// Wraps the details in a new args object; handlers must match EventDelegate to receive it.
        /// </summary>
        public static void Publish(object sender, TransferDetails details)
        {
            Instance.Get<IEventBroker>().Publish<EventDelegate>(
                EventTopic, sender, new RequestCancelTransferStatusEventArgs(details));
        }

        public delegate void EventDelegate(object sender, RequestCancelTransferStatusEventArgs args);
    }
}
