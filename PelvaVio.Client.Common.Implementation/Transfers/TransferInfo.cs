/*
 * Presents an upload, known from a server node and its upload status record, as transfer info for
 * display. Name, id, preview link and storage location come from the node. Bytes written, total
 * length and checksum come from the status record, which SetStatus replaces as the upload
 * advances. State starts as Inline, is set from outside, and determines both the progress
 * percentage and the status text.
 */
using System;
using BelnoRen.Proto;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    class TransferInfo : ITransferInfo
    {
        readonly CurrentUserInfo _user;
        readonly NodeResponse.Types.Message _docNode;
        readonly string _uploadId;
        UploadVersionData _status;

        public TransferInfo(CurrentUserInfo user, string uploadId, NodeResponse.Types.Message docNode, UploadVersionData uploadStatus)
        {
            _user = user;
            _docNode = docNode;
            _uploadId = uploadId;
            _status = uploadStatus;
            State = TransferStatusStates.Inline;
        }

        internal void SetStatus(UploadVersionData status)
        {
            _status = status;
        }

        public string DocumentId
        {
            get
            {
                // Null when the node's version properties carry no uuid.
                if (!_docNode.VersionExProperties.HasUuid)
                    return null;

                return _docNode.VersionExProperties.Uuid;
            }
        }

        public string TransferId => _uploadId;

        public string Name => _docNode.Name;

        public string DisplayName => Name;

        public object NodeInfo => _docNode;

        public string UserId => _user.UserId;

        public string DocumentMd5 => _status.Md5Checksum;

        public StorageLocation StorageLocation => (StorageLocation)_docNode.FileExProperties.StorageLocation;

        public string Path => null;

        public string CurrentPath => null;

        public string StatusDescription => GetStatusDescription(this);

        public long AmountTransfered => _status.WriteOffset;

        public long Length => _status.Length;

        public TransferStatusStates State { get; set; }

        public TransferType TransferType => TransferType.Upload;

        public bool CanPauseResume => true;

        public ProgressDetail Progress
        {
            get
            {
                if (State == TransferStatusStates.Cancelled ||
                    State == TransferStatusStates.Error ||
                    State == TransferStatusStates.Complete)
                {
                    // Cancelled, failed and finished transfers always show a full bar.
                    return new ProgressDetail(0, 100, 100);
                }
                // The percentage is computed in long arithmetic before the cast; e.g. 250 of 1000
                // bytes gives 25, and a zero or negative length gives 0.
                return new ProgressDetail(0, 100, Length <= 0 ? 0 : (int)((AmountTransfered * 100L) / Length));
            }
        }

        public string ViewUrl
        {
            get
            {
                if (_docNode.HasPreviewLinkUri)
                {
                    return _docNode.PreviewLinkUri;
                }
                return null;
            }
        }

        public static string GetStatusDescription(ITransferInfo info)
        {
            // Checks run in this order: cancelled, paused, nothing sent yet, everything sent,
            // otherwise in progress; so a paused transfer shows paused text even at zero bytes.
            if (info.State == TransferStatusStates.Cancelled)
            {
                return Resources.TransferCancelled(info.TransferType);
            }
            if (info.State == TransferStatusStates.Paused)
            {
                // Sizes are shown in decimal megabytes with one decimal place; e.g. 2,500,000
                // bytes prints as 2.5.
                return Resources.PausedTransferChunckComplete(info.TransferType,
                    (info.AmountTransfered/(1000.0*1000.0)).ToString("0.0"),
                    (info.Length/(1000.0*1000.0)).ToString("0.0"));
            }
            if (info.AmountTransfered <= 0)
            {
                return Resources.TransferStarted(info.TransferType);
            }
            if (info.AmountTransfered >= info.Length)
            {
                return Resources.TransferComplete(info.TransferType);
            }
            return Resources.TransferChunckComplete(info.TransferType,
                (info.AmountTransfered/(1000.0*1000.0)).ToString("0.0"),
                (info.Length/(1000.0*1000.0)).ToString("0.0"));
        }
    }
}
