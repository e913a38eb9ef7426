// The stand-in vault server written for this project: the back end behind 075's facade,
// an IVaultApplicationServer over the server's VaultStore. The facade calls Authenticate before
// every signed-in operation, so each operation here acts for VaultServer.CurrentUser. Operations
// whose messages carry no fields (the contract declares them empty) answer with empty replies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Services;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using PelvaVio.Shared.Web.Interfaces;

namespace StandIn.Vault
{
    public sealed class VaultBackend : IVaultApplicationServer
    {
        [ThreadStatic] private static string _token;

        private static VaultServer Server
        {
            get
            {
                VaultServer server = VaultServer.Current;
                if (server == null)
                    throw new InvalidOperationException("No stand-in vault server is answering on this thread.");
                return server;
            }
        }

        private static VaultStore Store { get { return Server.Store; } }

        private static StoreUser User
        {
            get
            {
                StoreUser user = VaultServer.CurrentUser;
                if (user == null)
                    throw new BelnoRen.InvalidUsernameOrPassword();
                return user;
            }
        }

        #region Sign-in
        /// <summary>
        /// Accepts a token this server issued, or the settings' user name and password; a new
        /// token is issued then and goes back in the header. Anything else is refused.
        /// </summary>
        public void Authenticate(IAuthenticationToken token)
        {
            if (token == null)
                throw new BelnoRen.InvalidUsernameOrPassword();
            StoreUser user = Server.Authenticate(token.Token, token.Username, token.Password);
            if (user == null)
                throw new BelnoRen.InvalidUsernameOrPassword();
            if (!Server.IsSession(token.Token))
                token.Token = Server.IssueToken(user);
            token.Username = user.Email;
            token.MaintenanceMode = Server.Settings.MaintenanceMode;
            VaultServer.CurrentUser = user;
            _token = token.Token;
        }

        /// <summary>
        /// The session token in the JSON form of a BelnoRen.Proto DelegationTokenResponse, as the
        /// client's REST side reads it: {"message":{"token":"...","user_email":"..."}}.
        /// </summary>
        public TokenInfoReply GetToken()
        {
            return new TokenInfoReply { Token = "{\"message\":{\"token\":" + JsonString(_token) + ",\"user_email\":" + JsonString(User.Email) + "}}" };
        }

        private static string JsonString(string text)
        {
            var json = new System.Text.StringBuilder("\"");
            foreach (char c in text ?? string.Empty)
            {
                if (c == '"' || c == '\\') json.Append('\\').Append(c);
                else if (c < ' ') json.AppendFormat("\\u{0:x4}", (int)c);
                else json.Append(c);
            }
            return json.Append('"').ToString();
        }

        public UserReply GetMyInfo()
        {
            return new UserReply { Id = User.Id, Email = User.Email, Name = User.DisplayName };
        }

        public SingupReply Signup(SingupRequest request)
        {
            // A known e-mail is refused; a new one becomes a user of the account (role "Users") who
            // signs in with the password given here.
            if (Store.FindUserByEmail(request.Email) != null)
                return new SingupReply { Success = false, ErrorCode = 1, Error = new BelnoRen.ObjectAlreadyExists().Message };
            Store.AddUser(request.Email, request.FirstName, request.LastName, Store.Roles.First(r => !r.Administrator).Id).Password = request.Password;
            return new SingupReply { Success = true };
        }
        #endregion

        #region Account and server
        public ServerInfoReply GetServerInfo()
        {
            ServerSettings s = Server.Settings;
            return new ServerInfoReply
            {
                MajorVersion = s.ServerMajorVersion, MinorVersion = s.ServerMinorVersion, MaxItems = s.MaxItems,
                CompressionThreshold = s.CompressionThreshold, ChunkThreshold = s.ChunkThreshold, MaxFileSize = s.MaxFileSize,
                DiskUsageWarningThreshold = 0.9
            };
        }

        /// <summary>
        /// The account's one vault, its root folder: the vault's Id is that folder's id (the client
        /// files a new company's folder under VaultInfo.Id; VaultInfo.RootFolder it marks invalid).
        /// </summary>
        public VaultsReply GetVaults(VaultsRequest request)
        {
            StoreAccount account = Store.Account;
            return new VaultsReply { Items = new[] { new VaultReply { Id = account.RootFolderId, OwnerId = account.OwnerId, Name = account.Name, DisplayName = account.Name, RootFolder = account.RootFolderId } } };
        }

