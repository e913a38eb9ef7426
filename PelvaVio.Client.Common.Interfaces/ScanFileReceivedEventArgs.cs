/*
 * Scanner file-received arguments. The abstract ScanFileReceivedEventArgs fixes two topics and the
 * members a handler reads. FileReceivedEventArgs implements them over a path given at construction
 * and passes the user context to ContextBoundEventArgs.
 */
using System;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Common.Interfaces
{
    public class FileReceivedEventArgs : Events.ScanFileReceivedEventArgs
    {
        /// <summary>
        /// Starts true, so the file counts as canceled until some holder sets Canceled to false.
        /// </summary>
        private bool _canceled = true;
        private string _path;

        public FileReceivedEventArgs(IUserContext context, string originalPath)
            : base(context)
        {
            _path = originalPath;
        }

        public override string OriginalPath
        {
            get { return _path; }
        }

        public override IManagedTempFile File
        {
            // Asks the temp-file service anew on every read instead of caching the result.
            get { return ServiceManager.Get<IManagedTempFileService>().CreateFrom(_path, true); }
        }

        public override bool Canceled
        {
            get { return _canceled; }
            set { _canceled = value; }
        }
    }


}

namespace PelvaVio.Client.Common.Interfaces.Events
{
    [Serializable]
    public abstract class ScanFileReceivedEventArgs : ContextBoundEventArgs
    {
        public const string EventTopic = "event://PelvaVio/Scanner/FileReceived";
        public const string EventTopicCanceled = "event://PelvaVio/Scanner/FileReceiveCanceled";

        protected ScanFileReceivedEventArgs(IUserContext context) : base(context)
        {
        }

        public abstract string OriginalPath { get; }
        public abstract IManagedTempFile File { get; }
        public abstract bool Canceled { get; set; }
    }

}
