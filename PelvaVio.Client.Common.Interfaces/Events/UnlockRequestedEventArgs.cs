/*
 * Request to unlock a document given by UUID, URI and version, all fixed at construction. Handlers
 * get the instance and may call Cancel, which sets IsCancelled with no way to clear it.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class UnlockRequestedEventArgs : EventArgs
    {
        public const string EventTopic = "event://PelvaVio/UnlockRequested";

        public UnlockRequestedEventArgs(string uuid, string docUri, string version)
        {
            DocumentUUID  = uuid;
		    DocumentUri   = docUri;
            VersionId     = version;
		    _isCancelled  = false;
        }

        private bool _isCancelled = false;

        public string DocumentUUID { get; private set; }

		public string DocumentUri { get; private set; }
 
        public string VersionId   { get; private set; }

        public bool IsCancelled
        {
            get { return _isCancelled; }
        }

        public void Cancel()
        {
            _isCancelled = true;
        }

        /// <summary>
        /// Uses a null sender and EventHandler as the delegate type, passing false as the extra
        /// broker argument where the unlock-success event passes true.
        /// </summary>
        public static void Publish(UnlockRequestedEventArgs args)
        {
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<UnlockRequestedEventArgs>>(EventTopic, null, args, false);
        }
    }
}