        public ClientMessagesReply GetClientMessages()
        {
            return new ClientMessagesReply
            {
                Items = Store.Messages.Select(m => new ClientMessageReply
                {
                    Id = m.Id, Title = m.Title, Message = m.Message, AccountOrUserSpecific = m.AccountOrUserSpecific,
                    CreatedUtc = m.CreatedUtc, Created = m.CreatedUtc.ToLocalTime()
                }).ToArray()
            };
        }

        public MarketplacesReply GetMarketplaces()
        {
            return new MarketplacesReply { Items = new MarketplaceReply[0] };
        }

        public MarketplaceImageReply GetMarketplaceImage(MarketplaceImageRequest request)
        {
            throw new BelnoRen.ObjectNotFound();
        }

        public UpdateInfoReply GetUpdateInfo()
        {
            ServerSettings s = Server.Settings;
            var reply = new UpdateInfoReply { MajorVersion = s.UpdateMajorVersion, MinorVersion = s.UpdateMinorVersion, Explanation = s.UpdateExplanation, MD5CheckSumForChunks = new string[0] };
            byte[] package = UpdatePackage();
            if (package != null)
            {
                int chunkSize = (int)s.ChunkThreshold;
                reply.Name = Path.GetFileName(s.UpdatePackage);
                reply.Length = reply.OriginalLength = package.LongLength;
                reply.MD5CheckSum = VaultStore.ComputeMD5(package);
                reply.ChunkSize = chunkSize;
                reply.Chunks = (int)((package.LongLength + chunkSize - 1) / chunkSize);
                reply.MD5CheckSumForChunks = Enumerable.Range(0, reply.Chunks).Select(i => VaultStore.ComputeMD5(UpdateChunk(package, i))).ToArray();
                reply.ReleaseDateUtc = File.GetLastWriteTimeUtc(s.UpdatePackage);
                reply.ReleaseDate = reply.ReleaseDateUtc.ToLocalTime();
            }
            return reply;
        }

        public UpdateUrlReply GetUpdateUrl()
        {
            string locations = Server.Settings.UpdateLocation ?? "";
            return new UpdateUrlReply { Location = locations.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray() };
        }

        public UpdateReply GetUpdate(UpdateRequest request)
        {
            byte[] package = UpdatePackage();
            if (package == null || request.Chunk < 0 || (long)request.Chunk * Server.Settings.ChunkThreshold >= package.LongLength)
                throw new BelnoRen.ObjectNotFound();
            byte[] chunk = UpdateChunk(package, request.Chunk);
            return new UpdateReply { Data = chunk, MD5CheckSum = VaultStore.ComputeMD5(chunk) };
        }

        private static byte[] UpdatePackage()
        {
            string path = Server.Settings.UpdatePackage;
            return string.IsNullOrEmpty(path) ? null : File.ReadAllBytes(path);
        }

        private static byte[] UpdateChunk(byte[] package, int index)
        {
            long size = Server.Settings.ChunkThreshold, start = index * size;
            var chunk = new byte[Math.Min(size, package.LongLength - start)];
            Array.Copy(package, start, chunk, 0, chunk.Length);
            return chunk;
        }
        #endregion

        #region App contexts and roles
        private static AppContextReply ContextReply(StoreAppContext context)
        {
            StoreFolder folder = Store.GetFolder(context.FolderId);
            StoreFolder parent = Store.GetFolder(folder.ParentId);
            return new AppContextReply
            {
                Id = folder.Id, Name = folder.Name, Type = context.Type, LookupId = context.LookupId, ParentId = folder.ParentId,
                ParentName = parent == null ? null : parent.Name,
                Associations = context.Associations.Where(a => Store.GetFolder(a.Value) != null).Select(a => new FolderAssociation(a.Key, a.Value)).ToArray()
            };
        }

        public AppContextsReply GetAppContexts(AppContextsRequest request)
        {
            var c = request.Criteria ?? new PelvaVio.Shared.DataLayer.Criteria.Interfaces.AppContextRequestCriteria();
            return new AppContextsReply { Items = Store.FindAppContexts(c.Id, c.ParentId, c.Name, c.Type, c.LookupId).Select(ContextReply).ToArray() };
        }

