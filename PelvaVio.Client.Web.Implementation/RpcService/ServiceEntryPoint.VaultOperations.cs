using System;
using System.Collections.Generic;
using System.IO;
using BelnoRen.Core;
using Google.ProtocolBuffers;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Communications.Proto;
using PelvaVio.Client.DataModel;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Services;
using PelvaVio.Core.Utils;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using BrowserInfoReply = PelvaVio.Client.Communications.Proto.BrowserInfoReply;
using Void = PelvaVio.Client.Communications.Proto.Void;

namespace PelvaVio.Client.Web.Implementation.RpcService
{
    /// <summary>
    /// The vault operations a program on this computer (the SDK) has the running client do for it:
    /// browsing folders, listing, creating, renaming and deleting documents, passing the bytes of a
    /// new document to the client, which stores it and sends it in chunks, downloading a
    /// document in chunks, and a folder's summary, sticky note, name, place and deletion.
    /// </summary>
    partial class ServiceEntryPoint
    {
        /// <summary>
        /// A document created by CreateDocuments whose bytes have not arrived yet (key: its id).
        /// </summary>
        private readonly Dictionary<string, DocUpload> _newDocuments = new Dictionary<string, DocUpload>();

        /// <summary>
        /// Transfers in progress, by transfer id: uploads (bytes from the caller into a file) and
        /// downloads (chunks of a stored document to the caller).
        /// </summary>
        private readonly Dictionary<string, UploadTransfer> _uploads = new Dictionary<string, UploadTransfer>();
        private readonly Dictionary<string, DownloadTransfer> _downloads = new Dictionary<string, DownloadTransfer>();

        private class UploadTransfer
        {
            public DocUpload Document;
            public string FilePath;
            public TransferRequest Request;
        }

        private class DownloadTransfer
        {
            public DocInfoInfo Document;
            public int NextChunk;
        }

        #region Folders

        /// <summary>
        /// The folder parent_id (the vault's root when empty) and its child folders.
        /// </summary>
        public BrowserInfoReply Browse(BrowserRequest browserRequest)
        {
            string parentId;
            var node = FindFolder(Proxy.GetBrowserInfo(), browserRequest.HasParentId ? browserRequest.ParentId : null, null, out parentId);
            if (node == null)
                throw new BelnoRen.ObjectNotFound();

            var reply = new BrowserInfoReply.Builder().SetLocation(ToLocation(node, parentId));
            if (node.Children != null)
            {
                foreach (var child in node.Children)
                    reply.AddChildren(ToLocation(child, node.Id));
            }
            return reply.Build();
        }

        /// <summary>
        /// The folder, its number of documents and its sticky note.
        /// </summary>
        public LocationSummaryResponse QueryLocation(LocationRequest locationRequest)
        {
            return LocationSummary(locationRequest.LocationId);
        }

        /// <summary>
        /// Deletes the folder with its contents (the client's REST node service).
        /// </summary>
        public Void DeleteLocation(LocationRequest locationRequest)
        {
            ServiceManager.Get<IHttpRestService>().DeleteItem(FolderPath(locationRequest.LocationId));
            return Void.DefaultInstance;
        }

        /// <summary>
        /// Renames the folder (name) and/or moves it under another folder (parent_id), then answers
        /// its summary.
        /// </summary>
        public LocationSummaryResponse ChangeLocation(ChangeLocationRequest changeLocationRequest)
        {
            var rest = ServiceManager.Get<IHttpRestService>();
            var folder = FolderPath(changeLocationRequest.LocationId);
            if (changeLocationRequest.HasName && !string.IsNullOrEmpty(changeLocationRequest.Name))
                rest.Rename(folder, changeLocationRequest.Name);
            if (changeLocationRequest.HasParentId && !string.IsNullOrEmpty(changeLocationRequest.ParentId))
            {
                string parentId;
                var node = FindFolder(Proxy.GetBrowserInfo(), changeLocationRequest.LocationId, null, out parentId);
                if (node == null)
                    throw new BelnoRen.ObjectNotFound();
                rest.MoveOrCopy(folder, FolderPath(changeLocationRequest.ParentId).Append(node.Name), false, ReplaceOnConflict.Fail);
            }
            return LocationSummary(changeLocationRequest.LocationId);
        }

        private static AbsolutePath FolderPath(string locationId)
        {
            return new AbsolutePath("/nodes/id/Folder/" + locationId);
        }

