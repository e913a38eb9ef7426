/*
 * Carries a finished download's document information and local file path as event data, and
 * publishes it on the DownloadComplete topic through the event broker taken from the service
 * manager instance. Subscribers receive the args through EventDelegate. They can open the
 * downloaded file by calling ViewDocument or by attaching its EventHandler-shaped overload to a UI
 * event.
 */
using System;
using System.Diagnostics;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.EventBroker;
using static PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class DownloadDetails
    {
        private DocInfoInfo _information;
        private string _localpath;

        /// <summary>
        /// Both values are stored as given, with no null checks, and are exposed read-only.
        /// </summary>
        public DownloadDetails(DocInfoInfo information, string localpath)
        {
            _information = information;
            _localpath = localpath;
        }

        public DocInfoInfo Information
        {
            get { return _information; }
        }

        public string LocalPath
        {
            get { return _localpath; }
        }
    }

    public class DownloadCompleteEventArgs : DataEventArgs<DownloadDetails>
    {
        public const string EventTopic = "event://PelvaVio/DownloadComplete";

        public DownloadCompleteEventArgs(DownloadDetails details) : base(details)
        {
        }


        /// <summary>
        /// Each call wraps the details in a new args object before handing it to the broker.
        /// </summary>
        public static void Publish(object sender, DownloadDetails details)
        {
            Instance.Get<IEventBroker>().Publish<EventDelegate>(
                EventTopic, sender, new DownloadCompleteEventArgs(details));
        }

        /// <summary>
        /// Matches the EventHandler signature so it can be attached directly to a UI event; sender
        /// and e are ignored.
        /// </summary>
        public void ViewDocument(object sender, EventArgs e)
        {
            ViewDocument();
        }

        public void ViewDocument()
        {
            // Any exception from launching the file, such as a missing file or no associated
            // program, is caught and dropped, so the caller gets no sign of failure.
            try {
                // attempt to launch the default handler for the local file
                Process.Start(Data.LocalPath);
            } catch {}
        }

        public delegate void EventDelegate(object sender, DownloadCompleteEventArgs args);
    }
}