        public CreateAppContextsReply CreateAppContexts(CreateAppContextsRequest request)
        {
            var items = new List<CreateAppContextReply>();
            foreach (CreateAppContextRequest item in request.Items ?? new CreateAppContextRequest[0])
            {
                try
                {
                    AppContextReply made = ContextReply(Store.CreateAppContext(item.ParentId, item.Name, item.Type, item.LookupId));
                    items.Add(new CreateAppContextReply
                    {
                        Success = true,
                        Info = new CreateAppContextReplyInfo { Id = made.Id, LookupId = made.LookupId, ParentId = made.ParentId, ParentName = made.ParentName, Associations = made.Associations }
                    });
                }
                catch (Exception ex)
                {
                    items.Add(new CreateAppContextReply { Success = false, Error = ex.Message });
                }
            }
            return new CreateAppContextsReply { Items = items.ToArray() };
        }

        public RoleInfosReply GetRoleInfo(RoleInfosRequest request)
        {
            bool admin = Store.IsAdministrator(User);
            IEnumerable<StoreAppContext> contexts = Store.FindAppContexts(request.AppContextId, null, null, null, null);
            return new RoleInfosReply
            {
                Items = contexts.Select(c => new RoleInfoReply
                {
                    AppContext = ContextReply(c), Administrator = admin, User = true,
                    FolderSecurity = Below(c.FolderId).Select(f => new FolderSecurity { Id = f.Id, Create = true, Read = true, Write = true, Delete = true }).ToArray()
                }).ToArray()
            };
        }

        private static IEnumerable<StoreFolder> Below(string folderId)
        {
            StoreFolder folder = Store.GetFolder(folderId);
            if (folder == null)
                yield break;
            yield return folder;
            foreach (StoreFolder child in Store.ChildFolders(folderId))
                foreach (StoreFolder f in Below(child.Id))
                    yield return f;
        }

        public AccessUsersReply GetUsersWithAcess(AccessUsersRequest request)
        {
            // One vault: every user of the account reaches every item.
            return new AccessUsersReply { Items = Store.Users.Select(u => new AccessUserReply { UserId = u.Id, DisplayName = u.DisplayName }).ToArray() };
        }

        public PrincipalInfosReply GetPrincipalInfo(PrincipalInfosRequest request)
        {
            var items = Store.Users.Select(u => new PrincipalInfoReply { UserId = u.Id, DisplayName = u.DisplayName, Type = "User" })
                .Concat(Store.Roles.Select(r => new PrincipalInfoReply { UserId = r.Id, DisplayName = r.Name, Type = "Role" }));
            return new PrincipalInfosReply { Items = items.ToArray() };
        }

        public PlanSupportusersReply GetPlanSupportusers(PlanSupportusersRequest request)
        {
            return new PlanSupportusersReply { Success = true, Items = Store.Users.Where(Store.IsAdministrator).Select(u => u.Email).ToArray() };
        }
        #endregion

        #region Browser
        /// <summary>The vault's root folder with its folder tree; inbox folders are marked.</summary>
        public BrowserInfoReply GetBrowserInfo() { return BrowserNode(Store.GetFolder(Store.Account.RootFolderId)); }

        private static BrowserInfoReply BrowserNode(StoreFolder folder)
        {
            return new BrowserInfoReply
            {
                Id = folder.Id, Name = folder.Name, Inbox = folder.Type == FolderKind.Inbox,
                Children = Store.ChildFolders(folder.Id).OrderBy(f => f.Name, StringComparer.OrdinalIgnoreCase).Select(BrowserNode).ToArray()
            };
        }

        public BrowserInfo2Reply GetBrowserInfo2() { return new BrowserInfo2Reply(); }
        public BrowserInfo3Reply GetBrowserInfo3(BrowserInfo3Request request) { return new BrowserInfo3Reply(); }

        public RelatedInboxInfoReply GetRelatedInbox(RelatedInboxInfoRequest request)
        {
            StoreFolder inbox = Store.InboxOf(request.RelatedFolderId);
            if (inbox == null)
                return new RelatedInboxInfoReply { Success = false };
            // Paths as 017's browser trees walk them: the full one below the root's own name, the
            // inbox one from the inbox node's name.
            string full = Store.PathOf(inbox.Id).Replace('\\', '/');
            return new RelatedInboxInfoReply { Success = true, FullFolderPath = full.Substring(full.IndexOf('/') + 1), InboxOnlyPath = inbox.Name };
        }
        #endregion

