using System;
using System.Linq;
using BelnoRen.Client;
using PelvaVio.Client.BusinessObjects;
using StandIn.Vault;
using Xunit;
using Assert = Xunit.Assert;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// What the document manager and inbox screens (029) ask of 017's objects: the folder tree
    /// with each folder's documents and uploads, and a document's link, its users and sending the
    /// link, through the signed-in client against the stand-in vault server.
    /// </summary>
    [Collection("Services")]
    public class DocManagerTests : IDisposable
    {
        private readonly SignedInClient _client = new SignedInClient();
        private readonly VaultServer _server;
        private readonly string _folder;

        public DocManagerTests()
        {
            _server = _client.Server;
            _folder = _server.Store.CreateFolder(_server.Store.Account.RootFolderId, "Smith").Id;
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        [Fact]
        public void FolderOfTheTreeListsItsDocumentsAndTakesUploads()
        {
            _server.Store.AddDocument(_folder, "b.pdf", new byte[3], "ann");
            _server.Store.AddDocument(_folder, "a.pdf", new byte[5], "ann");

            BrowserInfo folder = BrowserInfo.Get().Traverse("Smith");
            Assert.Equal(_folder, folder.Id);
            Assert.Equal(new[] { "a.pdf", "b.pdf" }, folder.GetDocuments().Select(d => d.Name));
            Assert.All(folder.GetDocuments(), d => Assert.True(d.HasCompleted));

            DocUpload upload = folder.CreateUpload();
            Assert.Equal(_folder, upload.ParentId);
            Assert.Equal(DocUpload.UseAutomaticNaming, upload.Name);
        }

        [Fact]
        public void LinkGoesToItsUsersAndAnUnknownAddresseeIsRefused()
        {
            string id = _server.Store.AddDocument(_folder, "a.pdf", new byte[1], "ann").Id;
            DocInfo doc = DocInfoInfo.GetDocumentById(id).GetWriteable();

            Assert.Equal(_server.BaseUrl + "document/" + Uri.EscapeDataString(id), doc.SimpleLinkView);
            StoreUser ann = _server.Store.Users.Single();
            Assert.Equal(ann.Id, doc.UserWithAccess[ann.DisplayName]);

            doc.SendLink(new[] { ann.Id }, "Please review");
            Assert.Throws<ServerErrorException>(() => doc.SendLink(new[] { "nobody@else.example" }, ""));

            // a document gone from the vault has no link: the link panel stays blank.
            _server.Store.DeleteDocument(id);
            Assert.Null(doc.SimpleLinkView);
        }
    }
}