        /// <summary>
        /// Writes the folder's sticky note (title and body; empty ones clear it) and answers the
        /// folder's summary.
        /// </summary>
        public LocationSummaryResponse UpdateNotes(UpdateLocationNotesRequest updateLocationNotesRequest)
        {
            var note = FindNote(updateLocationNotesRequest.LocationId) ?? new NoteInfoReply
            {
                ApplicationId = UniqueId.New(),
                ParentId = updateLocationNotesRequest.LocationId,
            };
            note.Urgent = updateLocationNotesRequest.Urgent;
            note.Description = updateLocationNotesRequest.Title;
            note.Content = updateLocationNotesRequest.Body;

            var reply = Proxy.UpdateNoteInfos(new UpdateNoteInfosRequest(new[] { note }, false));
            if (!reply.Items[0].Success)
                throw new BelnoRen.UnknownException(reply.Items[0].Error);

            return LocationSummary(updateLocationNotesRequest.LocationId);
        }

        private LocationSummaryResponse LocationSummary(string locationId)
        {
            var proxy = Proxy;
            string parentId;
            var node = FindFolder(proxy.GetBrowserInfo(), locationId, null, out parentId);
            if (node == null)
                throw new BelnoRen.ObjectNotFound();

            // A page size of 0 asks only for the count.
            var count = proxy.GetPagedDocInfos(new PagedDocInfoRequest(new DocInfoRequestCriteria { ParentId = node.Id },
                                                                       PelvaVio.Shared.DataLayer.Criteria.Interfaces.SortDirection.Ascending, PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes.DocumentOrdering.Name, 0, 0));
            var reply = new LocationSummaryResponse.Builder()
                .SetLocation(ToLocation(node, parentId))
                .SetDocumentCount((int)count.FullCount);

            var note = FindNote(node.Id);
            if (note != null && !string.IsNullOrEmpty(note.Content))
            {
                reply.SetNoteUrgent(note.Urgent)
                     .SetNoteTitle(note.Description ?? string.Empty)
                     .SetNoteBody(note.Content);
            }
            return reply.Build();
        }

        private NoteInfoReply FindNote(string locationId)
        {
            var notes = Proxy.GetNoteInfos(new NoteInfosRequest(new NoteInfoRequestCriteria { ParentId = locationId }));
            return notes.Items != null && notes.Items.Length > 0 ? notes.Items[0] : null;
        }

        /// <summary>
        /// Depth-first search of the browser tree; a null id finds the root.
        /// </summary>
        private static PelvaVio.Client.Web.Interfaces.BrowserInfoReply FindFolder(PelvaVio.Client.Web.Interfaces.BrowserInfoReply node, string id, string parent, out string parentId)
        {
            parentId = parent;
            if (node == null || id == null || node.Id == id)
                return node;
            if (node.Children != null)
            {
                foreach (var child in node.Children)
                {
                    var found = FindFolder(child, id, node.Id, out parentId);
                    if (found != null)
                        return found;
                }
            }
            parentId = null;
            return null;
        }

        private static ContentLocation ToLocation(PelvaVio.Client.Web.Interfaces.BrowserInfoReply node, string parentId)
        {
            var location = new ContentLocation.Builder()
                .SetId(node.Id ?? string.Empty)
                .SetName(node.Name ?? string.Empty)
                .SetIsInbox(node.Inbox);
            if (parentId != null)
                location.SetParentId(parentId);
            return location.Build();
        }

        #endregion

        #region Documents

        /// <summary>
        /// The documents stored in a folder, by name.
        /// </summary>
        public DocumentInfosReply ListDocuments(DocumentListRequest documentListRequest)
        {
            var reply = Proxy.GetPagedDocInfos(new PagedDocInfoRequest(new DocInfoRequestCriteria { ParentId = documentListRequest.LocationId },
                                                                       PelvaVio.Shared.DataLayer.Criteria.Interfaces.SortDirection.Ascending, PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes.DocumentOrdering.Name, 0, int.MaxValue));
            var result = new DocumentInfosReply.Builder();
            if (reply.Items != null)
            {
                foreach (var item in reply.Items)
                    result.AddDocuments(ToDocumentInfo(new DocInfoInfo(item)));
            }
            return result.Build();
        }

        /// <summary>
        /// Makes new documents in a folder. Each answer carries the id its bytes are passed under
        /// (BeginTransfer's document_id); the client stores and uploads the document when the
        /// transfer completes.
        /// </summary>
        public DocumentInfosReply CreateDocuments(CreateDocumentsRequest createDocumentsRequest)
        {
            var result = new DocumentInfosReply.Builder();
            foreach (var info in createDocumentsRequest.DocumentsList)
            {
                var upload = DocUpload.New();
                upload.ParentId = info.HasLocationId ? info.LocationId : createDocumentsRequest.LocationId;
                upload.Name = info.Name;
                upload.Description = info.Description;
                upload.FileExtension = info.FileExtension;

                string id = UniqueId.New();
                lock (_newDocuments)
                    _newDocuments[id] = upload;

                result.AddDocuments(info.ToBuilder().SetId(id).SetLocationId(upload.ParentId ?? string.Empty).Build());
            }
            return result.Build();
        }

