using System;
using System.Linq;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Services;
using StandIn.Vault;
using Xunit;
using Assert = Xunit.Assert;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// Chunked transfers through the signed-in client's upload and download queues (062's
    /// WorkQueueUpload / WorkQueueDownload, selected by the WebXferServiceUrl setting, posting to
    /// the stand-in server's /xfer/ endpoint), driven by 017's DocUpload and DocChunk.
    /// </summary>
    [Collection("Services")]
    public class TransferTests : IDisposable
    {
        private const int ChunkSize = 4096;
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.LocalFileSystem);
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

        [Fact]
        public void ChunkForAnUploadTheServerDoesNotKnowIsRefusedWithItsError()
        {
            var error = Assert.Throws<BelnoRen.Client.ServerErrorException>(() => Send(Guid.NewGuid().ToString("N"), 0));
            Assert.Contains(new BelnoRen.Server.InvalidUploadIdException().Message, error.Message);
        }
    }
}
