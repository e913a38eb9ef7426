/*
 * Takes a snapshot of a transfer as TransferDetails and publishes it on the broker under the
 * TransferStatus topic. The snapshot reads the source's values once, at construction, and its
 * properties return those stored values rather than asking the source again. Cancel, Pause and
 * Resume do not touch the transfer directly; each publishes a request event that carries this
 * snapshot.
 */
using System;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    /// <summary>
    /// The reported state can be overridden at construction. StorageLocation is backed by a public
    /// field, so it can be reassigned afterwards.
    /// </summary>
    public class TransferDetails : ITransferInfo
    {
        /// <summary>
        /// Public, so unlike the other members this value can change after construction.
        /// </summary>
        public StorageLocation _storageLocation;
        private TransferStatusStates _state;
        private string _transferId;
        private string _name;
        private string _path;
        private string _user;
        private string _docmd5;
        private ProgressDetail _progress;
        private string _statusDescription;
        private long _amountTransfered;
        private long _length;
        private TransferType _transferType;
        private string _displayName;
        private string _currentPath;
        private bool _canPauseResume;
        private string _documentId;
        /// <summary>
        /// Holds the source's NodeInfo, which the NodeInfo property returns.
        /// </summary>
        private object _objectData;

        /// <summary>
        /// Reads each value from info once; a null info throws on the first member access, before
        /// any field is set.
        /// </summary>
        public TransferDetails(ITransferInfo info)
        {
            _canPauseResume = info.CanPauseResume;
            _state = info.State;
            _transferId = info.TransferId;
            _name = info.Name;
            _path = info.Path;
            _user = info.UserId;
            _docmd5 = info.DocumentMd5;
            _progress = info.Progress;
            _statusDescription = info.StatusDescription;
            _amountTransfered = info.AmountTransfered;
            _length = info.Length;
            _transferType = info.TransferType;
            _displayName = info.DisplayName;
            _currentPath = info.CurrentPath;
            _documentId = info.DocumentId;
            _objectData = info.NodeInfo;
            _storageLocation = info.StorageLocation;
        }

        /// <summary>
        /// Runs the first constructor, then replaces only the state, so the snapshot reports
        /// newState while the source keeps its own.
        /// </summary>
        public TransferDetails(ITransferInfo info, TransferStatusStates newState)
            : this(info)
        {
            _state = newState;
        }

        public bool CanPauseResume
        {
            get { return _canPauseResume; }
        }

        public string CurrentPath
        {
            get { return _currentPath; }
        }

        public TransferStatusStates State
        {
            get { return _state; }
        }

        public string TransferId
        {
            get { return _transferId; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Path
        {
            get { return _path; }
        }

        public string UserId
        {
            get { return _user; }
        }

        public string DocumentMd5
        {
            get { return _docmd5; }
        }

        public ProgressDetail Progress
        {
            get { return _progress; }
        }

        public string StatusDescription
        {
            get { return _statusDescription; }
        }

        public long AmountTransfered
        {
            get { return _amountTransfered; }
        }

        public long Length
        {
            get { return _length; }
        }

        public TransferType TransferType
        {
            get { return _transferType; }
        }

        public string DisplayName
        {
            get { return _displayName; }
        }

        /// <summary>
        /// Explicit implementation that returns null, so a snapshot never exposes a view URL,
        /// whatever the source held.
        /// </summary>
        string ITransferInfo.ViewUrl
        {
            get { return null; }
        }

        public string DocumentId
        {
            get { return _documentId; }
        }

        public object NodeInfo
        {
            get { return _objectData; }
        }

        /// <summary>
        /// Publishes a cancel request with this snapshot as both sender and data; the method itself
        /// does not stop anything.
        /// </summary>
        public void Cancel()
        {
            RequestCancelTransferStatusEventArgs.Publish(this, this);
        }

        /// <summary>
        /// Publishes a pause request with this snapshot as sender and data.
        /// </summary>
        public void Pause()
        {
            RequestPauseTransferStatusEventArgs.Publish(this, this);
        }

        /// <summary>
        /// Publishes a resume request with this snapshot as sender and data.
        /// </summary>
        public void Resume()
        {
            RequestResumeTransferStatusEventArgs.Publish(this, this);
        }

        public StorageLocation StorageLocation
        {
            get { return _storageLocation; }
        }
    }

    /// <summary>
    /// Event args whose data is a TransferDetails snapshot, passed to the DataEventArgs base.
    /// </summary>
    public class TransferStatusEventArgs : DataEventArgs<TransferDetails>
    {
        public delegate void EventDelegate(object sender, TransferStatusEventArgs args);

        public const string EventTopic = "event://PelvaVio/TransferStatus";

        public TransferStatusEventArgs(TransferDetails details) : base(details)
        {
        }

        /// <summary>
        /// Wraps details in new args and publishes them under the TransferStatus topic with the
        /// given sender.
        /// </summary>
        public static void Publish(object sender, TransferDetails details)
        {
            PelvaVio.ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new TransferStatusEventArgs(details));
        }
    }
}
