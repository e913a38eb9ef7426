/*
 * Pairs an Update with the file it was downloaded to, and publishes that pair on the
 * DownloadUpdateComplete topic through the event broker taken from the service manager instance.
 * Publish wraps the details in a new args object on each call, and only handlers matching
 * EventDelegate can receive it.
 */
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.EventBroker;
using static PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class DownloadUpdateDetails
    {
        private Update _update;
        private string _file;

        /// <summary>
        /// The update and file path are stored as given, with no null checks, and have no setters.
        /// </summary>
        public DownloadUpdateDetails(Update update, string file)
        {
            _update = update;
            _file = file;
        }

        public Update Update
        {
            get { return _update; }
        }
        
        public string File
        {
            get { return _file; }
        }
    }


    public class DownloadUpdateCompleteEventArgs : DataEventArgs<DownloadUpdateDetails>
    {
        public const string EventTopic = "event://PelvaVio/DownloadUpdateComplete";

        public DownloadUpdateCompleteEventArgs(DownloadUpdateDetails details) : base(details)
        {
        }

        public static void Publish(object sender, DownloadUpdateDetails details)
        {
            Instance.Get<IEventBroker>().Publish<EventDelegate>(
                EventTopic, sender, new DownloadUpdateCompleteEventArgs(details));
        }

        public delegate void EventDelegate(object sender, DownloadUpdateCompleteEventArgs args);
    }
}
