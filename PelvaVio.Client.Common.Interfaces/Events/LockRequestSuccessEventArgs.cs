/*
 * Reports a successful lock on a document identified by UUID, URI and version, all fixed at
 * construction. Handlers receive the instance, and Cancel sets a flag that nothing clears, so
 * IsCancelled stays true once any holder calls it.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class LockRequestSuccessEventArgs : EventArgs
    {
        public const string EventTopic = "event://PelvaVio/LockRequestSuccessEventArgs";

        public LockRequestSuccessEventArgs(string uuid, string docUri, string version)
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
        /// Sends with a null sender and true as the extra broker argument, using EventHandler as
        /// the delegate type.
        /// </summary>
        public static void Publish( LockRequestSuccessEventArgs args)
        {
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<LockRequestSuccessEventArgs>>(EventTopic, null, args, true);
        }

    }
}