        /// <summary>
        /// Renames stored documents and changes their descriptions.
        /// </summary>
        public DocumentInfosReply UpdateDocuments(UpdateDocumentsRequest updateDocumentsRequest)
        {
            var result = new DocumentInfosReply.Builder();
            foreach (var info in updateDocumentsRequest.DocumentsList)
            {
                var document = DocInfo.FetchById(info.Id);
                if (info.HasName)
                    document.Name = info.Name;
                if (info.HasDescription)
                    document.Description = info.Description;
                document.ApplyEdit();
                document = document.Save();
                result.AddDocuments(ToDocumentInfo(document.GetReadOnly()));
            }
            return result.Build();
        }

        public Void DeleteDocuments(DeleteDocumentsRequest deleteDocumentsRequest)
        {
            var documents = new List<DocInfoInfo>();
            foreach (var id in deleteDocumentsRequest.DocumentIdList)
                documents.Add(DocInfoInfo.GetDocumentById(id));
            DocInfo.DeleteAll(documents.ToArray());
            return Void.DefaultInstance;
        }

        private static DocumentInfo ToDocumentInfo(DocInfoInfo item)
        {
            return new DocumentInfo.Builder()
                .SetId(item.Id ?? string.Empty)
                .SetLocationId(item.ParentId ?? string.Empty)
                .SetName(item.Name ?? string.Empty)
                .SetDescription(item.Description ?? string.Empty)
                .SetFileExtension(item.FileExtension ?? string.Empty)
                .SetLength(item.OriginalLength)
                .SetMd5CheckSum(item.MD5CheckSum ?? string.Empty)
                .Build();
        }

        #endregion

        #region Transfers

        /// <summary>
        /// Starts passing the bytes of a document made by CreateDocuments (document_id) into a
        /// file of the client.
        /// </summary>
        public TransferResponse BeginTransfer(TransferRequest transferRequest)
        {
            if (transferRequest.DocumentIdCount != 1)
                throw new ArgumentException("document_id");

            DocUpload document;
            lock (_newDocuments)
            {
                if (!_newDocuments.TryGetValue(transferRequest.GetDocumentId(0), out document))
                    throw new BelnoRen.ObjectNotFound();
                _newDocuments.Remove(transferRequest.GetDocumentId(0));
            }

            string transferId = UniqueId.New();
            string folder = Path.Combine(Path.GetTempPath(), "PelvaVio.Transfers");
            Directory.CreateDirectory(folder);
            var transfer = new UploadTransfer
            {
                Document = document,
                Request = transferRequest,
                // The file carries the document's name, so the upload takes its type from it.
                FilePath = Path.Combine(folder, transferId + (document.FileExtension ?? string.Empty)),
            };
            File.WriteAllBytes(transfer.FilePath, new byte[0]);
            lock (_uploads)
                _uploads[transferId] = transfer;

            return new TransferResponse.Builder().SetTransferId(transferId).SetTransferState(TransferState.INPROGRESS).SetTransferOffset(0).Build();
        }

        /// <summary>
        /// Writes a piece of the document at its offset; md5_bytes (base64), when given, must be the
        /// MD5 of the piece.
        /// </summary>
        public TransferResponse TransferBytes(TransferBytesRequest transferBytesRequest)
        {
            var transfer = GetUpload(transferBytesRequest.TransferId);
            byte[] bytes = transferBytesRequest.Bytes.ToByteArray();
            if (transferBytesRequest.HasMd5Bytes && transferBytesRequest.Md5Bytes != Hash.ComputeMD5(bytes))
                throw new BelnoRen.Shared.FileCorruptException();

            using (var file = new FileStream(transfer.FilePath, FileMode.Open, FileAccess.Write))
            {
                file.Position = transferBytesRequest.TransferOffset;
                file.Write(bytes, 0, bytes.Length);
            }

            return new TransferResponse.Builder().SetTransferId(transferBytesRequest.TransferId).SetTransferState(TransferState.INPROGRESS)
                .SetTransferOffset(transferBytesRequest.TransferOffset + bytes.Length).Build();
        }

