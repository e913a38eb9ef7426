using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using BelnoRen;
using BelnoRen.Client;
using PelvaVio.Client.Integration.BusinessObjects;
using PelvaVio.Client.Integration.QuickBooks.Implementation;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using StandIn.Vault;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The QuickBooks integration COM server (001 with 039's business objects) as an outside
    /// program reaches it: sign in with its own token, find the company's folders, upload a file
    /// in chunks or file a link, and take an upload back, against the stand-in vault server.
    /// </summary>
    [Collection("Services")]
    public class IntegrationTests : IDisposable
    {
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.LocalFileSystem);

        public void Dispose()
        {
            _client.Dispose();
        }

        /// <summary>
        /// Shortcut to the store of the server the client is signed in to.
        /// </summary>
        private VaultStore Store { get { return _client.Server.Store; } }

        [Fact]
        public void UploadSendsTheFileInChunksUnderTheFolderWithTheTransactionLink()
        {
            StoreFolder folder = Store.CreateFolder(Store.Account.RootFolderId, "Invoices", FolderKind.Folder);
            // More than twice the server's chunk threshold, so the upload cannot travel as a
            // single chunk.
            byte[] bytes = new byte[(int)(_client.Server.Settings.ChunkThreshold * 2 + 100)];
            // The fixed seed gives the same random content on every run; random data also keeps
            // the byte comparison meaningful after gzip.
            new Random(7).NextBytes(bytes);
            string file = Path.Combine(_client.Home, "receipt.bin");
            File.WriteAllBytes(file, bytes);
            // Transaction id, transaction type and folder id; its `MetaData` is what the document
            // later carries as `Quickbooks.TransactionId`.
            TransactionAssociation invoice = new TransactionAssociation("1-1234", "Invoice", folder.Id);

            BelnoRenContext context = new BelnoRenContext(SignedInClient.User, SignedInClient.Password);
            using (UploadManager uploader = new UploadManager(folder.Id, invoice.MetaData, file, "receipt.bin", "Paid in full", context))
            {
                uploader.Upload();
            }

            StoreDocument doc = Store.DocumentsIn(folder.Id).Single();
            Assert.Equal("receipt.bin", doc.Name);
            Assert.Equal("Paid in full", doc.Description);
            // above the compression threshold the chunks carry the gzipped file
            Assert.True(doc.Current.Compressed);
            // The store keeps the gzipped bytes, so they are inflated here and must equal the
            // original file exactly.
            MemoryStream unzipped = new MemoryStream();
            using (GZipStream gzip = new GZipStream(new MemoryStream(Store.ReadBytes(doc.Id)), CompressionMode.Decompress))
                gzip.CopyTo(unzipped);
            Assert.Equal(bytes, unzipped.ToArray());
            Assert.Equal(new[] { "1-1234" }, doc.MetaData.Items.Single(e => e.Name == "Quickbooks.TransactionId").Values);
        }

        [Fact]
        public void AnOnlineDocumentIsALinkAndRollingBackDeletesIt()
        {
            StoreFolder folder = Store.CreateFolder(Store.Account.RootFolderId, "Bills", FolderKind.Folder);
            BelnoRenContext context = new BelnoRenContext(SignedInClient.User, SignedInClient.Password);
            // A URL stands in the file-path argument and no description is given.
            using (UploadManager uploader = new UploadManager(folder.Id, new MetaData(), "http://example.com/bill.pdf", "bill.pdf", null, context))
            {
                uploader.UploadOnline();
                // An online upload stores the link as the document's `Uri`.
                Assert.Equal("http://example.com/bill.pdf", Store.DocumentsIn(folder.Id).Single().Uri);

                // Rolled back inside the `using` block, so the uploader can still remove what it
                // filed before it is disposed.
                uploader.RollBackUpload();
            }
            Assert.Empty(Store.DocumentsIn(folder.Id));
        }

        [Fact]
        public void TheCompanysContextIsFoundByItsAssociationIdOnly()
        {
            StoreAppContext company = Store.CreateAppContext(null, "Rock Castle", "QuickBooks", "assoc-1");
            BelnoRenContext context = new BelnoRenContext(SignedInClient.User, SignedInClient.Password);

            // The sign-in token is passed as an `AuthenticationToken` through an `as` cast.
            AccessContext access = new AccessContext("assoc-1", context.Token as PelvaVio.Client.Web.Interfaces.AuthenticationToken);
            Assert.Equal("Rock Castle", access.AppContextInfo.Name);
            string id;
            // The "Estimate" transaction type resolves to the company's folder that the store
            // names "Estimates".
            Assert.True(access.TryGetAssociationFolder("Estimate", out id));
            Assert.Equal("Estimates", Store.GetFolder(id).Name);

            // Another association id fails even though the company exists, so the lookup goes by
            // association id only.
            Assert.Throws<ObjectNotFound>(() => new AccessContext("assoc-2", context.Token as PelvaVio.Client.Web.Interfaces.AuthenticationToken));
        }

        [Fact]
        public void AnAssociationWithABadNameOrNoFolderIsRefusedBeforeUploading()
        {
            // A name containing a slash, a 256-character name and a null folder are each rejected
            // by `Validate`.
            Assert.Throws<ELTABEX_InvalidDocumentAttributesException>(() =>
                new TransactionAssociationValidator(new TransactionAssociation("1-1", "Invoice", "f", "a/b.pdf", null)).Validate());
            Assert.Throws<ELTABEX_InvalidDocumentAttributesException>(() =>
                new TransactionAssociationValidator(new TransactionAssociation("1-1", "Invoice", "f", new string('x', 256), null)).Validate());
            Assert.Throws<ELTABEX_InvalidDocumentAttributesException>(() =>
                new TransactionAssociationValidator(new TransactionAssociation("1-1", "Invoice", null, "a.pdf", null)).Validate());
            // A valid association passes: no exception here means validation succeeded.
            new TransactionAssociationValidator(new TransactionAssociation("1-1", "Invoice", "f", "a.pdf", null)).Validate();
        }
    }
}
