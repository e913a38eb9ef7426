// Stand-in vault server, REST side: what the REST node API keeps beside the store (files
// created but not yet written, uploads in progress, locks, document properties, user and account
// properties, entities) and how store items become nodes. Written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using BelnoRen.Proto;
using Google.ProtocolBuffers;
using PelvaVio.Core.Utils;

namespace StandIn.Vault.Rest
{
    internal enum NodeKind { Root, Account, Folder, File }

    /// <summary>A node of the vault tree: its kind and its store id.</summary>
    internal sealed class RestNode
    {
        public readonly NodeKind Kind;
        public readonly string Id;

        public RestNode(NodeKind kind, string id)
        {
            Kind = kind;
            Id = id;
        }

        public bool IsContainer { get { return Kind != NodeKind.File; } }

        public string Name(VaultStore store)
        {
            switch (Kind)
            {
                case NodeKind.Root: return "";
                case NodeKind.Account: return store.Account.Name;
                case NodeKind.Folder: return store.GetFolder(Id).Name;
            }
            StoreDocument doc = store.GetDocument(Id);
            if (doc != null)
                return doc.Name;
            PendingFile pending;
            return RestState.Current.Pending.TryGetValue(Id, out pending) ? pending.Name : Id;
        }
    }

    /// <summary>A file created (PUT type=file) whose content is not written yet.</summary>
    internal sealed class PendingFile
    {
        public string Id, ParentFolderId, Name, Description;
    }

    /// <summary>Content being written to a file, up to its announced length.</summary>
    internal sealed class PendingUpload
    {
        public long Length, OriginalLength;
        public string Md5;
        public bool Compressed;
        public MemoryStream Data = new MemoryStream();
    }

    internal sealed class RestLock
    {
        public string UserId;
        public LockType Type;
        public int Version;
    }

    internal sealed partial class RestState
    {
        private const int AllPermissions = 0x1 | 0x2 | 0x4 | 0x8 | 0x20 | 0x40 | 0x8000 | 0x400000 | 0x800000;

        [ThreadStatic] private static RestState _current;

        private readonly VaultServer _server;
        private readonly object _sync = new object();
        private EntityStore _entities;

        public readonly Dictionary<string, PendingFile> Pending = new Dictionary<string, PendingFile>();
        public readonly Dictionary<string, PendingUpload> Uploads = new Dictionary<string, PendingUpload>();
        public readonly Dictionary<string, RestLock> Locks = new Dictionary<string, RestLock>();
        public readonly Dictionary<string, DocumentProperties> Properties = new Dictionary<string, DocumentProperties>();
        public readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>(StringComparer.Ordinal);
        public readonly Dictionary<string, string> AccountProperties = new Dictionary<string, string>(StringComparer.Ordinal);

        public RestState(VaultServer server)
        {
            _server = server;
            // Every account has its own key for the encrypted local store (021 LocalEncryption).
            var key = new byte[32];
            using (var random = System.Security.Cryptography.RandomNumberGenerator.Create())
                random.GetBytes(key);
            AccountProperties["secure.accounting.belnoren.com/encryption_key"] = Convert.ToBase64String(key);
            if (!String.IsNullOrEmpty(server.Settings.LocalStoragePath))
                AccountProperties["client.belnoren.com/local_storage_path"] = server.Settings.LocalStoragePath;
        }

        /// <summary>With a local storage folder the account, its folders and files are stored LOCAL: the client keeps the bytes.</summary>
        private bool Local { get { return !String.IsNullOrEmpty(_server.Settings.LocalStoragePath); } }

        /// <summary>The state of the request on this thread (set by Resolve).</summary>
        public static RestState Current { get { return _current; } }

        public VaultServer Server { get { return _server; } }

        public EntityStore Entities(VaultStore store)
        {
            lock (_sync)
                return _entities ?? (_entities = new EntityStore(this));
        }

