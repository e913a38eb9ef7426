using System;
using System.IO;
using System.Linq;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using StandIn.Vault;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The client's own SOAP proxy (063's VaultApplicationClient) against the stand-in vault
    /// server (stubs/VaultServer), started in this process on a free loopback port. Chunks go
    /// through the contract's DocUploadChunk / DocDownloadChunk operations.
    /// </summary>
    [Collection("Services")]
    public class VaultServerTests : IDisposable
    {
        private readonly VaultServer _server;

        public VaultServerTests()
        {
            _server = VaultServer.Start(new ServerSettings { Port = VaultServer.FreePort(), UserName = "ann@firm.example", Password = "Pa55word", ChunkThreshold = 4096 });
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>A client pointed at this test's server (set on the client, not through the process-wide WebServicesUrl setting, which other tests running alongside may set).</summary>
        private VaultApplicationClient Client(AuthenticationToken token)
        {
            return new VaultApplicationClient { Url = _server.WebServicesUrl, AuthenticationTokenValue = token };
        }

        private VaultApplicationClient SignedOut(string password = "Pa55word")
        {
            return Client(new AuthenticationToken { Username = "ann@firm.example", Password = password, ClientId = "c-1", ClientVersion = "4.2" });
        }

        [Fact]
        public void UploadedFileIsListedDownloadedMovedAndDeleted()
        {
            VaultApplicationClient client = SignedOut();
            UserReply me = client.GetMyInfo();
            Assert.Equal("ann@firm.example", me.Email);
            Assert.False(string.IsNullOrEmpty(client.AuthenticationTokenValue.Token));
            client.AuthenticationTokenValue.Password = null;   // as 062's ConnectionManager does once a token is issued

            string root = client.GetVaults(new VaultsRequest()).Items.Single().RootFolder;
            CreateAppContextReply made = client.CreateAppContexts(new CreateAppContextsRequest { Items = new[] {
                new CreateAppContextRequest { ParentId = root, Name = "Smith, Ann", Type = "Lacerte", LookupId = "C-42" } } }).Items.Single();
            Assert.True(made.Success, made.Error);
            string folder = made.Info.Id;
            FolderReply listed = client.GetFolders(new FoldersRequest(new FolderRequestCriteria { ParentId = root })).Items.Single();
            Assert.Equal(new[] { folder, "Smith, Ann" }, new[] { listed.Id, listed.Name });

            var bytes = new byte[10000];
            new Random(7).NextBytes(bytes);
            const int chunkSize = 4096;
            CreateDocUploadReply created = client.CreateDocUploads(new CreateDocUploadsRequest { Items = new[] { new CreateDocUploadRequest {
                ParentId = folder, Name = "return.pdf", LocalPath = "return.pdf", Length = bytes.Length, OriginalLength = bytes.Length,
                Chunks = 3, ChunkSize = chunkSize, MD5CheckSum = PelvaVio.Core.Crypto.Hash.ComputeMD5(bytes) } } }).Items.Single();
            Assert.True(created.Success, created.Error);
            string id = created.Info.Id;
            for (int i = 0; i < 3; i++)
            {
                byte[] chunk = bytes.Skip(i * chunkSize).Take(chunkSize).ToArray();
                DocUploadChunkReply sent = client.DocUploadChunk(new DocUploadChunkRequest(i, chunk, id, PelvaVio.Core.Crypto.Hash.ComputeMD5(chunk)));
                Assert.True(sent.Success, sent.Error);
            }

            DocUploadReply upload = client.GetDocUploads(new DocUploadsRequest(new DocUploadRequestCriteria { Id = id })).Items.Single();
            Assert.Equal(new object[] { "return.pdf", folder, 3, 3 }, new object[] { upload.Name, upload.ParentId, upload.Chunks, upload.PartsReceivedCount });
            Assert.Equal(1u, client.GetItemDetailInfo(new ItemDetailRequest(null, folder, null, null)).DocCount);

            var downloaded = new MemoryStream();
            for (int i = 0; ; i++)
            {
                DocDownloadChunkReply got = client.DocDownloadChunk(new DocDownloadChunkRequest { Id = id, Chunk = i });
                if (!got.Success)
                    break;
                Assert.Equal(PelvaVio.Core.Crypto.Hash.ComputeMD5(got.Data), got.MD5CheckSum);
                downloaded.Write(got.Data, 0, got.Data.Length);
            }
            Assert.Equal(bytes, downloaded.ToArray());

            string inbox = made.Info.Associations.Single(a => a.Type == "PelvaVio-Inbox").Id;
            Assert.True(client.MoveDocuments(new MoveDocumentsRequest(new[] { new MoveDocumentRequest { Id = id, ParentId = inbox } }, false)).Items.Single().Success);
            Assert.Equal(0u, client.GetItemDetailInfo(new ItemDetailRequest(null, folder, null, null)).DocCount);
            Assert.Equal(1u, client.GetItemDetailInfo(new ItemDetailRequest(null, folder, null, null)).InboxCount);

            Assert.True(client.DeleteDocInfos(new DeleteDocInfosRequest(new[] { new DeleteDocInfoRequest { Id = id } }, false)).Items.Single().Success);
            Assert.False(client.DocDownloadChunk(new DocDownloadChunkRequest { Id = id, Chunk = 0 }).Success);
            Assert.Empty(client.GetDocUploads(new DocUploadsRequest(new DocUploadRequestCriteria { Id = id })).Items);
        }

        [Fact]
        public void OnlyTheSettingsAccountOrItsTokenIsAccepted()
        {
            Assert.Throws<BelnoRen.InvalidUsernameOrPassword>(() => SignedOut("wrong").GetMyInfo());

            VaultApplicationClient forged = SignedOut(null);
            forged.AuthenticationTokenValue.Token = "made-up";
            Assert.Throws<BelnoRen.InvalidUsernameOrPassword>(() => forged.GetMyInfo());

            VaultApplicationClient client = SignedOut();
            client.GetMyInfo();
            string token = client.AuthenticationTokenValue.Token;
            VaultApplicationClient second = Client(new AuthenticationToken { Username = "ann@firm.example", Token = token });
            Assert.Contains("\"token\":\"" + token + "\"", second.GetToken().Token);
        }

        [Fact]
        public void ChunkWithAWrongChecksumIsRefusedAndTheUploadStaysOpen()
        {
            VaultApplicationClient client = SignedOut();
            string root = client.GetVaults(new VaultsRequest()).Items.Single().RootFolder;
            string id = client.CreateDocUploads(new CreateDocUploadsRequest { Items = new[] { new CreateDocUploadRequest {
                ParentId = root, Name = "a.txt", Length = 3, OriginalLength = 3, Chunks = 1, ChunkSize = 4096 } } }).Items.Single().Info.Id;

            DocUploadChunkReply bad = client.DocUploadChunk(new DocUploadChunkRequest(0, new byte[] { 1, 2, 3 }, id, PelvaVio.Core.Crypto.Hash.ComputeMD5(new byte[] { 9 })));
            Assert.False(bad.Success);
            Assert.Equal(0, client.GetDocUploads(new DocUploadsRequest(new DocUploadRequestCriteria { Id = id })).Items.Single().PartsReceivedCount);
            Assert.False(client.DocDownloadChunk(new DocDownloadChunkRequest { Id = id, Chunk = 0 }).Success);
        }
    }
}