        #region Folders
        // The folder messages of the contract carry no fields yet: nothing to create, delete,
        // rename, move or copy from them. (The REST node API does these.)
        public CreateChildFoldersReply CreateChildFolder(CreateChildFoldersRequest request) { return new CreateChildFoldersReply(); }
        public DeleteFoldersReply DeleteFolder(DeleteFoldersRequest request) { return new DeleteFoldersReply(); }
        public RenameFoldersReply RenameFolder(RenameFoldersRequest request) { return new RenameFoldersReply(); }
        public MoveFoldersReply MoveFolder(MoveFoldersRequest request) { return new MoveFoldersReply(); }
        public CopyFoldersReply CopyFolder(CopyFoldersRequest request) { return new CopyFoldersReply(); }

        public FoldersReply GetFolders(FoldersRequest request)
        {
            var c = request.Criteria ?? new PelvaVio.Shared.DataLayer.Criteria.Interfaces.FolderRequestCriteria();
            IEnumerable<StoreFolder> folders = c.ParentId != null ? Store.ChildFolders(c.ParentId) : Store.AllFolders;
            folders = folders.Where(f => (c.Id == null || f.Id == c.Id) && (c.Name == null || StringComparer.OrdinalIgnoreCase.Equals(f.Name, c.Name)));
            return new FoldersReply { Items = folders.Select(f => new FolderReply { Id = f.Id, ParentId = f.ParentId, Name = f.Name, Type = f.Type }).ToArray() };
        }

        public FolderStructuresReply GetFolderStructure(FolderStructuresRequest request)
        {
            string id = request.Criteria == null || request.Criteria.Id == null ? Store.Account.RootFolderId : request.Criteria.Id;
            StoreFolder folder = Store.GetFolder(id);
            if (folder == null)
                throw new BelnoRen.ObjectNotFound();
            return new FolderStructuresReply { Items = new[] { Structure(folder) } };
        }

        private static FolderStructureReply Structure(StoreFolder folder)
        {
            FolderStructureReply[] children = Store.ChildFolders(folder.Id).Select(Structure).ToArray();
            return new FolderStructureReply
            {
                Id = folder.Id, ParentId = folder.ParentId, Name = folder.Name, Type = folder.Type, Vault = folder.Type == FolderKind.Vault,
                Children = children, HasChildren = children.Length > 0,
                ReadDocuments = true, CreateDocuments = true, DeleteDocuments = true, WriteDocuments = true
            };
        }
        #endregion

        #region Item details (the documents of one record in a folder)
        private static bool Matches(StoreDocument doc, MetaData metaData)
        {
            return Matches(doc.MetaData, metaData);
        }

        private static bool Matches(MetaData m, MetaData metaData)
        {
            if (metaData == null)
                return true;
            return (metaData.RecordType == null || m != null && m.RecordType == metaData.RecordType)
                && (metaData.RecordId == null || m != null && m.RecordId == metaData.RecordId);
        }

        public ItemDetailReply GetItemDetailInfo(ItemDetailRequest request)
        {
            string folderId = request.FolderId;
            if (folderId == null && request.LookupId != null)
                folderId = Store.FindAppContexts(null, null, null, null, request.LookupId).Select(c => c.FolderId).FirstOrDefault();
            if (folderId == null || Store.GetFolder(folderId) == null)
                return new ItemDetailReply { Success = false, Error = "No folder for this item." };
            StoreFolder inbox = request.InboxId != null ? Store.GetFolder(request.InboxId) : Store.InboxOf(folderId);
            IList<StoreNote> notes = Store.FindNotes(null, folderId, request.MetaData == null ? null : request.MetaData.RecordType, request.MetaData == null ? null : request.MetaData.RecordId);
            return new ItemDetailReply
            {
                Success = true, FolderId = folderId, FolderAccess = AccessString.FullAccess,
                DocCount = (uint)(Store.DocumentsIn(folderId).Count(d => Matches(d, request.MetaData)) + Uploading(null, folderId, request.MetaData).Count()),
                NoteStatus = notes.Any(n => n.Urgent) ? StickyNoteStatus.Urgent : notes.Count > 0 ? StickyNoteStatus.Normal : StickyNoteStatus.None,
                InboxId = inbox == null ? null : inbox.Id, InboxAccess = inbox == null ? AccessString.NoAccess : AccessString.FullAccess,
                InboxCount = inbox == null ? 0u : (uint)(Store.DocumentsIn(inbox.Id).Count + Uploading(null, inbox.Id, null).Count())
            };
        }

