/*
 * Wraps the details of a finished upload as event data and publishes them on the UploadComplete
 * topic through the event broker taken from the service manager instance. A subscriber can ask
 * OnViewHandler for a click handler that opens the uploaded document's view URL.
 */
using System.Diagnostics;
using PelvaVio.Core.EventBroker;
using static PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class UploadCompleteEventArgs : DataEventArgs<UploadDetails>
    {
        public const string EventTopic = "event://PelvaVio/UploadComplete";

        public UploadCompleteEventArgs(UploadDetails details)
            : base(details)
        {
        }

        /// <summary>
        /// Returns null when Data.Information.ViewUrl is null or empty, so a caller can check for
        /// null to decide whether to offer a view action at all.
        /// </summary>
        public System.EventHandler OnViewHandler()
        {
            if (!string.IsNullOrEmpty(Data.Information.ViewUrl))
            {
                return (sender, args) =>
                {
                    // Launch failures are caught and dropped, so the click does nothing when no
                    // handler for the URL can be started.
                    try
                    {
                        // attempt to launch the default handler for the view URL
                        Process.Start(Data.Information.ViewUrl);
                    }
                    catch
                    {
                    }
                };
            }
            else
                return null;
        }

        public static void Publish(object sender, UploadDetails details)
        {
            Instance.Get<IEventBroker>().Publish<EventDelegate>(
                EventTopic, sender, new UploadCompleteEventArgs(details));
        }

        public delegate void EventDelegate(object sender, UploadCompleteEventArgs args);

    }
}
