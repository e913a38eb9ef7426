/*
 * Obtains a support request object. The constructor seeds it from the service manager, Publish
 * offers it to subscribers through the broker, and the same object is returned afterwards.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces
{
    public class RequestSupportDetailsEventArgs : EventArgs
    {
        public delegate void EventDelegate(object sender, RequestSupportDetailsEventArgs args);

        public const string EventTopic = "event://PelvaVio/RequestSupportDetails";

        private ISupportRequest _request;

        RequestSupportDetailsEventArgs()
        {
            // The object always comes from the service manager; SupportDetails has no setter, so
            // subscribers cannot swap in a different reference.
            _request = ServiceManager.Get<ISupportRequest>();
        }

        public ISupportRequest SupportDetails
        {
            get { return _request; }
        }

        public static ISupportRequest Publish()
        {
            RequestSupportDetailsEventArgs args = new RequestSupportDetailsEventArgs();

            // Try/Catch is needed to prevent errors from publishing this when there are no listeners.
            try
            {
                // Any exception is discarded, so Publish still returns the seeded object.
                ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, new object(), args);
            }
            catch
            {
            }

            return args.SupportDetails;
        }
    }
}
