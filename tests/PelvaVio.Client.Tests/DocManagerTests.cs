/*
 * Checks the document-manager objects and screens against the vault server that the signed-in
 * client runs in process. The constructor adds a "Smith" folder under the account's root folder.
 * Each test seeds documents into it through the server's store, then reads them back through
 * BrowserInfo and DocInfo or opens a WinForms panel or dialog on them. Dialog tests call Show and
 * pump messages with Application.DoEvents before looking up controls by name. xunit builds a new
 * instance for every test, so each test gets its own client, server and folder.
 */
using System;
using System.Linq;
using BelnoRen.Client;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.Interfaces;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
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
        /// <summary>
        /// Created for each test instance and released in Dispose; its Server is the one both the
        /// seeding and the client's objects talk to.
        /// </summary>
        private readonly SignedInClient _client = new SignedInClient();
        private readonly VaultServer _server;
        private readonly string _folder;

        public DocManagerTests()
        {
            _server = _client.Server;
            // Id of the folder every test seeds; the tests reach it again by name through
            // BrowserInfo.Get().Traverse("Smith").
            _folder = _server.Store.CreateFolder(_server.Store.Account.RootFolderId, "Smith").Id;
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        [Fact]
        public void FolderOfTheTreeListsItsDocumentsAndTakesUploads()
        {
            // b.pdf is added before a.pdf, yet the listing below expects a.pdf first, so
            // GetDocuments orders by name rather than by insertion.
            _server.Store.AddDocument(_folder, "b.pdf", new byte[3], "ann");
            _server.Store.AddDocument(_folder, "a.pdf", new byte[5], "ann");

            BrowserInfo folder = BrowserInfo.Get().Traverse("Smith");
            Assert.Equal(_folder, folder.Id);
            Assert.Equal(new[] { "a.pdf", "b.pdf" }, folder.GetDocuments().Select(d => d.Name));
            Assert.All(folder.GetDocuments(), d => Assert.True(d.HasCompleted));

            // A new upload is parented to the folder it came from and is named with the
            // automatic-naming placeholder until the user picks a name.
            DocUpload upload = folder.CreateUpload();
            Assert.Equal(_folder, upload.ParentId);
            Assert.Equal(DocUpload.UseAutomaticNaming, upload.Name);
        }

        [Fact]
        public void LinkGoesToItsUsersAndAnUnknownAddresseeIsRefused()
        {
            string id = _server.Store.AddDocument(_folder, "a.pdf", new byte[1], "ann").Id;
            DocInfo doc = DocInfoInfo.GetDocumentById(id).GetWriteable();

            // The link is the server's base URL, "document/" and the id escaped with
            // Uri.EscapeDataString, so an id with reserved characters stays one path segment.
            Assert.Equal(_server.BaseUrl + "document/" + Uri.EscapeDataString(id), doc.SimpleLinkView);
            StoreUser ann = _server.Store.Users.Single();
            // UserWithAccess maps a display name to a user id; the store holds exactly one user,
            // the uploader "ann".
            Assert.Equal(ann.Id, doc.UserWithAccess[ann.DisplayName]);

            doc.SendLink(new[] { ann.Id }, "Please review");
            // An addressee that is not among the document's users makes the server refuse the send
            // with ServerErrorException.
            Assert.Throws<ServerErrorException>(() => doc.SendLink(new[] { "nobody@else.example" }, ""));

            // a document gone from the vault has no link: the link panel stays blank.
            _server.Store.DeleteDocument(id);
            // The same DocInfo gave a link before the deletion and null after it, so
            // SimpleLinkView is read from the server each time, not kept from construction.
            Assert.Null(doc.SimpleLinkView);
        }

        [Fact]
        public void LinkPanelShowsTheInstructionInItsFixedBox()
        {
            string id = _server.Store.AddDocument(_folder, "a.pdf", new byte[1], "ann").Id;
            using (var panel = new global::PelvaVio.Client.DocManager.UI.DocumentLinkPanel(DocInfoInfo.GetDocumentById(id).GetWriteable()))
            {
                // The recursive Find reaches the label even when it sits inside nested containers.
                var instruction = panel.Controls.Find("lblForInstruction", true).Single();
                Assert.False(string.IsNullOrEmpty(instruction.Text));
                Assert.Equal(new System.Drawing.Size(400, 200), instruction.Size);
            }
        }

        [Fact]
        public void SendLinkDialogClosesWithOkOnlyWhenTheLinkWasSent()
        {
            string id = _server.Store.AddDocument(_folder, "a.pdf", new byte[1], "ann").Id;
            var reported = new System.Collections.Generic.List<Exception>();
            // Captures what is reported to the user through the shared ExceptionHandling instance;
            // the handler is removed in finally so later tests do not feed this list.
            global::PelvaVio.Core.ErrorHandler onError = (sender, args) => reported.Add(args.Exception);
            global::PelvaVio.Core.ExceptionHandling.Instance.OnErrors += onError;
            try
            {
                // First pass: the send succeeds and the dialog closes with OK. Second pass: the
                // document is deleted after a user is ticked, the server refuses, and DialogResult
                // stays None.
                foreach (bool deleted in new[] { false, true })
                {
                    DocInfo doc = DocInfoInfo.GetDocumentById(id).GetWriteable();
                    using (var dlg = new global::PelvaVio.Client.DocManager.UI.Dialogs.SendLinkDlg(doc))
                    {
                        dlg.Show();
                        // Lets the shown dialog fill its user grid before the first cell is
                        // ticked.
                        System.Windows.Forms.Application.DoEvents();
                        ((System.Windows.Forms.DataGridView)dlg.Controls.Find("userDataGridView", true).Single())[0, 0].Value = true;
                        if (deleted)
                            _server.Store.DeleteDocument(id);   // gone from the vault before Send: the server refuses
                        // Clicking the accept button is the same as the user pressing Send.
                        dlg.AcceptButton.PerformClick();
                        Assert.Equal(deleted ? System.Windows.Forms.DialogResult.None : System.Windows.Forms.DialogResult.OK, dlg.DialogResult);
                    }
                }
            }
            finally
            {
                global::PelvaVio.Core.ExceptionHandling.Instance.OnErrors -= onError;
            }
            // the refusal is reported to the user, not only logged
            Assert.IsType<ServerErrorException>(reported.Single());
        }

        [Fact]
        public void AttachFromTheToolbarMayMoveADocumentInFromTheInbox()
        {
            // 058's toolbar attach (no inbox target) gives 049's scanner dialog create and read access
            // to the inbox, so its picker opens 029's move dialog; an attach from the inbox view does not.
            var toolbar = new DocUploadContextImpl(null, new ImmediateQueue(), DocUpload.New(), "Attach", new DynamicData(""), new DynamicData(""));
            // Redirect is the toolbar case, with no inbox target, and must give create and read
            // access to the inbox.
            toolbar.InboxDataDetails.AllowInbox = InboxState.Redirect;
            var inboxView = new DocUploadContextImpl(null, new ImmediateQueue(), DocUpload.New(), "Attach", new DynamicData(""), new DynamicData(""));
            // All is the inbox-view case, and it must not give read access.
            inboxView.InboxDataDetails.AllowInbox = InboxState.All;

            IDocUploadTask task = toolbar;
            Assert.True(task.InboxAccess.Create && task.InboxAccess.Read);
            Assert.False(((IDocUploadTask)inboxView).InboxAccess.Read);
        }

        [Fact]
        public void DocumentListDialogShowsTheTasksDocumentsWithRoomForThem()
        {
            // the toolbar's Documents button: 029's DocManagerDlg for a document-management task
            _server.Store.AddDocument(_folder, "a.pdf", new byte[5], "ann");
            // Opens the dialog on a task whose documents come straight from the Smith folder.
            var task = new FolderTask(BrowserInfo.Get().Traverse("Smith"));
            using (var dlg = global::PelvaVio.Client.DocManager.UI.DocManagerDlg.CreateDialog(task))
            {
                dlg.Show();
                System.Windows.Forms.Application.DoEvents();
                var list = (System.Windows.Forms.ListView)dlg.Controls.Find("_list", true).Single();
                Assert.Equal(new[] { "a.pdf" }, list.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text));
                // The list must have room to show its documents, at least 150 pixels high.
                Assert.True(list.Height >= 150, "list height " + list.Height);
            }
        }

        /// <summary>
        /// Minimal task for the dialog: it grants every right, lists and uploads through the
        /// wrapped folder, reports the folder's name as its operation type, and does nothing on
        /// Refresh or RequestAttach.
        /// </summary>
        private class FolderTask : DocManagementTaskContext
        {
            private readonly BrowserInfo _folder;
            public FolderTask(BrowserInfo folder) : base(null, new ImmediateQueue()) { _folder = folder; }
            public override bool Read { get { return true; } }
            public override bool Write { get { return true; } }
            public override bool Create { get { return true; } }
            public override bool Delete { get { return true; } }
            public override DocUpload CreateDocUpload() { return _folder.CreateUpload(); }
            public override IDocInfoEnumerator Documents { get { return _folder.GetDocuments(); } }
            public override void Refresh() { }
            public override void RequestAttach() { }
            public override string OperationType { get { return _folder.Name; } }
            public override string OperationName { get { return "Documents"; } }
            public override string GetFolderId() { return _folder.Id; }
            public override bool Enabled { get { return true; } }
        }
    }
}