        public ChangeItemDetailReply ChangeItemDetail(ChangeItemDetailRequest request)
        {
            try
            {
                foreach (StoreDocument doc in Store.DocumentsIn(request.OldFolderId).Where(d => Matches(d, request.OldMetaData)))
                {
                    Store.MoveDocument(doc.Id, request.NewFolderId ?? request.OldFolderId);
                    Store.RenameDocument(doc.Id, request.NewTitle, request.NewDescription);
                    if (request.NewMetaData != null)
                        doc.MetaData = request.NewMetaData;
                }
                return new ChangeItemDetailReply { Success = true };
            }
            catch (Exception ex)
            {
                return new ChangeItemDetailReply { Success = false, Error = ex.Message };
            }
        }

        public DeleteItemDetailReply DeleteItemDetail(DeleteItemDetailRequest request)
        {
            try
            {
                foreach (StoreDocument doc in Store.DocumentsIn(request.OldFolderId).Where(d => Matches(d, request.OldMetaData)))
                    Store.DeleteDocument(doc.Id);
                return new DeleteItemDetailReply { Success = true };
            }
            catch (Exception ex)
            {
                return new DeleteItemDetailReply { Success = false, Error = ex.Message };
            }
        }
        #endregion

        #region Notes
        private static NoteInfoReply NoteReply(StoreNote n)
        {
            return new NoteInfoReply
            {
                ApplicationId = n.Id, ParentId = n.ParentId, Content = n.Content, Urgent = n.Urgent, Name = n.Name, Description = n.Description,
                RecordType = n.RecordType, RecordId = n.RecordId, LastModifiedBy = n.LastModifiedBy,
                LastModifiedUtc = n.LastModifiedUtc, LastModified = n.LastModifiedUtc.ToLocalTime()
            };
        }

        public NoteInfosReply GetNoteInfos(NoteInfosRequest request)
        {
            var c = request.Criteria ?? new PelvaVio.Shared.DataLayer.Criteria.Interfaces.NoteInfoRequestCriteria();
            return new NoteInfosReply { Items = Store.FindNotes(c.ApplicationId, c.ParentId, c.RecordType, c.RecordId).Select(NoteReply).ToArray() };
        }

        public UpdateNoteInfosReply UpdateNoteInfos(UpdateNoteInfosRequest request)
        {
            var items = new List<UpdateNoteInfoReply>();
            foreach (NoteInfoReply n in request.Items ?? new NoteInfoReply[0])
            {
                StoreNote saved = Store.SaveNote(new StoreNote
                {
                    Id = n.ApplicationId, ParentId = n.ParentId, Content = n.Content, Urgent = n.Urgent, Name = n.Name, Description = n.Description,
                    RecordType = n.RecordType, RecordId = n.RecordId, LastModifiedBy = User.DisplayName
                });
                items.Add(new UpdateNoteInfoReply { Success = true, Info = NoteReply(saved) });
            }
            return new UpdateNoteInfosReply { Items = items.ToArray() };
        }
        #endregion

        #region Documents
        // GetPagedDocInfos and UpdateDocInfos2 carry the documents' details (DocInfoReply); the
        // older listing calls' messages carry no fields.
        public DocInfosReply GetDocInfos(DocInfosRequest request) { return new DocInfosReply(); }
        public DocInfoCountReply GetDocInfosCount(DocInfoCountRequest request) { return new DocInfoCountReply(); }
        public UpdateDocInfosReply UpdateDocInfos(UpdateDocInfosRequest request) { return new UpdateDocInfosReply(); }