        /// <summary>A stable guid for a name (ids of nodes that have no store id).</summary>
        public static Guid NameGuid(string name)
        {
            using (MD5 md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name)));
        }

        public static string W3C(DateTime utc)
        {
            return DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
        }

        public static string FolderIdOf(VaultStore store, RestNode node)
        {
            if (node.Kind == NodeKind.Account)
                return store.Account.RootFolderId;
            if (node.Kind == NodeKind.Folder)
                return node.Id;
            throw new RestNodeApi.RestFailure(400, unchecked((int)0xE1000026), "The node is no folder.");
        }

        #region Tree
        /// <summary>
        /// The node a path names, as far as it exists; consumed is the number of segments used (the
        /// rest name items that do not exist).
        /// </summary>
        public RestNode Resolve(VaultStore store, string[] segments, out int consumed)
        {
            _current = this;
            RestNode node;
            int i;
            if (segments.Length >= 2 && segments[0] == "nodes" && segments[1] == "pth")
            {
                node = new RestNode(NodeKind.Root, null);
                i = 2;
            }
            else if (segments.Length >= 4 && segments[0] == "nodes" && segments[1] == "id")
            {
                node = ById(store, RestNodeApi.StoreId(segments[3])) ?? ById(store, VaultStore.IdOf(PelvaVio.Core.Constants.ObjectTypes.DocInfo, segments[3]));
                if (node == null)
                    throw RestNodeApi.NotFound("The item " + segments[3]);
                i = 4;
            }
            else
                throw RestNodeApi.NotFound("/" + String.Join("/", segments));

            for (; i < segments.Length; i++)
            {
                if (!node.IsContainer)
                    break;
                RestNode child = Children(store, node).FirstOrDefault(c => StringComparer.OrdinalIgnoreCase.Equals(c.Name(store), segments[i]));
                if (child == null)
                    break;
                node = child;
            }
            consumed = i;
            return node;
        }

        private RestNode ById(VaultStore store, string id)
        {
            if (StringComparer.OrdinalIgnoreCase.Equals(id, store.Account.Id))
                return new RestNode(NodeKind.Account, id);
            if (id == store.Account.RootFolderId)
                return new RestNode(NodeKind.Account, store.Account.Id);
            if (store.GetFolder(id) != null)
                return new RestNode(NodeKind.Folder, id);
            lock (_sync)
            {
                AdoptUpload(store, id);
                if (store.GetDocument(id) != null || Pending.ContainsKey(id))
                    return new RestNode(NodeKind.File, id);
            }
            return null;
        }

        /// <summary>
        /// An upload begun on the SOAP side (CreateDocUploads) and not complete yet is a file here
        /// too: a pending file (unless it adds a version to a document) whose upload is in progress
        /// with the length, checksum and compression it was begun with.
        /// </summary>
        private void AdoptUpload(VaultStore store, string id)
        {
            StoreUpload begun = store.GetUpload(id);
            if (begun == null || begun.Completed || Uploads.ContainsKey(id))
                return;
            if (begun.DocumentId == null && store.GetDocument(id) == null && !Pending.ContainsKey(id))
                Pending[id] = new PendingFile { Id = id, ParentFolderId = begun.ParentId, Name = begun.Name, Description = begun.Description };
            Uploads[id] = new PendingUpload { Length = begun.Length, Md5 = begun.MD5, Compressed = begun.Compressed };
        }

        /// <summary>
        /// The file's upload in progress as a node of the upload path, or null when none is in
        /// progress (the children of /nodes/upload/&lt;file&gt;).
        /// </summary>
        public NodeResponse.Types.Message UploadInProgress(VaultStore store, RestNode node, bool eprop, bool vprop, bool lprop)
        {
            lock (_sync)
                if (!Uploads.ContainsKey(node.Id))
                    return null;
            return Describe(store, node, eprop, vprop, lprop).SetUri(UploadPath(node)).Build();
        }

        public static string UploadPath(RestNode node)
        {
            return "/nodes/upload/" + RestNodeApi.Uuid(node.Id);
        }

        /// <summary>Drops the file's upload in progress (a cancelled transfer) with the file it was to make.</summary>
        public void CancelUpload(VaultStore store, RestNode node)
        {
            lock (_sync)
            {
                Uploads.Remove(node.Id);
                if (store.GetDocument(node.Id) == null)
                    Pending.Remove(node.Id);
                StoreUpload begun = store.GetUpload(node.Id);
                if (begun != null && !begun.Completed)
                    store.DeleteUpload(node.Id);
            }
        }

        public List<RestNode> Children(VaultStore store, RestNode node)
        {
            _current = this;
            List<RestNode> list = new List<RestNode>();
            if (node.Kind == NodeKind.Root)
            {
                list.Add(new RestNode(NodeKind.Account, store.Account.Id));
                return list;
            }
            if (node.Kind == NodeKind.File)
                return list;
            string folderId = FolderIdOf(store, node);
            list.AddRange(store.ChildFolders(folderId).OrderBy(f => f.Name, StringComparer.OrdinalIgnoreCase).Select(f => new RestNode(NodeKind.Folder, f.Id)));
            list.AddRange(store.DocumentsIn(folderId).OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase).Select(d => new RestNode(NodeKind.File, d.Id)));
            lock (_sync)
                list.AddRange(Pending.Values.Where(p => p.ParentFolderId == folderId && store.GetDocument(p.Id) == null)
                    .OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase).Select(p => new RestNode(NodeKind.File, p.Id)).ToList());
            return list;
        }

        /// <summary>The path of a node under /nodes/pth.</summary>
        public string PathOf(VaultStore store, RestNode node)
        {
            if (node.Kind == NodeKind.Root)
                return "/nodes/pth";
            string account = "/nodes/pth/" + store.Account.Name;
            if (node.Kind == NodeKind.Account)
                return account;
            string folderId;
            string leaf = null;
            if (node.Kind == NodeKind.File)
            {
                StoreDocument doc = store.GetDocument(node.Id);
                PendingFile pending = null;
                if (doc == null)
                    lock (_sync)
                        Pending.TryGetValue(node.Id, out pending);
                folderId = doc != null ? doc.ParentId : pending.ParentFolderId;
                leaf = doc != null ? doc.Name : pending.Name;
            }
            else
                folderId = node.Id;
            List<string> names = new List<string>();
            for (StoreFolder f = store.GetFolder(folderId); f != null && f.Id != store.Account.RootFolderId; f = f.ParentId == null ? null : store.GetFolder(f.ParentId))
                names.Insert(0, f.Name);
            if (leaf != null)
                names.Add(leaf);
            return account + (names.Count == 0 ? "" : "/" + String.Join("/", names));
        }

        public RestNode EnsureFolder(VaultStore store, RestNode parent, string name)
        {
            RestNode existing = Children(store, parent).FirstOrDefault(c => c.Kind == NodeKind.Folder && StringComparer.OrdinalIgnoreCase.Equals(c.Name(store), name));
            if (existing != null)
                return existing;
            int kind = parent.Kind == NodeKind.Account ? FolderKind.Vault : FolderKind.Folder;
            return new RestNode(NodeKind.Folder, store.CreateFolder(FolderIdOf(store, parent), name, kind).Id);
        }

        public RestNode CreateFile(VaultStore store, RestNode parent, string name, string description, DocumentProperties props, bool replace, StoreUser user)
        {
            string folderId = FolderIdOf(store, parent);
            RestNode existing = Children(store, parent).FirstOrDefault(c => StringComparer.OrdinalIgnoreCase.Equals(c.Name(store), name));
            if (existing != null)
            {
                if (existing.Kind != NodeKind.File || !replace)
                    throw new RestNodeApi.RestFailure(409, unchecked((int)0xA1000003), name + " already exists.");
                if (description != null && store.GetDocument(existing.Id) != null)
                    store.RenameDocument(existing.Id, store.GetDocument(existing.Id).Name, description);
                if (props != null)
                    lock (_sync)
                        Properties[existing.Id] = props;
                return existing;
            }
            PendingFile file = new PendingFile { Id = VaultStore.NewId(PelvaVio.Core.Constants.ObjectTypes.DocInfo), ParentFolderId = folderId, Name = name, Description = description };
            lock (_sync)
            {
                Pending[file.Id] = file;
                if (props != null)
                    Properties[file.Id] = props;
            }
            return new RestNode(NodeKind.File, file.Id);
        }
        #endregion

        #region Content
        /// <summary>
        /// Writes an UploadVersionData: without bytes it starts (or restarts) the upload of its
        /// length; with bytes it writes them at their offset; when the write is final and all bytes
        /// are in, the content becomes the file's new version (its first, for a new file).
        /// </summary>
        public void Write(VaultStore store, RestNode node, UploadVersionData data, StoreUser user)
        {
            lock (_sync)
            {
                PendingUpload upload;
                if (!Uploads.TryGetValue(node.Id, out upload) || (data.WriteOffset == 0 && data.HasLength))
                {
                    upload = new PendingUpload { Length = data.Length, OriginalLength = data.OriginalLength, Md5 = data.Md5Checksum, Compressed = data.Compressed };
                    Uploads[node.Id] = upload;
                }
                if (data.HasWriteBytes)
                {
                    if (data.WriteOffset != upload.Data.Length)
                        throw new RestNodeApi.RestFailure(409, unchecked((int)0xE1000028), "The write offset does not follow the bytes received.");
                    byte[] bytes = data.WriteBytes.ToByteArray();
                    upload.Data.Write(bytes, 0, bytes.Length);
                }
                if (Local && data.FinalizeWrite && !data.HasWriteBytes && upload.Data.Length == 0)
                {
                    // The client encrypted the content into its local folder and sends its offset
                    // and MD5 alone: the version is made without bytes, as the client describes it.
                    PendingFile pending;
                    Pending.TryGetValue(node.Id, out pending);
                    string md5 = String.IsNullOrEmpty(upload.Md5) ? data.Md5Checksum : upload.Md5;
                    StoreDocument doc = store.AddLocalVersion(node.Id, pending == null ? null : pending.ParentFolderId, pending == null ? null : pending.Name, upload.Compressed, upload.OriginalLength, md5, user.Email);
                    if (pending != null && !String.IsNullOrEmpty(pending.Description))
                        store.RenameDocument(doc.Id, doc.Name, pending.Description);
                    Pending.Remove(node.Id);
                    Uploads.Remove(node.Id);
                }
                else if (data.FinalizeWrite || (upload.Length > 0 && upload.Data.Length >= upload.Length))
                    Complete(store, node, upload, user);
            }
        }

        /// <summary>Writes raw bytes given with their Content-Range ("bytes first-last/length").</summary>
        public void WriteRange(VaultStore store, RestNode node, string range, byte[] body, StoreUser user)
        {
            long first = 0, length = body.Length;
            if (!String.IsNullOrEmpty(range))
            {
                string[] parts = range.Replace("bytes", "").Trim().Split('-', '/');
                first = long.Parse(parts[0], CultureInfo.InvariantCulture);
                length = long.Parse(parts[2], CultureInfo.InvariantCulture);
            }
            lock (_sync)
            {
                PendingUpload upload;
                if (Uploads.TryGetValue(node.Id, out upload))
                {
                    // An upload in progress keeps what it was begun with (checksum, compression);
                    // a range from 0 sends its bytes again.
                    if (first == 0)
                        upload.Data.SetLength(0);
                    Write(store, node, new UploadVersionData.Builder { WriteOffset = first, WriteBytes = ByteString.CopyFrom(body) }.Build(), user);
                    return;
                }
            }
            Write(store, node, new UploadVersionData.Builder
            {
                WriteOffset = first,
                WriteBytes = ByteString.CopyFrom(body),
                Length = length,
            }.Build(), user);
        }

        private void Complete(VaultStore store, RestNode node, PendingUpload upload, StoreUser user)
        {
            byte[] bytes = upload.Data.ToArray();
            if (upload.Length > 0 && bytes.LongLength != upload.Length)
                return;
            if (upload.Compressed)
                bytes = Gunzip(bytes);
            string md5 = VaultStore.ComputeMD5(bytes);
            if (!String.IsNullOrEmpty(upload.Md5) && upload.Md5 != md5)
            {
                Uploads.Remove(node.Id);
                throw new RestNodeApi.RestFailure(409, unchecked((int)0xE1000010), "The content does not match its MD5 checksum.");
            }
            PendingFile pending;
            StoreUpload begun = store.GetUpload(node.Id);
            if (begun != null && !begun.Completed)
            {
                // Begun by CreateDocUploads: it makes its document (or version) with the name,
                // metadata and type it was begun with.
                store.CompleteUpload(node.Id, bytes);
                Pending.Remove(node.Id);
            }
            else if (Pending.TryGetValue(node.Id, out pending) && store.GetDocument(node.Id) == null)
            {
                StoreDocument doc = store.AddDocument(pending.ParentFolderId, pending.Name, bytes, user.Email, pending.Id);
                if (!String.IsNullOrEmpty(pending.Description))
                    store.RenameDocument(doc.Id, doc.Name, pending.Description);
                Pending.Remove(node.Id);
            }
            else
                store.AddVersion(node.Id, bytes, user.Email);
            Uploads.Remove(node.Id);
        }

        private static byte[] Gunzip(byte[] bytes)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (System.IO.Compression.GZipStream gz = new System.IO.Compression.GZipStream(new MemoryStream(bytes), System.IO.Compression.CompressionMode.Decompress))
                    gz.CopyTo(output);
                return output.ToArray();
            }
        }
        #endregion

        #region Locks
        public void Lock(VaultStore store, RestNode node, StoreUser user, LockNodeRequest request)
        {
            lock (_sync)
            {
                RestLock held;
                if (Locks.TryGetValue(node.Id, out held) && held.UserId != user.Id)
                    throw new RestNodeApi.RestFailure(409, unchecked((int)0xE100000B), "The item is locked by another user.");
                StoreDocument doc = store.GetDocument(node.Id);
                if (request.HasLockIfVersion && doc != null && doc.Current != null && doc.Current.Number != request.LockIfVersion)
                    throw new RestNodeApi.RestFailure(409, unchecked((int)0xA1000008), "The item has a newer version.");
                Locks[node.Id] = new RestLock { UserId = user.Id, Type = request.HasLockType ? request.LockType : LockType.Exclusive, Version = doc == null || doc.Current == null ? 0 : doc.Current.Number };
            }
        }

        public void Unlock(RestNode node, StoreUser user, bool administrative)
        {
            lock (_sync)
            {
                RestLock held;
                if (!Locks.TryGetValue(node.Id, out held))
                    return;
                if (held.UserId != user.Id && !administrative)
                    throw new RestNodeApi.RestFailure(409, unchecked((int)0xA1000008), "The item is locked by another user.");
                Locks.Remove(node.Id);
            }
        }
        #endregion

        #region Node messages
        public AccountExtendedProperties AccountProperties_(VaultStore store)
        {
            string uuid = RestNodeApi.Uuid(store.Account.Id);
            AccountExtendedProperties.Builder b = AccountExtendedProperties.CreateBuilder()
                .SetName(store.Account.Name)
                .SetVersionExProperties(VersionExtendedProperties.CreateBuilder().SetUuid(uuid).SetType("Account"))
                .SetStorageLocation(Local ? AccountExtendedProperties.Types.StorageLocation.LOCAL : AccountExtendedProperties.Types.StorageLocation.CLOUD)
                .SetPusherAppKey("stand-in")
                .SetEventChannelName("private-account-" + uuid)
                .SetImportExProperties(AccountExtendedProperties.Types.ImportExtendedProperties.CreateBuilder()
                    .SetClientsAvailable(ImportsLeft(store)).SetDmsImportsAvailable(ImportsLeft(store)).SetGettingStartedWizardAvailable(true)
                    .SetPurchaseUri(PurchaseUri));
            foreach (string feature in new[] { "FeatureFilesView", "FeatureAutoRefresh", "FeatureEsignature", "FeatureDmsMigration",
                                               "FeatureAccountingPackage", "FeatureLacerteProseriesIntegration" })
                b.AddFeatures(AccountExtendedProperties.Types.Feature.CreateBuilder().SetKey(feature).SetValue(true));
            AddAccountSettings(b);
            return b.Build();
        }

        public NodeResponse.Types.Message.Builder Describe(VaultStore store, RestNode node, bool eprop, bool vprop, bool lprop)
        {
            _current = this;
            string path = PathOf(store, node);
            NodeResponse.Types.Message.Builder b = NodeResponse.Types.Message.CreateBuilder()
                .SetUri(path).SetDavUri(path).SetName(node.Name(store)).SetYourPermissions(AllPermissions);
            switch (node.Kind)
            {
                case NodeKind.Root:
                    b.SetNodeType(NodeType.NavigationRootNode);
                    if (vprop) b.SetVersionExProperties(VersionExtendedProperties.CreateBuilder().SetUuid(UniqueId.Encode(NameGuid(path))).SetType("Root"));
                    break;
                case NodeKind.Account:
                    b.SetNodeType(NodeType.AccountNode);
                    if (vprop) b.SetVersionExProperties(VersionExtendedProperties.CreateBuilder().SetUuid(RestNodeApi.Uuid(store.Account.Id)).SetType("Account"));
                    if (eprop) b.SetAccountExProperties(AccountProperties_(store));
                    break;
                case NodeKind.Folder:
                {
                    StoreFolder f = store.GetFolder(node.Id);
                    bool top = f.ParentId == store.Account.RootFolderId;
                    b.SetNodeType(top ? NodeType.VaultNode : NodeType.FolderNode)
                        .SetCreatedOn(W3C(f.Created)).SetModifiedOn(W3C(f.Modified));
                    if (vprop)
                        b.SetVersionExProperties(VersionExtendedProperties.CreateBuilder().SetUuid(RestNodeApi.Uuid(f.Id)).SetType(top ? "Vault" : "Folder").SetVersion(1)
                            .SetParentUuid(RestNodeApi.Uuid(top ? store.Account.Id : f.ParentId)).SetParentType(top ? "Account" : ParentType(store, f.ParentId)));
                    if (eprop)
                        b.SetFolderExProperties(FolderExtendedProperties.CreateBuilder().SetStorageLocation(Local ? FolderExtendedProperties.Types.StorageLocation.LOCAL : FolderExtendedProperties.Types.StorageLocation.CLOUD));
                    break;
                }
                case NodeKind.File:
                    DescribeFile(store, node, b, eprop, vprop, lprop);
                    break;
            }
            return b;
        }

        private string ParentType(VaultStore store, string folderId)
        {
            StoreFolder f = store.GetFolder(folderId);
            return f != null && f.ParentId == store.Account.RootFolderId ? "Vault" : "Folder";
        }

        private void DescribeFile(VaultStore store, RestNode node, NodeResponse.Types.Message.Builder b, bool eprop, bool vprop, bool lprop)
        {
            StoreDocument doc = store.GetDocument(node.Id);
            PendingFile pending = null;
            PendingUpload upload;
            RestLock held;
            DocumentProperties props;
            lock (_sync)
            {
                if (doc == null)
                    Pending.TryGetValue(node.Id, out pending);
                Uploads.TryGetValue(node.Id, out upload);
                Locks.TryGetValue(node.Id, out held);
                Properties.TryGetValue(node.Id, out props);
            }
            string parentId = doc != null ? doc.ParentId : pending.ParentFolderId;
            StoreVersion current = doc == null ? null : doc.Current;
            string uuid = RestNodeApi.Uuid(node.Id);
            b.SetNodeType(NodeType.FileNode)
                .SetDescription(doc != null ? doc.Description ?? "" : pending.Description ?? "")
                .SetSize(current == null ? 0 : current.OriginalLength)
                .SetCreatedOn(W3C(doc != null ? doc.Created : DateTime.UtcNow))
                .SetModifiedOn(W3C(doc != null ? doc.Modified : DateTime.UtcNow));
            if (doc != null)
                b.SetLinkUri(_server.BaseUrl + "document/" + doc.Id).SetDownloadLinkUri(_server.BaseUrl + "document/" + doc.Id);
            if (vprop)
            {
                VersionExtendedProperties.Builder v = VersionExtendedProperties.CreateBuilder().SetUuid(uuid).SetType("DocInfo")
                    .SetVersion(current == null ? 0 : current.Number)
                    .SetParentUuid(RestNodeApi.Uuid(parentId)).SetParentType(ParentType(store, parentId));
                if (current != null)
                    v.SetMd5(ToHex(Convert.FromBase64String(current.MD5)));
                b.SetVersionExProperties(v);
            }
            if (eprop)
            {
                UploadVersionData.Builder status = UploadVersionData.CreateBuilder();
                if (upload != null)
                    status.SetLength(upload.Length).SetOriginalLength(upload.Length).SetWriteOffset(upload.Data.Length).SetCompressed(upload.Compressed).SetMd5Checksum(upload.Md5 ?? "");
                else if (current != null)
                    status.SetLength(current.Length).SetOriginalLength(current.OriginalLength).SetWriteOffset(current.Length).SetMd5Checksum(current.MD5);
                FileExtendedProperties.Builder f = FileExtendedProperties.CreateBuilder()
                    .SetUploadUri("/nodes/upload/" + uuid)
                    .SetUploadStatus(status)
                    .SetDocumentState(current != null && upload == null ? DocumentState.Available : DocumentState.DocumentStateUnknown)
                    .SetStorageLocation(Local ? FileExtendedProperties.Types.StorageLocation.LOCAL : FileExtendedProperties.Types.StorageLocation.CLOUD)
                    // A LOCAL file's bytes are in the client's folder under its upload id (021 TransferProcess).
                    .SetVersionId(current == null ? "" : Local ? uuid : node.Id + ":" + current.Number)
                    .SetLastModifiedBy(current == null ? "" : current.CreatedBy ?? "");
                if (props != null)
                    f.SetDocumentProperties(props);
                b.SetFileExProperties(f);
            }
            if (lprop)
            {
                LockExtendedProperties.Builder l = LockExtendedProperties.CreateBuilder().SetLockType(held == null ? LockType.None : held.Type);
                if (held != null)
                {
                    StoreUser owner = store.GetUser(held.UserId);
                    l.SetIsLockedByMe(VaultServer.CurrentUser != null && VaultServer.CurrentUser.Id == held.UserId).SetLockVersion(held.Version)
                        .SetLockOwnerId(held.UserId).SetLockOwnerName(owner == null ? "" : owner.DisplayName).SetLockOwnerEmail(owner == null ? "" : owner.Email);
                }
                b.SetLockExProperties(l);
            }
        }

        public static string ToHex(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte x in bytes)
                sb.Append(x.ToString("x2"));
            return sb.ToString();
        }
        #endregion
    }
}
