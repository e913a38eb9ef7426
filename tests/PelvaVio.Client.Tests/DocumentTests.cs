/*
 * Tests that drive listing, renaming, validation, moving, deleting and notes through the client's
 * business objects, then check each result against the vault server's store. The constructor makes
 * two sibling folders under the account root: `_folder` receives every document made by `Add`, and
 * `_other` is the move target and the empty folder for the note lookup. xunit builds a new
 * instance for each test, so every test gets its own client and folders, and `Dispose` releases
 * the client afterwards.
 */
using System;
using System.Linq;
using BelnoRen.Client;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Services;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using StandIn.Vault;
using Xunit;
using Assert = Xunit.Assert;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// 017's document objects (list, rename, move, delete, notes) through the signed-in client's
    /// services against the stand-in vault server started in this process.
    /// </summary>
    [Collection("Services")]
    public class DocumentTests : IDisposable
    {
        /// <summary>
        /// Created before the constructor body runs, because the constructor reads its `Server`.
        /// </summary>
        private readonly SignedInClient _client = new SignedInClient();
        private readonly VaultServer _server;
        private readonly string _folder;
        private readonly string _other;

        public DocumentTests()
        {
            // Taken from the client, so direct store calls and the client's business objects reach
            // the same server.
            _server = _client.Server;
            string root = _server.Store.Account.RootFolderId;
            _folder = _server.Store.CreateFolder(root, "Smith").Id;
            _other = _server.Store.CreateFolder(root, "Jones").Id;
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        /// <summary>
        /// The document's content is `size` zero bytes, which the tests read back as
        /// `OriginalLength` and use for ordering by size; it returns the store's id for the new
        /// document.
        /// </summary>
        private string Add(string name, int size)
        {
            return _server.Store.AddDocument(_folder, name, new byte[size], "ann").Id;
        }

        [Fact]
        public void FolderIsListedInPagesAndARenameIsStored()
        {
            // Added out of name order so the sort is shown to work: b has 30 bytes, a has 10 and c
            // has 20.
            Add("b.pdf", 30);
            string a = Add("a.pdf", 10);
            Add("c.pdf", 20);

            IDocInfoEnumerator list = DocInfoEnumerator.FromCriteria(new DocInfoRequestCriteria { ParentId = _folder }, DocumentOrdering.Name, SortDirection.Ascending);
            // Three documents at two per page give two pages: page 0 holds a and b, and page 1
            // holds only c.
            list.PageSize = 2;
            Assert.Equal(3u, list.Count);
            Assert.Equal(2u, list.PageCount);
            Assert.Equal(new[] { "a.pdf", "b.pdf", "c.pdf" }, list.Select(d => d.Name));
            Assert.Equal("c.pdf", list.GetPage(1).Single().Name);

            // `GetDocumentById` returns an info object, and `GetWriteable` gives the editable
            // `DocInfo` whose `Save` stores the rename.
            DocInfo doc = DocInfoInfo.GetDocumentById(a).GetWriteable();
            doc.Name = "renamed.pdf";
            doc.Save();
            DocInfoInfo stored = DocInfoInfo.GetDocumentById(a);
            // An `OriginalLength` of 10 shows that the rename kept a.pdf's size.
            Assert.Equal(new object[] { "renamed.pdf", 10L }, new object[] { stored.Name, stored.OriginalLength });
            Assert.Equal("renamed.pdf", _server.Store.GetDocument(a).Name);
        }

        [Fact]
        public void ListInMemorySortsInTheDirectionAsked()
        {
            Add("b.pdf", 30);
            Add("a.pdf", 10);
            Add("c.pdf", 20);
            // `FromList` wraps the fetched list, so the later changes to `SortedBy` and
            // `SortDirection` reorder it in memory.
            IDocInfoEnumerator list = DocInfoEnumerator.FromList(DocInfoEnumerator.FromCriteria(new DocInfoRequestCriteria { ParentId = _folder }, DocumentOrdering.Name, SortDirection.Asc));

            // By size, a (10), c (20) and b (30) come out ascending; switching to `Desc` reverses
            // them.
            list.SortedBy = DocumentOrdering.Size;
            Assert.Equal(new[] { "a.pdf", "c.pdf", "b.pdf" }, list.Select(d => d.Name));
            list.SortDirection = SortDirection.Desc;
            Assert.Equal(new[] { "b.pdf", "c.pdf", "a.pdf" }, list.Select(d => d.Name));
        }

        [Fact]
        public void InvalidNameIsNotSentAndUnknownIdIsNotFound()
        {
            DocInfo doc = DocInfoInfo.GetDocumentById(Add("a.pdf", 1)).GetWriteable();
            doc.Name = "";
            Assert.False(doc.IsValid);
            Assert.Throws<Csla.Validation.ValidationException>(() => doc.Save());
            // An id that matches no document throws instead of returning an empty object.
            Assert.Throws<BelnoRen.ObjectNotFound>(() => DocInfoInfo.GetDocumentById("Document:none"));
        }

        [Fact]
        public void MoveTakesTheRecordsFolderAndName()
        {
            string id = Add("a.pdf", 5);
            DocUpload record = DocUpload.New();
            // Marks the record as an existing document, so `FromDocUpload` builds a move
            // (`IsUpload` false) and not an upload.
            record.MoveExisting(id);
            record.Name = "moved.pdf";
            record.ParentId = _other;

            MoveDocument move = MoveDocument.FromDocUpload(record);
            Assert.False(move.IsUpload);
            move.Save();
            Assert.Equal(_other, _server.Store.GetDocument(id).ParentId);
            // The source folder is empty afterwards.
            Assert.Empty(_server.Store.DocumentsIn(_folder));
        }

        [Fact]
        public void DeletedDocumentsAreGoneAndASecondDeleteFails()
        {
            string a = Add("a.pdf", 1), b = Add("b.pdf", 1);
            DocInfoInfo[] both = { DocInfoInfo.GetDocumentById(a), DocInfoInfo.GetDocumentById(b) };
            // Deletes both documents in one call; repeating it with the same infos fails on the
            // server because they are gone.
            DocInfo.DeleteAll(both);
            Assert.Empty(_server.Store.DocumentsIn(_folder));
            Assert.Throws<ServerErrorException>(() => DocInfo.DeleteAll(both));

            string c = Add("c.pdf", 1);
            DocInfo single = DocInfo.FetchById(c);
            // `Delete` only marks the object; the following `Save` performs the removal.
            single.Delete();
            single.Save();
            Assert.Empty(_server.Store.DocumentsIn(_folder));
        }

        [Fact]
        public void NoteIsSavedAndFetchedForItsFolder()
        {
            NoteInfo note = NoteInfo.New();
            note.ParentId = _folder;
            note.Content = "Call the client";
            note.Save();

            // Looked up by folder and by the application id that the note got when it was saved.
            NoteInfo fetched = NoteInfo.FetchByApplicationId(_folder, note.ApplicationId);
            Assert.Equal("Call the client", fetched.Content);
            Assert.False(fetched.IsDirty);

            // An unknown note id returns an object without content instead of throwing, unlike
            // `GetDocumentById`.
            NoteInfo none = NoteInfo.FetchByApplicationId(_other, "no-such-note");
            Assert.False(none.HasContent);
        }
    }
}