        /// <summary>
        /// Checks the length and MD5 announced by BeginTransfer, then the client stores the
        /// document in its folder and sends its bytes in chunks.
        /// </summary>
        public TransferResponse CompleteTransfer(CompleteTransferRequest completeTransferRequest)
        {
            var transfer = GetUpload(completeTransferRequest.TransferId);
            lock (_uploads)
                _uploads.Remove(completeTransferRequest.TransferId);

            var length = new FileInfo(transfer.FilePath).Length;
            if ((transfer.Request.HasOriginalLength && transfer.Request.OriginalLength != length) ||
                (transfer.Request.HasMd5CheckSum && transfer.Request.Md5CheckSum != Hash.ComputeMD5(transfer.FilePath)))
            {
                File.Delete(transfer.FilePath);
                return new TransferResponse.Builder().SetTransferId(completeTransferRequest.TransferId).SetTransferState(TransferState.FAILED).SetTransferOffset(length).Build();
            }

            // The document record is saved first, then its chunks are sent (as the server's
            // compression and chunk thresholds split the file).
            var server = ServerInfo.Get();
            IUploadComputedDetails details = transfer.Document;
            transfer.Document.DocAttachments.Add(DocAttachment.New(transfer.FilePath));
            using (transfer.Document)
            using (var splitter = new FileSplitter(transfer.Document.DocAttachments[0].File, new FileSplitterConfiguration(server.CompressionThreshold, server.ChunkThreshold)))
            {
                var chunks = splitter.FileChunkInformation;
                details.MimeType = FileTypeInfo.GetMimeType(transfer.FilePath);
                details.MD5CheckSum = Hash.ComputeMD5(transfer.FilePath);
                details.Chunks = chunks.Chunks;
                details.ChunkSize = Convert.ToInt32(chunks.ChunkSize);
                details.Compressed = chunks.Compressed;
                details.ComputerId = ComputerId.LocalMachineId;
                details.Length = chunks.Length;
                details.OriginalLength = chunks.OriginalLength;
                transfer.Document.ApplyEdit();
                var saved = transfer.Document.Save();

                for (int i = 0; i < chunks.Chunks; i++)
                {
                    using (FileChunk chunk = splitter[i])
                    using (var docChunk = new DocChunk(saved.Id, chunk))
                    {
                        DocUpload.Upload(docChunk);
                    }
                }
                splitter.Delete();
            }
            File.Delete(transfer.FilePath);

            return new TransferResponse.Builder().SetTransferId(completeTransferRequest.TransferId).SetTransferState(TransferState.COMPLETED).SetTransferOffset(length).Build();
        }

        public Void CancelTransfer(CancelTransferRequest cancelTransferRequest)
        {
            UploadTransfer upload;
            lock (_uploads)
            {
                if (_uploads.TryGetValue(cancelTransferRequest.TransferId, out upload))
                    _uploads.Remove(cancelTransferRequest.TransferId);
            }
            if (upload != null)
                File.Delete(upload.FilePath);

            lock (_downloads)
                _downloads.Remove(cancelTransferRequest.TransferId);
            return Void.DefaultInstance;
        }

        private UploadTransfer GetUpload(string transferId)
        {
            UploadTransfer transfer;
            lock (_uploads)
            {
                if (!_uploads.TryGetValue(transferId, out transfer))
                    throw new BelnoRen.ObjectNotFound();
            }
            return transfer;
        }

        /// <summary>
        /// Downloads a stored document one chunk per call, as stored (compressed when flags say
        /// so): the first request names the document (transfer_id = its id), each answer carries
        /// the request for the next chunk until the last one (COMPLETED, no next).
        /// </summary>
        public DownloadResponse Download(DownloadRequest downloadRequest)
        {
            DownloadTransfer transfer;
            string transferId = downloadRequest.TransferId;
            lock (_downloads)
            {
                if (!_downloads.TryGetValue(transferId, out transfer))
                {
                    transfer = new DownloadTransfer { Document = DocInfoInfo.GetDocumentById(downloadRequest.TransferId) };
                    transferId = UniqueId.New();
                    _downloads[transferId] = transfer;
                }
            }

            var chunk = Proxy.DocDownloadChunk(new DocDownloadChunkRequest { Id = transfer.Document.Id, Chunk = transfer.NextChunk });
            BelnoRen.Client.ServerErrorException.Assert(chunk.Success, chunk.Error);
            if (chunk.MD5CheckSum != Hash.ComputeMD5(chunk.Data))
                throw new BelnoRen.Client.ErrorDownloadingFileException();

            transfer.NextChunk++;
            var reply = new DownloadResponse.Builder().SetBytes(ByteString.CopyFrom(chunk.Data));
            if (transfer.NextChunk >= Math.Max(1, transfer.Document.Chunks))
            {
                lock (_downloads)
                    _downloads.Remove(transferId);
                reply.SetTransferState(TransferState.COMPLETED);
            }
            else
            {
                reply.SetTransferState(TransferState.INPROGRESS)
                     .SetNext(new DownloadRequest.Builder()
                        .SetTransferId(transferId)
                        .SetFlags(transfer.Document.Compressed ? TransferFlags.COMPRESSED : TransferFlags.NORMAL)
                        .SetOriginalLength(transfer.Document.OriginalLength)
                        .SetCompressedLength(transfer.Document.Length)
                        .SetMd5CheckSum(transfer.Document.MD5CheckSum ?? string.Empty));
            }
            return reply.Build();
        }

        #endregion
    }
}
