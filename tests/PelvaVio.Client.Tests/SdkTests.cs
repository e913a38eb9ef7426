/*
 * Tests the SDK's COM-facing client object with no client running, then the vault operations a
 * running client serves through BelnoRenServices against an in-process vault server. Each service
 * test builds a SignedInClient and seeds the server's VaultStore directly. It then calls services
 * with protocol-buffer requests made by their Builders and checks the result both in the reply and
 * in the store. The transfer test follows the upload sequence: CreateDocuments, BeginTransfer
 * announcing length and MD5, TransferBytes pieces, and CompleteTransfer, which stores the document
 * only when what arrived matches the announcement.
 */
using System;
using System.Linq;
using BelnoRen;
using Google.ProtocolBuffers;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Communications.Proto;
using PelvaVio.Client.SDK;
using PelvaVio.Core;
using PelvaVio.Core.Crypto;
using StandIn.Vault;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The SDK for other programs (050/052/054, PelvaVio.Client.SDK.dll) as a host program reaches
    /// it through its COM class BelnoRenClient, and the vault operations the running client serves
    /// to it over the local RPC service (062's ServiceEntryPoint).
    /// </summary>
    [Collection("Services")]
    public class SdkTests
    {
        [Fact]
        public void WithoutARunningClientTheSdkReportsOfflineAndOpensNothingBeforeUnlock()
        {
            // No client runs in this process: the SDK loads its own services (050's Factory) and
            // finds no local RPC service.
            var client = new BelnoRenClient();
            // The same object is used through its SDK interface, while client itself is kept for
            // Unload.
            IBelnoRenClientSDK sdk = client;
            try
            {
                Assert.Equal(2, sdk.SDKVersion.Major);
                Assert.Equal(ClientConnectionState.SignedOut | ClientConnectionState.NetworkDown, sdk.ConnectionState);

                // The licence check: no application context before Unlock with the program's client id.
                Assert.Throws<InvalidSdkClientIdException>(() => sdk.Open("QuickBooks", "company-1", "Example Company"));
                // An empty client id is refused by Unlock too, so Open stays unavailable.
                Assert.Throws<InvalidSdkClientIdException>(() => sdk.Unlock(""));
            }
            finally
            {
                // Unload runs in finally, so the SDK's services go away even after a failed
                // assertion. The next line rebuilds a delegate to the same private static handler
                // by reflection; event removal matches delegates by target and method, so an equal
                // delegate unsubscribes the original.
                client.Unload();
                // 050's Factory hooks a message box into this process's error handling for good (a
                // host's process); other tests' reported errors must not wait on a box nobody closes.
                ExceptionHandling.Instance.OnErrors -= (ErrorHandler)Delegate.CreateDelegate(typeof(ErrorHandler),
                    typeof(BelnoRenClient).Assembly.GetType("PelvaVio.Client.SDK.Factory").GetMethod("Instance_OnErrors", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static));
            }
        }

        [Fact]
        public void TheClientServesFoldersDocumentsNotesAndDownloadsToTheSdk()
        {
            // The using blocks unwind in reverse order, so BelnoRenServices is disposed before the
            // signed-in client.
            using (var signedIn = new SignedInClient())
            using (var services = new BelnoRenServices())
            {
                VaultStore store = signedIn.Server.Store;
                string root = store.Account.RootFolderId;
                // The cast wraps modulo 256 (i = 37 gives 259, stored as 3), giving a varied body
                // for the byte-for-byte comparison after the download.
                byte[] content = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
                string id = store.AddDocument(root, "return.pdf", content, store.Account.OwnerId).Id;
                string clients = store.CreateFolder(root, "Clients", FolderKind.Client).Id;

                // The default request browses from the root: the reply's location is the account's
                // root folder.
                BrowserInfoReply browse = services.Browse(BrowserRequest.DefaultInstance);
                Assert.Equal(root, browse.Location.Id);
                Assert.Equal("Clients", browse.ChildrenList.Single(c => c.Id == clients).Name);
                // Browsing with a parent id lands in that folder, whose ParentId is the root.
                Assert.Equal(root, services.Browse(new BrowserRequest.Builder().SetParentId(clients).Build()).Location.ParentId);

                DocumentInfo listed = services.ListDocuments(new DocumentListRequest.Builder().SetLocationId(root).Build()).DocumentsList.Single(d => d.Id == id);
                Assert.Equal(content.Length, listed.Length);

                // The download goes chunk by chunk until the reply carries no next request.
                var bytes = new System.Collections.Generic.List<byte>();
                DownloadRequest next = new DownloadRequest.Builder().SetTransferId(id).Build();
                // A response may carry the request for the next chunk; the loop feeds it back
                // until a response has none, appending each chunk's bytes in order.
                for (DownloadResponse piece; next != null; next = piece.HasNext ? piece.Next : null)
                {
                    piece = services.Download(next);
                    bytes.AddRange(piece.Bytes.ToByteArray());
                }
                Assert.Equal(content, bytes.ToArray());

                // Updates carry whole DocumentInfo messages: the listed one is copied through
                // ToBuilder with only its name changed.
                services.UpdateDocuments(new UpdateDocumentsRequest.Builder().AddDocuments(listed.ToBuilder().SetName("return 2019.pdf")).Build());
                Assert.Equal("return 2019.pdf", store.GetDocument(id).Name);

                LocationSummaryResponse summary = services.UpdateNotes(new UpdateLocationNotesRequest.Builder()
                    .SetLocationId(root).SetUrgent(true).SetTitle("Call back").SetBody("About the 2019 return").Build());
                // The summary counts the one document in root; the Clients folder is not counted.
                Assert.Equal(1, summary.DocumentCount);
                Assert.True(summary.NoteUrgent);
                Assert.Equal("About the 2019 return", services.QueryLocation(new LocationRequest.Builder().SetLocationId(root).Build()).NoteBody);

                // Checked against the store itself, where GetDocument returns null for the removed
                // id.
                services.DeleteDocuments(new DeleteDocumentsRequest.Builder().AddDocumentId(id).Build());
                Assert.Null(store.GetDocument(id));
            }
        }

        [Fact]
        public void TheClientRenamesMovesAndDeletesFoldersForTheSdk()
        {
            using (var signedIn = new SignedInClient(ServiceLocation.ClientOnly))
            using (var services = new BelnoRenServices())
            {
                VaultStore store = signedIn.Server.Store;
                string root = store.Account.RootFolderId;
                string clients = store.CreateFolder(root, "Clients", FolderKind.Client).Id;
                string smith = store.CreateFolder(root, "Smith", FolderKind.Client).Id;

                // One request both renames and moves: the name and the new parent are set
                // together.
                LocationSummaryResponse changed = services.ChangeLocation(new ChangeLocationRequest.Builder()
                    .SetLocationId(smith).SetName("Smith & Co").SetParentId(clients).Build());
                Assert.Equal("Smith & Co", changed.Location.Name);
                Assert.Equal(clients, changed.Location.ParentId);

                // Deleting a folder removes its subfolders too: Smith, moved under Clients above,
                // is gone as well.
                services.DeleteLocation(new LocationRequest.Builder().SetLocationId(clients).Build());
                Assert.Null(store.GetFolder(clients));
                Assert.Null(store.GetFolder(smith));
            }
        }

        [Fact]
        public void ANewDocumentsBytesPassedToTheClientAreStoredOnlyWhenTheyMatchWhatWasAnnounced()
        {
            using (var signedIn = new SignedInClient(ServiceLocation.LocalFileSystem))
            using (var services = new BelnoRenServices())
            {
                VaultStore store = signedIn.Server.Store;
                string root = store.Account.RootFolderId;
                byte[] content = Enumerable.Range(0, 1000).Select(i => (byte)i).ToArray();

                // Begin announces the length and MD5 of all 1000 bytes; sending them in one piece
                // with a matching MD5 moves the offset to 1000.
                TransferResponse begun = Begin(services, root, "invoice.pdf", content);
                Assert.Equal(content.Length, services.TransferBytes(new TransferBytesRequest.Builder().SetTransferId(begun.TransferId)
                    .SetBytes(ByteString.CopyFrom(content)).SetMd5Bytes(Hash.ComputeMD5(content)).Build()).TransferOffset);
                // With every announced byte received, completion gives COMPLETED and stores the
                // document under the name given at creation.
                Assert.Equal(TransferState.COMPLETED, services.CompleteTransfer(new CompleteTransferRequest.Builder().SetTransferId(begun.TransferId).Build()).TransferState);
                StoreDocument stored = store.DocumentsIn(root).Single();
                Assert.Equal("invoice.pdf", stored.Name);
                Assert.Equal(content, store.ReadBytes(stored.Id));

                // This transfer announces four bytes, so the pieces below can fall short of it.
                begun = Begin(services, root, "scan.pdf", new byte[] { 1, 2, 3, 4 });

                // A piece whose MD5 does not match is refused; a short transfer fails on completion.
                Assert.ThrowsAny<Exception>(() => services.TransferBytes(new TransferBytesRequest.Builder().SetTransferId(begun.TransferId)
                    .SetBytes(ByteString.CopyFrom(new byte[] { 1, 2, 3, 4 })).SetMd5Bytes(Hash.ComputeMD5(new byte[] { 9 })).Build()));
                // A piece sent without an MD5 is accepted. The offset of 3 after three bytes also
                // shows that the refused four-byte piece added nothing.
                TransferResponse sent = services.TransferBytes(new TransferBytesRequest.Builder().SetTransferId(begun.TransferId)
                    .SetBytes(ByteString.CopyFrom(new byte[] { 1, 2, 3 })).Build());
                Assert.Equal(3, sent.TransferOffset);
                Assert.Equal(TransferState.FAILED, services.CompleteTransfer(new CompleteTransferRequest.Builder().SetTransferId(begun.TransferId).Build()).TransferState);

                // The transfer is over: its id is no longer known, and nothing more was stored.
                Assert.ThrowsAny<Exception>(() => services.CompleteTransfer(new CompleteTransferRequest.Builder().SetTransferId(begun.TransferId).Build()));
                // Still one document: the failed transfer stored nothing.
                Assert.Single(store.DocumentsIn(root));
            }
        }

        private static TransferResponse Begin(BelnoRenServices services, string folder, string name, byte[] content)
        {
            // CreateDocuments registers a named document with no bytes, and its new id is what
            // BeginTransfer is told to fill.
            DocumentInfo created = services.CreateDocuments(new CreateDocumentsRequest.Builder().SetLocationId(folder)
                .AddDocuments(new DocumentInfo.Builder().SetName(name).SetFileExtension(".pdf")).Build()).DocumentsList.Single();
            // The original length and the MD5 of the whole content form the announcement against
            // which the transfer is checked.
            return services.BeginTransfer(new TransferRequest.Builder().AddDocumentId(created.Id)
                .SetOriginalLength(content.Length).SetMd5CheckSum(Hash.ComputeMD5(content)).Build());
        }
    }
}