        /// <summary>
        /// The documents asked for (by id, or in a folder), with the uploads still in progress among
        /// them: an upload is the document it makes, listed without the checksum of stored bytes
        /// until all its bytes are in (017 DocInfoInfo.HasCompleted; 029 shows it as uploading, 052
        /// reports it as pending).
        /// </summary>
        public PagedDocInfoReply GetPagedDocInfos(PagedDocInfoRequest request)
        {
            var c = request.Criteria ?? new PelvaVio.Shared.DataLayer.Criteria.Interfaces.DocInfoRequestCriteria();
            IEnumerable<StoreDocument> found;
            if (c.Id != null)
            {
                StoreDocument doc = Store.GetDocument(c.Id);
                found = doc == null ? new StoreDocument[0] : new[] { doc };
            }
            else
                found = Store.DocumentsIn(c.ParentId);
            List<DocInfoReply> docs = Sorted(found.Where(d => d.Current != null && Matches(d.MetaData, c.MetaData)).Select(DocInfo)
                .Concat(Uploading(c.Id, c.Id == null ? c.ParentId : null, c.MetaData).Select(UploadingDocInfo)), request.Ordering, request.Direction).ToList();
            // A page size of 0 asks only for the full count.
            int size = (int)request.PageSize;
            return new PagedDocInfoReply
            {
                FullCount = (uint)docs.Count,
                Items = docs.Skip((int)request.PageIndex * size).Take(size).ToArray()
            };
        }

