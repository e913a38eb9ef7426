/*
 * Adapts an update package to the chunked download base task. The update's version serves as the
 * download id, and its chunk count, compression flag and checksum drive the base class. The base
 * class asks Download for each chunk and calls Success at the end, which publishes a completion
 * event.
 */
using System;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers.Tasks
{
    public class DownloadUpdateTask : ChunkedDownloadTask
    {
        private readonly BusinessObjects.Update _update;

        /// <summary>
        /// The temp file is the download target, and its OriginalPath is the destination reported
        /// when the download succeeds.
        /// </summary>
        public DownloadUpdateTask(BusinessObjects.Update update, IManagedTempFile file) : base(file, file.OriginalPath)
        {
            _update = update;
        }

        protected override string DownloadId => _update.Version;

        protected override int TotalChucks => _update.Chunks;

        protected override bool IsCompressed => _update.Compressed;

        protected override string MD5CheckSum => _update.MD5CheckSum;

        protected override void Download(DocChunk chunk)
        {
            _update.Download(chunk);
        }

        protected override void Success()
        {
            DownloadUpdateCompleteEventArgs.Publish(this, new DownloadUpdateDetails(_update, DestinationPath));
        }
    }
}
