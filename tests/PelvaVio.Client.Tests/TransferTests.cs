using System;
using System.IO;
using System.Linq;
using System.Threading;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using StandIn.Vault;
using Xunit;
using Assert = Xunit.Assert;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// Chunked transfers through the signed-in client's upload and download queues (062's
    /// WorkQueueUpload / WorkQueueDownload, selected by the WebXferServiceUrl setting, posting to
    /// the stand-in server's /xfer/ endpoint), driven by 017's DocUpload and DocChunk; and 021's
    /// TransferManager (Load.Profile.Service.Test), which the program's immediate queue hands
    /// an upload to, sending it over the server's REST upload path.
    /// </summary>
    [Collection("Services")]
    public class TransferTests : IDisposable
    {
        private const int ChunkSize = 4096;
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.LocalFileSystem | ServiceLocation.ClientOnly | ServiceLocation.Service);
        private readonly byte[] _content = new byte[2 * ChunkSize + 1000];

        public TransferTests()
        {
            new Random(7).NextBytes(_content);
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        private static IVaultApplicationClient Proxy
        {
            get { return ServiceManager.Get<IVaultApplicationClient>(); }
        }

        private string CreateUpload()
        {
            var request = new CreateDocUploadRequest
            {
                ParentId = _client.Server.Store.Account.RootFolderId, Name = "return.pdf", Length = _content.Length, OriginalLength = _content.Length,
                Chunks = 3, ChunkSize = ChunkSize, MD5CheckSum = Hash.ComputeMD5(_content),
                MetaData = new PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes.MetaData()
            };
            return Proxy.CreateDocUploads(new CreateDocUploadsRequest { Items = new[] { request } }).Items.Single().Info.Id;
        }

        private void Send(string id, int chunk)
        {
            byte[] data = _content.Skip(chunk * ChunkSize).Take(ChunkSize).ToArray();
            using (var part = new DocChunk(id, new FileChunk(chunk, data)))
                DocUpload.Upload(part);
        }

        [Fact]
        public void PausedUploadResumesFromWhatTheServerHoldsAndTheDocumentComesBackInChunks()
        {
            string id = CreateUpload();
            Send(id, 0);

            // Paused after one chunk: the server keeps it, and the upload record tells the client where to go on.
            DocUpload paused = DocUpload.FetchById(id);
            Assert.Equal(1, paused.PartsReceivedCount);
            Assert.Null(_client.Server.Store.GetDocument(id));

            for (int chunk = paused.PartsReceivedCount; chunk < 3; chunk++)
                Send(id, chunk);
            Assert.Equal(_content, _client.Server.Store.ReadBytes(id));

            DocInfoInfo info = DocInfoInfo.GetDocumentById(id);
            byte[] back = Enumerable.Range(0, info.Chunks).SelectMany(chunk =>
            {
                using (var part = new DocChunk(id, chunk))
                {
                    DocUpload.Download(part);
                    return part.FileChunk.File.Data;
                }
            }).ToArray();
            Assert.Equal(_content, back);
        }

        /// <summary>As the inbox attach does: the file as a managed temp file attached to a new DocUpload, run by the transfer manager's upload task.</summary>
        private CompleteDetail UploadThroughTheTransferManager(string name, byte[] content)
        {
            string file = Path.Combine(_client.Home, name);
            File.WriteAllBytes(file, content);
            DocUpload upload = DocUpload.New();
            upload.Name = name;
            upload.FileExtension = Path.GetExtension(name);
            upload.ParentId = _client.Server.Store.Account.RootFolderId;
            upload.DocAttachments.Add(DocAttachment.New(ServiceManager.Get<IManagedTempFileService>().CreateFrom(file, true)));
            return SignedInClient.Run(status => ServiceManager.Get<ITransferManager>().CreateUploadTask(new[] { upload }, true)(status));
        }

        [Fact]
        public void TheTransferManagerUploadsTheFileAndACancelRequestStopsALongerOne()
        {
            Assert.Equal(CompleteStatus.Success, UploadThroughTheTransferManager("scan.pdf", _content).Success);
            StoreDocument doc = _client.Server.Store.DocumentsIn(_client.Server.Store.Account.RootFolderId).Single();
            Assert.Equal("scan.pdf", doc.Name);
            Assert.Equal(_content, _client.Server.Store.ReadBytes(doc.Id));

            // Above one PUT of 10 MB: cancelled at its first status report, it stops after the first
            // part; the server drops the upload, and the data is kept in the Canceled folder.
            var large = new byte[10 * 1024 * 1024 + 1000];
            new Random(8).NextBytes(large);
            string name = "large-" + Guid.NewGuid().ToString("N") + ".bin";
            var canceller = new Canceller();
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(canceller);
            try
            {
                Assert.Equal(CompleteStatus.Cancel, UploadThroughTheTransferManager(name, large).Success);
            }
            finally
            {
                ServiceManager.Get<IEventBroker>().UnregisterSubscriber(canceller);
            }
            Assert.Equal(new[] { "scan.pdf" }, _client.Server.Store.DocumentsIn(_client.Server.Store.Account.RootFolderId).Select(d => d.Name));
            // (the transfer reports its end before it drops the upload on the server)
            Assert.True(SpinWait.SpinUntil(() => !_client.Server.Store.FindUploads(null, null, null).Any(u => !u.Completed), SignedInClient.Timeout));
            string kept = Path.Combine(UploadToBelnoRen.GetBelnoRenCanceledFolder(), name);
            Assert.True(File.Exists(kept));
            File.Delete(kept);
        }

        /// <summary>Asks, as the transfers window's Cancel does, to cancel the first transfer that reports running.</summary>
        private sealed class Canceller
        {
            private int _asked;

            [EventSubscription("event://PelvaVio/TransferStatus")]
            public void OnTransferStatus(object sender, TransferStatusEventArgs args)
            {
                if (args.Data.State == TransferStatusStates.Running && Interlocked.Exchange(ref _asked, 1) == 0)
                    args.Data.Cancel();
            }
        }

        [Fact]
        public void ARequestForTheTransfersWindowReachesItsSubscriberFromTheMenuAndFromPublish()
        {
            var window = new TransfersWindow();
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(window);
            try
            {
                // the menu's Pending Transfers item, then the event's own Publish
                RequestDownloadManagerEventArgs.Dispatcher.Dispatch(this, EventArgs.Empty);
                RequestDownloadManagerEventArgs.Publish(this);
            }
            finally
            {
                ServiceManager.Get<IEventBroker>().UnregisterSubscriber(window);
            }
            Assert.Equal(2, window.Requests);
        }

        /// <summary>Counts the requests that the transfers window (030's TransferStatusDlg) takes.</summary>
        private sealed class TransfersWindow
        {
            public int Requests;

            [EventSubscription(RequestDownloadManagerEventArgs.EventTopic)]
            public void OnShow(object sender, RequestDownloadManagerEventArgs args)
            {
                Requests++;
            }
        }

        [Fact]
        public void UploadLeftAtSignInKeepsItsResumeFileWhileTheServerCannotBeReached()
        {
            Func<string, IManagedResumeFile> resumable = id =>
            {
                IManagedResumeFile file = ServiceManager.Get<IManagedTempFileService>().Create(_content).AsResumable(UserInfo.Get().Id, id, ResumeType.Upload);
                file.MoveToState(FileStatus.ResumableLocked);
                return file;
            };
            // An upload the server no longer has is dropped.
            IManagedResumeFile gone = resumable(VaultStore.NewId(PelvaVio.Core.Constants.ObjectTypes.DocInfo));
            ServiceManager.Get<ITransferManager>().ResumeUpload(gone.Id, true);
            Assert.False(File.Exists(gone.Path));

            // The server goes away before the upload record is fetched: the upload is not given up.
            IManagedResumeFile resume = resumable(CreateUpload());
            _client.Server.Dispose();
            Assert.ThrowsAny<Exception>(() => ServiceManager.Get<ITransferManager>().ResumeUpload(resume.Id, true));
            Assert.True(File.Exists(resume.Path));
        }

        [Fact]
        public void ChunkForAnUploadTheServerDoesNotKnowIsRefusedWithItsError()
        {
            var error = Assert.Throws<BelnoRen.Client.ServerErrorException>(() => Send(Guid.NewGuid().ToString("N"), 0));
            Assert.Contains(new BelnoRen.Server.InvalidUploadIdException().Message, error.Message);
        }
    }
}