        private static IEnumerable<DocInfoReply> Sorted(IEnumerable<DocInfoReply> docs, DocumentOrdering ordering, PelvaVio.Shared.DataLayer.Criteria.Interfaces.SortDirection direction)
        {
            bool down = direction == PelvaVio.Shared.DataLayer.Criteria.Interfaces.SortDirection.Desc;
            switch (ordering)
            {
                case DocumentOrdering.BySize:
                    return down ? docs.OrderByDescending(d => d.OriginalLength) : docs.OrderBy(d => d.OriginalLength);
                case DocumentOrdering.ByCreatedDate:
                    return down ? docs.OrderByDescending(d => d.CreatedOn) : docs.OrderBy(d => d.CreatedOn);
                default:
                    return down ? docs.OrderByDescending(d => d.Name, StringComparer.OrdinalIgnoreCase) : docs.OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>The uploads in progress that make new documents (by id, or in a folder).</summary>
        private static IEnumerable<StoreUpload> Uploading(string id, string folderId, MetaData metaData)
        {
            return Store.FindUploads(id, null, null).Where(u => !u.Completed && u.DocumentId == null && (id != null || u.ParentId == folderId) && Matches(u.MetaData, metaData));
        }

        private static DocInfoReply UploadingDocInfo(StoreUpload u)
        {
            return new DocInfoReply
            {
                Id = u.Id, ParentId = u.ParentId, Name = u.Name, Description = u.Description, FileExtension = Path.GetExtension(u.LocalPath ?? u.Name),
                MimeType = u.MimeType, Length = u.Length, OriginalLength = u.OriginalLength, Compressed = u.Compressed, ChunkSize = u.ChunkSize,
                Chunks = u.Chunks, CreatedOn = u.Created
            };
        }

        private static DocInfoReply DocInfo(StoreDocument d)
        {
            StoreVersion v = d.Current;
            byte[] bytes = Store.ReadBytes(d.Id);
            return new DocInfoReply
            {
                Id = d.Id, ParentId = d.ParentId, Name = d.Name, Description = d.Description, FileExtension = d.Extension, MimeType = d.MimeType,
                Length = v.Length, OriginalLength = v.OriginalLength, Compressed = v.Compressed, ChunkSize = v.ChunkSize,
                Chunks = (int)Math.Max(1, (bytes.LongLength + v.ChunkSize - 1) / v.ChunkSize), MD5CheckSum = v.MD5, CreatedOn = d.Created
            };
        }

        /// <summary>Stores each item's name and description; the reply's Info is the stored item.</summary>
        public UpdateDocInfo2sReply UpdateDocInfos2(UpdateDocInfo2sRequest request)
        {
            var items = new List<UpdateDocInfo2Reply>();
            foreach (DocInfoReply i in request.Items ?? new DocInfoReply[0])
            {
                try
                {
                    string id = i.Id;
                    Store.RenameDocument(id, i.Name, i.Description);
                    items.Add(new UpdateDocInfo2Reply { Success = true, Info = DocInfo(Store.GetDocument(id)) });
                }
                catch (Exception ex)
                {
                    items.Add(new UpdateDocInfo2Reply { Success = false, Error = ex.Message, Info = i });
                }
            }
            return new UpdateDocInfo2sReply { Items = items.ToArray() };
        }

        public DeleteDocInfosReply DeleteDocInfos(DeleteDocInfosRequest request)
        {
            var items = new List<DeleteDocInfoReply>();
            foreach (DeleteDocInfoRequest item in request.Items ?? new DeleteDocInfoRequest[0])
            {
                try
                {
                    Store.DeleteDocument(item.Id);
                    items.Add(new DeleteDocInfoReply { Success = true, Info = new DeleteDocInfoReplyInfo { Id = item.Id } });
                }
                catch (Exception ex)
                {
                    items.Add(new DeleteDocInfoReply { Success = false, Error = ex.Message, Info = new DeleteDocInfoReplyInfo { Id = item.Id } });
                }
            }
            return new DeleteDocInfosReply { Items = items.ToArray() };
        }

        public MoveDocumentsReply MoveDocuments(MoveDocumentsRequest request)
        {
            var items = new List<MoveDocumentReply>();
            foreach (MoveDocumentRequest item in request.Items ?? new MoveDocumentRequest[0])
            {
                try
                {
                    if (item.ParentId != null)
                        Store.MoveDocument(item.Id, item.ParentId);
                    Store.RenameDocument(item.Id, item.Name, item.Description);
                    if (item.MetaData != null)
                        Store.GetDocument(item.Id).MetaData = item.MetaData;
                    items.Add(new MoveDocumentReply { Success = true, Info = new MoveDocumentReplyInfo { Success = true } });
                }
                catch (Exception ex)
                {
                    items.Add(new MoveDocumentReply { Success = false, Error = ex.Message, Info = new MoveDocumentReplyInfo { Success = false, Error = ex.Message } });
                }
            }
            return new MoveDocumentsReply { Items = items.ToArray() };
        }

        public CopyDocumentToReply CopyDocumentTo(CopyDocumentToRequest request)
        {
            try
            {
                // Into each transaction's folder, under the association's name and description
                // (when it has them), tagged with its transaction.
                var ids = (request.Parents ?? new TransactionAssociation[0]).Select(p =>
                {
                    StoreDocument copy = Store.CopyDocument(request.Id, p.Parent);
                    Store.RenameDocument(copy.Id, String.IsNullOrEmpty(p.Name) ? null : p.Name, p.Description);
                    copy.MetaData = p.MetaData;
                    return copy.Id;
                }).ToArray();
                return new CopyDocumentToReply { Success = true, IdList = ids };
            }
            catch (Exception ex)
            {
                return new CopyDocumentToReply { Success = false, Error = ex.Message };
            }
        }

        public GetDocumentLinkReply GetDocumentLink(GetDocumentLinkRequest request)
        {
            if (Store.GetDocument(request.Id) == null)
                return new GetDocumentLinkReply { Success = false, Error = new BelnoRen.Server.DocumentNotFoundException().Message };
            return new GetDocumentLinkReply { Success = true, LinkToDoc = Server.BaseUrl + "document/" + Uri.EscapeDataString(request.Id) };
        }

        public SendLinkReply SendLink(SendLinkRequest request)
        {
            // No mail goes out from here: the link is checked and the addressees must be users of the account.
            if (Store.GetDocument(request.ID) == null)
                return new SendLinkReply { Success = false, Error = new BelnoRen.Server.DocumentNotFoundException().Message };
            string unknown = (request.Users ?? new string[0]).FirstOrDefault(u => Store.FindUserByEmail(u) == null && Store.GetUser(u) == null);
            return unknown == null ? new SendLinkReply { Success = true } : new SendLinkReply { Success = false, Error = "Unknown user " + unknown };
        }
        #endregion

        #region Uploads and chunks
        private static DocUploadReply UploadReply(StoreUpload u)
        {
            return new DocUploadReply
            {
                Id = u.Id, ParentId = u.ParentId, Name = u.Name, LocalPath = u.LocalPath, Description = u.Description, ComputerID = u.ComputerId,
                MetaData = u.MetaData, Length = u.Length, OriginalLength = u.OriginalLength, Compressed = u.Compressed, ChunkSize = u.ChunkSize,
                Chunks = u.Chunks, PartsReceived = u.PartsReceived, PartsReceivedCount = u.PartsReceivedCount,
                FileExtension = Path.GetExtension(u.LocalPath ?? u.Name), MimeType = u.MimeType, MD5CheckSum = u.MD5, KeepForever = u.KeepForever
            };
        }

        public DocUploadsReply GetDocUploads(DocUploadsRequest request)
        {
            var c = request.Criteria ?? new PelvaVio.Shared.DataLayer.Criteria.Interfaces.DocUploadRequestCriteria();
            return new DocUploadsReply { Items = Store.FindUploads(c.Id, c.OwnerId ?? User.Id, c.ComputerID).Select(UploadReply).ToArray() };
        }

        public CreateDocUploadsReply CreateDocUploads(CreateDocUploadsRequest request)
        {
            var items = new List<CreateDocUploadReply>();
            foreach (CreateDocUploadRequest r in request.Items ?? new CreateDocUploadRequest[0])
            {
                try
                {
                    StoreUpload upload = Store.CreateUpload(new StoreUpload
                    {
                        ParentId = r.ParentId, Name = r.Name, LocalPath = r.LocalPath, Description = r.Description, ComputerId = r.ComputerID,
                        MetaData = r.MetaData, Length = r.Length, OriginalLength = r.OriginalLength, Compressed = r.Compressed, ChunkSize = r.ChunkSize,
                        Chunks = r.Chunks, MimeType = r.MimeType, MD5 = r.MD5CheckSum, KeepForever = r.KeepForever, DocumentProperties = r.DocumentProperties,
                        OwnerId = User.Id
                    });
                    items.Add(new CreateDocUploadReply { Success = true, Info = new CreateDocUploadReplyInfo { Id = upload.Id } });
                }
                catch (Exception ex)
                {
                    items.Add(new CreateDocUploadReply { Success = false, Error = ex.Message });
                }
            }
            return new CreateDocUploadsReply { Items = items.ToArray() };
        }

        public CreateOnlineDocUploadsReply CreateOnlineDocUploads(CreateOnlineDocUploadsRequest request)
        {
            var items = new List<CreateOnlineDocUploadReply>();
            foreach (CreateOnlineDocUploadRequest r in request.Items ?? new CreateOnlineDocUploadRequest[0])
            {
                try
                {
                    StoreDocument doc = Store.AddOnlineDocument(r.ParentId, r.Name, r.Uri, r.Description, r.MetaData);
                    items.Add(new CreateOnlineDocUploadReply { Success = true, Info = new CreateOnlineDocUploadReplyInfo { Id = doc.Id } });
                }
                catch (Exception ex)
                {
                    items.Add(new CreateOnlineDocUploadReply { Success = false, Error = ex.Message });
                }
            }
            return new CreateOnlineDocUploadsReply { Items = items.ToArray() };
        }

        public DocUploadChunkReply DocUploadChunk(DocUploadChunkRequest request)
        {
            try
            {
                StoreUpload upload = Store.GetUpload(request.Id);
                if (upload == null || upload.OwnerId != User.Id)
                    throw new BelnoRen.Server.InvalidUploadIdException();
                Store.PutChunk(request.Id, request.Chunk, request.Data ?? new byte[0], request.MD5CheckSum);
                return new DocUploadChunkReply { Success = true };
            }
            catch (BelnoRen.InvalidUsernameOrPassword)
            {
                throw;
            }
            catch (Exception ex)
            {
                return new DocUploadChunkReply { Success = false, Error = ex.Message };
            }
        }

        public DocDownloadChunkReply DocDownloadChunk(DocDownloadChunkRequest request)
        {
            try
            {
                byte[] data = Store.ReadChunk(request.Id, request.Chunk);
                if (data == null)
                    return new DocDownloadChunkReply { Success = false, Error = "The document has no chunk " + request.Chunk + "." };
                return new DocDownloadChunkReply { Success = true, Data = data, MD5CheckSum = VaultStore.ComputeMD5(data) };
            }
            catch (BelnoRen.Server.DocumentNotFoundException ex)
            {
                return new DocDownloadChunkReply { Success = false, Error = ex.Message };
            }
        }
        #endregion
    }

    /// <summary>
    /// Hands the service manager the back end (named in Load.Profile.Server.Production, and usable
    /// in a test's own profile as "StandIn.Vault.BackendFactory, VaultServer").
    /// </summary>
    public sealed class BackendFactory : IServiceFactory
    {
        public object Make(Type t)
        {
            return new VaultBackend();
        }
    }
}
