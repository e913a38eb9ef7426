// The stand-in vault server written for this project: its store. It keeps the account
// (vault), users and roles, folders, documents with their versions and bytes, chunked uploads,
// notes and app contexts, in memory; with a data folder the document bytes live in files there.
// Every public member takes the store's lock, so the HTTP threads can share one store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace StandIn.Vault
{
    public static class FolderKind
    {
        public const int Folder = 0;
        public const int Vault = 1;
        public const int Client = 2;
        public const int Inbox = 3;
    }

    public sealed class StoreAccount
    {
        public string Id, Name, RootFolderId, OwnerId;
        /// <summary>The account is an unpaid trial; only a test's own call on the server it starts sets it paid (no import limit).</summary>
        public bool Paid;
        /// <summary>The trial's import allowance: the clients (and DMS imports) that imports may create; no setting changes it, only a test's own call.</summary>
        public int TrialImportAllowance = 5;
    }

    public sealed class StoreRole
    {
        public string Id, Name;
        public bool Administrator;
    }

    public sealed class StoreUser
    {
        public string Id, Email, FirstName, LastName;
        /// <summary>A signed-up user's password; null for the settings file's user.</summary>
        public string Password;
        public List<string> RoleIds = new List<string>();
        public string DisplayName { get { return (FirstName + " " + LastName).Trim(); } }
    }

    public sealed class StoreFolder
    {
        public string Id, ParentId, Name;
        public int Type;
        public DateTime Created, Modified;
    }

    public sealed class StoreVersion
    {
        public int Number;
        public long Length, OriginalLength;
        public bool Compressed;
        public int ChunkSize;
        public string MD5, CreatedBy;
        public DateTime Created;
        internal byte[] Bytes;      // in-memory store
        internal string Path;       // data-folder store
    }

    public sealed class StoreDocument
    {
        public string Id, ParentId, Name, Description, Extension, MimeType, Uri, ComputerId;
        public MetaData MetaData;
        public bool KeepForever;
        public DateTime Created, Modified;
        public List<StoreVersion> Versions = new List<StoreVersion>();
        public StoreVersion Current { get { return Versions.Count == 0 ? null : Versions[Versions.Count - 1]; } }
    }

    /// <summary>A chunked upload: chunk i of ChunkSize bytes at a time; complete when all are in.</summary>
    public sealed class StoreUpload
    {
        public string Id, ParentId, Name, LocalPath, Description, ComputerId, MimeType, MD5, OwnerId;
        public MetaData MetaData;
        public long Length, OriginalLength;
        public bool Compressed, KeepForever;
        public int Chunks, ChunkSize;
        public DateTime Created;
        public byte[] DocumentProperties;
        /// <summary>Set when the upload adds a version to an existing document.</summary>
        public string DocumentId;
        public bool Completed;
        internal byte[][] Parts;
        public int PartsReceivedCount { get { return Parts.Count(p => p != null); } }
        /// <summary>Bit i set when chunk i is in (least significant bit first).</summary>
        public byte[] PartsReceived
        {
            get
            {
                var bits = new byte[(Chunks + 7) / 8];
                for (int i = 0; i < Chunks; i++)
                    if (Parts[i] != null)
                        bits[i / 8] |= (byte)(1 << (i % 8));
                return bits;
            }
        }
    }

    public sealed class StoreNote
    {
        public string Id, ParentId, Content, Name, Description, RecordType, RecordId, LastModifiedBy;
        public bool Urgent;
        public DateTime LastModifiedUtc;
    }

    /// <summary>A notice the server shows every client (GetClientMessages).</summary>
    public sealed class StoreMessage
    {
        public string Id, Title, Message;
        public bool AccountOrUserSpecific;
        public DateTime CreatedUtc;
    }

    public sealed class StoreAppContext
    {
        public string FolderId, Type, LookupId;
        /// <summary>The context's folders by association type ("PelvaVio-Inbox", and for QuickBooks "Invoice", "Bill", "Item", ...).</summary>
        public readonly Dictionary<string, string> Associations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    public sealed class VaultStore
    {
        private readonly object _lock = new object();
        private readonly string _dataDir;
        private readonly Dictionary<string, StoreFolder> _folders = new Dictionary<string, StoreFolder>();
        private readonly Dictionary<string, StoreDocument> _documents = new Dictionary<string, StoreDocument>();
        private readonly Dictionary<string, StoreUpload> _uploads = new Dictionary<string, StoreUpload>();
        private readonly Dictionary<string, StoreNote> _notes = new Dictionary<string, StoreNote>();
        private readonly List<StoreAppContext> _contexts = new List<StoreAppContext>();
        private readonly List<StoreMessage> _messages = new List<StoreMessage>();
        private readonly List<StoreUser> _users = new List<StoreUser>();
        private readonly List<StoreRole> _roles = new List<StoreRole>();

        public StoreAccount Account { get; private set; }

        public VaultStore(ServerSettings settings)
        {
            _dataDir = string.IsNullOrEmpty(settings.DataDir) ? null : settings.DataDir;
            if (_dataDir != null)
                Directory.CreateDirectory(_dataDir);
            StoreRole admin = AddRole("Administrators", true);
            AddRole("Users", false);
            StoreUser owner = AddUser(settings.UserName, settings.FirstName, settings.LastName, admin.Id);
            StoreFolder root = NewFolder(null, settings.AccountName, FolderKind.Vault);
            Account = new StoreAccount
            {
                Id = NewId(), Name = settings.AccountName, RootFolderId = root.Id, OwnerId = owner.Id
            };
        }

        public static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// An id of the form the client parses ("Type:uuid", 069 ManagedTempFileService): users'
        /// ids ("User:...") and documents' and uploads' ids ("Document:..."; an upload's id is the
        /// id of the document it makes).
        /// </summary>
        public static string NewId(PelvaVio.Core.Constants.ObjectTypes type)
        {
            return IdOf(type, PelvaVio.Core.Utils.UniqueId.Encode(Guid.NewGuid()));
        }

        /// <summary>The id of the given type with the given uuid (e.g. a REST node's uuid).</summary>
        public static string IdOf(PelvaVio.Core.Constants.ObjectTypes type, string uuid)
        {
            return string.Format("{0}:{1}", type, uuid);
        }

        public static string ComputeMD5(byte[] bytes)
        {
            using (var md5 = MD5.Create())
                return Convert.ToBase64String(md5.ComputeHash(bytes));
        }

        #region Users and roles
        public IList<StoreUser> Users { get { lock (_lock) return _users.ToList(); } }
        public IList<StoreRole> Roles { get { lock (_lock) return _roles.ToList(); } }

        public StoreUser FindUserByEmail(string email)
        {
            lock (_lock) return _users.FirstOrDefault(u => StringComparer.OrdinalIgnoreCase.Equals(u.Email, email));
        }

        public StoreUser GetUser(string id)
        {
            lock (_lock) return _users.FirstOrDefault(u => u.Id == id);
        }

        public StoreUser AddUser(string email, string firstName, string lastName, params string[] roleIds)
        {
            lock (_lock)
            {
                BelnoRen.ObjectAlreadyExists.Assert(FindUserByEmail(email) == null);
                var user = new StoreUser { Id = NewId(PelvaVio.Core.Constants.ObjectTypes.User), Email = email, FirstName = firstName, LastName = lastName };
                user.RoleIds.AddRange(roleIds);
                _users.Add(user);
                return user;
            }
        }

        public StoreRole AddRole(string name, bool administrator)
        {
            lock (_lock)
            {
                var role = new StoreRole { Id = NewId(), Name = name, Administrator = administrator };
                _roles.Add(role);
                return role;
            }
        }

        public bool IsAdministrator(StoreUser user)
        {
            lock (_lock) return _roles.Any(r => r.Administrator && user.RoleIds.Contains(r.Id));
        }
        #endregion

        #region Folders
        private StoreFolder NewFolder(string parentId, string name, int type)
        {
            var folder = new StoreFolder { Id = NewId(), ParentId = parentId, Name = name, Type = type, Created = DateTime.UtcNow, Modified = DateTime.UtcNow };
            _folders.Add(folder.Id, folder);
            return folder;
        }

        private StoreFolder FolderOrThrow(string id)
        {
            StoreFolder folder;
            if (id == null || !_folders.TryGetValue(id, out folder))
                throw new BelnoRen.ObjectNotFound();
            return folder;
        }

        public StoreFolder GetFolder(string id)
        {
            lock (_lock)
            {
                StoreFolder folder;
                return id != null && _folders.TryGetValue(id, out folder) ? folder : null;
            }
        }

        public IList<StoreFolder> AllFolders { get { lock (_lock) return _folders.Values.ToList(); } }

        public IList<StoreFolder> ChildFolders(string parentId)
        {
            lock (_lock) return _folders.Values.Where(f => f.ParentId == parentId).OrderBy(f => f.Name, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>The folder names from the vault root down to the folder, joined by '\'.</summary>
        public string PathOf(string folderId)
        {
            lock (_lock)
            {
                var names = new List<string>();
                for (StoreFolder f = FolderOrThrow(folderId); f != null; f = f.ParentId == null ? null : _folders[f.ParentId])
                    names.Insert(0, f.Name);
                return string.Join("\\", names);
            }
        }

        public StoreFolder CreateFolder(string parentId, string name, int type = FolderKind.Folder)
        {
            lock (_lock)
            {
                FolderOrThrow(parentId);
                BelnoRen.FolderAlreadyExistsException.Assert(!_folders.Values.Any(f => f.ParentId == parentId && StringComparer.OrdinalIgnoreCase.Equals(f.Name, name)));
                return NewFolder(parentId, name, type);
            }
        }

        public void RenameFolder(string id, string name)
        {
            lock (_lock)
            {
                StoreFolder folder = FolderOrThrow(id);
                BelnoRen.FolderAlreadyExistsException.Assert(!_folders.Values.Any(f => f != folder && f.ParentId == folder.ParentId && StringComparer.OrdinalIgnoreCase.Equals(f.Name, name)));
                folder.Name = name;
                folder.Modified = DateTime.UtcNow;
            }
        }

        public void MoveFolder(string id, string newParentId)
        {
            lock (_lock)
            {
                StoreFolder folder = FolderOrThrow(id);
                FolderOrThrow(newParentId);
                // A folder cannot go below itself.
                for (string p = newParentId; p != null; p = _folders[p].ParentId)
                    if (p == id)
                        throw new InvalidOperationException("A folder cannot be moved into itself.");
                folder.ParentId = newParentId;
                folder.Modified = DateTime.UtcNow;
            }
        }

        /// <summary>Copies the folder with its subfolders and documents (current versions) under newParentId.</summary>
        public StoreFolder CopyFolder(string id, string newParentId)
        {
            lock (_lock)
            {
                StoreFolder source = FolderOrThrow(id);
                FolderOrThrow(newParentId);
                StoreFolder copy = NewFolder(newParentId, source.Name, source.Type);
                foreach (StoreDocument doc in _documents.Values.Where(d => d.ParentId == id).ToList())
                    CopyDocumentLocked(doc, copy.Id);
                foreach (StoreFolder child in _folders.Values.Where(f => f.ParentId == id && f.Id != copy.Id).ToList())
                    CopyFolder(child.Id, copy.Id);
                return copy;
            }
        }

        /// <summary>Deletes the folder with everything below it.</summary>
        public void DeleteFolder(string id)
        {
            lock (_lock)
            {
                StoreFolder folder = FolderOrThrow(id);
                if (folder.ParentId == null)
                    throw new BelnoRen.AccessDenied();
                foreach (StoreFolder child in _folders.Values.Where(f => f.ParentId == id).ToList())
                    DeleteFolder(child.Id);
                foreach (StoreDocument doc in _documents.Values.Where(d => d.ParentId == id).ToList())
                    DeleteDocument(doc.Id);
                _contexts.RemoveAll(c => c.FolderId == id);
                _folders.Remove(id);
            }
        }
        #endregion

        #region Documents
        private StoreDocument DocumentOrThrow(string id)
        {
            StoreDocument doc;
            if (id == null || !_documents.TryGetValue(id, out doc))
                throw new BelnoRen.Server.DocumentNotFoundException();
            return doc;
        }

        public StoreDocument GetDocument(string id)
        {
            lock (_lock)
            {
                StoreDocument doc;
                return id != null && _documents.TryGetValue(id, out doc) ? doc : null;
            }
        }

        public IList<StoreDocument> DocumentsIn(string folderId)
        {
            lock (_lock) return _documents.Values.Where(d => d.ParentId == folderId).OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>A new document holding bytes as its first version (stored as given: not compressed).</summary>
        public StoreDocument AddDocument(string parentId, string name, byte[] bytes, string createdBy, string id = null)
        {
            lock (_lock)
            {
                FolderOrThrow(parentId);
                var doc = new StoreDocument
                {
                    Id = id ?? NewId(PelvaVio.Core.Constants.ObjectTypes.DocInfo), ParentId = parentId, Name = name, Extension = Path.GetExtension(name),
                    Created = DateTime.UtcNow, Modified = DateTime.UtcNow
                };
                _documents.Add(doc.Id, doc);
                AddVersionLocked(doc, bytes, bytes.LongLength, false, 0, ComputeMD5(bytes), createdBy);
                return doc;
            }
        }

        public StoreVersion AddVersion(string id, byte[] bytes, string createdBy)
        {
            lock (_lock) return AddVersionLocked(DocumentOrThrow(id), bytes, bytes.LongLength, false, 0, ComputeMD5(bytes), createdBy);
        }

        private StoreVersion AddVersionLocked(StoreDocument doc, byte[] bytes, long originalLength, bool compressed, int chunkSize, string md5, string createdBy)
        {
            var version = new StoreVersion
            {
                Number = doc.Versions.Count + 1, Length = bytes.LongLength, OriginalLength = originalLength, Compressed = compressed,
                ChunkSize = chunkSize > 0 ? chunkSize : (int)Math.Max(1, Math.Min(bytes.LongLength, 1024 * 1024)),
                MD5 = md5, CreatedBy = createdBy, Created = DateTime.UtcNow
            };
            if (_dataDir == null)
                version.Bytes = bytes;
            else
            {
                version.Path = Path.Combine(_dataDir, doc.Id + "." + version.Number + ".bin");
                File.WriteAllBytes(version.Path, bytes);
            }
            doc.Versions.Add(version);
            doc.Modified = version.Created;
            return version;
        }

        /// <summary>The stored bytes of a version (the current one when version is 0).</summary>
        public byte[] ReadBytes(string id, int version = 0)
        {
            lock (_lock)
            {
                StoreDocument doc = DocumentOrThrow(id);
                StoreVersion v = version == 0 ? doc.Current : doc.Versions.FirstOrDefault(x => x.Number == version);
                if (v == null)
                    throw new BelnoRen.ObjectNotFound();
                return v.Bytes ?? File.ReadAllBytes(v.Path);
            }
        }

        /// <summary>Chunk index of the current version, cut at the version's chunk size; null past the end.</summary>
        public byte[] ReadChunk(string id, int index)
        {
            lock (_lock)
            {
                StoreVersion v = DocumentOrThrow(id).Current;
                byte[] all = ReadBytes(id);
                long start = (long)index * v.ChunkSize;
                if (index < 0 || start >= all.LongLength)
                    return null;
                var chunk = new byte[Math.Min(v.ChunkSize, all.LongLength - start)];
                Array.Copy(all, start, chunk, 0, chunk.Length);
                return chunk;
            }
        }

        public void RenameDocument(string id, string name, string description)
        {
            lock (_lock)
            {
                StoreDocument doc = DocumentOrThrow(id);
                if (name != null) doc.Name = name;
                if (description != null) doc.Description = description;
                doc.Modified = DateTime.UtcNow;
            }
        }

        public void MoveDocument(string id, string folderId)
        {
            lock (_lock)
            {
                StoreDocument doc = DocumentOrThrow(id);
                FolderOrThrow(folderId);
                doc.ParentId = folderId;
                doc.Modified = DateTime.UtcNow;
            }
        }

        public StoreDocument CopyDocument(string id, string folderId)
        {
            lock (_lock)
            {
                FolderOrThrow(folderId);
                return CopyDocumentLocked(DocumentOrThrow(id), folderId);
            }
        }

        private StoreDocument CopyDocumentLocked(StoreDocument source, string folderId)
        {
            var copy = new StoreDocument
            {
                Id = NewId(PelvaVio.Core.Constants.ObjectTypes.DocInfo), ParentId = folderId, Name = source.Name, Description = source.Description, Extension = source.Extension,
                MimeType = source.MimeType, Uri = source.Uri, MetaData = source.MetaData, Created = DateTime.UtcNow, Modified = DateTime.UtcNow
            };
            _documents.Add(copy.Id, copy);
            StoreVersion v = source.Current;
            if (v != null)
                AddVersionLocked(copy, v.Bytes ?? File.ReadAllBytes(v.Path), v.OriginalLength, v.Compressed, v.ChunkSize, v.MD5, v.CreatedBy);
            return copy;
        }

        public void DeleteDocument(string id)
        {
            lock (_lock)
            {
                StoreDocument doc = DocumentOrThrow(id);
                foreach (StoreVersion v in doc.Versions)
                    if (v.Path != null && File.Exists(v.Path))
                        File.Delete(v.Path);
                _documents.Remove(id);
                foreach (string key in _uploads.Where(u => u.Value.Completed && (u.Value.DocumentId ?? u.Key) == id).Select(u => u.Key).ToList())
                    _uploads.Remove(key);
                foreach (string key in _notes.Where(n => n.Value.ParentId == id).Select(n => n.Key).ToList())
                    _notes.Remove(key);
            }
        }

        /// <summary>A document that only points at a web address (no bytes).</summary>
        public StoreDocument AddOnlineDocument(string parentId, string name, string uri, string description, MetaData metaData)
        {
            lock (_lock)
            {
                FolderOrThrow(parentId);
                var doc = new StoreDocument
                {
                    Id = NewId(PelvaVio.Core.Constants.ObjectTypes.DocInfo), ParentId = parentId, Name = name, Uri = uri, Description = description, MetaData = metaData,
                    Created = DateTime.UtcNow, Modified = DateTime.UtcNow
                };
                _documents.Add(doc.Id, doc);
                return doc;
            }
        }
        #endregion

        #region Uploads
        /// <summary>
        /// Starts a chunked upload. Its id is also the id of the document it makes (or, with
        /// documentId, a new version of that document).
        /// </summary>
        public StoreUpload CreateUpload(StoreUpload upload)
        {
            lock (_lock)
            {
                FolderOrThrow(upload.ParentId);
                if (upload.DocumentId != null)
                    DocumentOrThrow(upload.DocumentId);
                if (upload.Chunks < 0 || upload.Chunks > 0 && upload.ChunkSize <= 0)
                    throw new ArgumentException("Chunks and ChunkSize do not describe the upload.");
                upload.Id = upload.DocumentId ?? NewId(PelvaVio.Core.Constants.ObjectTypes.DocInfo);
                upload.Created = DateTime.UtcNow;
                upload.Parts = new byte[upload.Chunks][];
                _uploads[upload.Id] = upload;
                if (upload.Chunks == 0)
                    Complete(upload);
                return upload;
            }
        }

        public StoreUpload GetUpload(string id)
        {
            lock (_lock)
            {
                StoreUpload upload;
                return id != null && _uploads.TryGetValue(id, out upload) ? upload : null;
            }
        }

        public IList<StoreUpload> FindUploads(string id, string ownerId, string computerId)
        {
            lock (_lock)
                return _uploads.Values.Where(u => (id == null || u.Id == id) && (ownerId == null || u.OwnerId == ownerId)
                    && (computerId == null || u.ComputerId == computerId)).ToList();
        }

        /// <summary>
        /// Stores chunk index of the upload after checking its MD5 (base64) when one is given. The
        /// last missing chunk completes the upload: its bytes become the document.
        /// </summary>
        public void PutChunk(string uploadId, int index, byte[] bytes, string md5)
        {
            lock (_lock)
            {
                StoreUpload upload = GetUpload(uploadId);
                if (upload == null)
                    throw new BelnoRen.Server.InvalidUploadIdException();
                if (index < 0 || index >= upload.Chunks)
                    throw new ArgumentOutOfRangeException("chunk", index, "The upload has " + upload.Chunks + " chunks.");
                if (!string.IsNullOrEmpty(md5) && md5 != ComputeMD5(bytes))
                    throw new BelnoRen.Server.InvalidContentException();
                if (upload.Completed)
                    return;
                upload.Parts[index] = bytes;
                if (upload.PartsReceivedCount == upload.Chunks)
                    Complete(upload);
            }
        }

        /// <summary>
        /// Completes an upload with its whole content received another way (the REST upload
        /// path): stored as received, not compressed.
        /// </summary>
        public void CompleteUpload(string uploadId, byte[] bytes)
        {
            lock (_lock)
            {
                StoreUpload upload = GetUpload(uploadId);
                if (upload == null)
                    throw new BelnoRen.Server.InvalidUploadIdException();
                if (upload.Completed)
                    return;
                upload.Compressed = false;
                upload.Length = upload.OriginalLength = bytes.LongLength;
                upload.Chunks = 1;
                upload.Parts = new[] { bytes };
                Complete(upload);
            }
        }

        /// <summary>
        /// Completes the content of a file whose bytes the client keeps in its own folder (an
        /// account stored LOCAL): the new version holds no bytes, only the compression, length and
        /// MD5 the client gives. The file is the upload begun for it, an existing document, or a
        /// new one in parentId named name.
        /// </summary>
        public StoreDocument AddLocalVersion(string id, string parentId, string name, bool compressed, long originalLength, string md5, string createdBy)
        {
            lock (_lock)
            {
                StoreUpload upload = GetUpload(id);
                if (upload != null && !upload.Completed)
                {
                    upload.Compressed = compressed;
                    upload.Length = 0;
                    if (originalLength > 0)
                        upload.OriginalLength = originalLength;
                    upload.MD5 = md5;
                    upload.Chunks = 1;
                    upload.Parts = new[] { new byte[0] };
                    Complete(upload);
                    return _documents[upload.DocumentId ?? upload.Id];
                }
                StoreDocument doc;
                if (!_documents.TryGetValue(id, out doc))
                {
                    FolderOrThrow(parentId);
                    doc = new StoreDocument
                    {
                        Id = id, ParentId = parentId, Name = name, Extension = Path.GetExtension(name), Created = DateTime.UtcNow
                    };
                    _documents.Add(doc.Id, doc);
                }
                AddVersionLocked(doc, new byte[0], originalLength, compressed, 0, md5, createdBy);
                return doc;
            }
        }

        /// <summary>Drops an upload (a cancelled transfer); its parts are gone.</summary>
        public void DeleteUpload(string uploadId)
        {
            lock (_lock)
                _uploads.Remove(uploadId);
        }

        private void Complete(StoreUpload upload)
        {
            byte[] all = upload.Parts.SelectMany(p => p).ToArray();
            if (upload.Length > 0 && all.LongLength != upload.Length)
                throw new BelnoRen.Server.InvalidContentException();
            StoreDocument doc;
            if (upload.DocumentId != null)
                doc = _documents[upload.DocumentId];
            else
            {
                doc = new StoreDocument
                {
                    Id = upload.Id, ParentId = upload.ParentId, Name = upload.Name, Description = upload.Description,
                    Extension = Path.GetExtension(upload.LocalPath ?? upload.Name), Created = DateTime.UtcNow
                };
                _documents.Add(doc.Id, doc);
            }
            doc.MimeType = upload.MimeType;
            doc.MetaData = upload.MetaData;
            doc.ComputerId = upload.ComputerId;
            doc.KeepForever = upload.KeepForever;
            AddVersionLocked(doc, all, upload.OriginalLength > 0 ? upload.OriginalLength : all.LongLength, upload.Compressed, upload.ChunkSize,
                upload.MD5 ?? ComputeMD5(all), upload.OwnerId);
            upload.Completed = true;
        }
        #endregion

        #region Notes
        public IList<StoreNote> FindNotes(string id, string parentId, string recordType, string recordId)
        {
            lock (_lock)
                return _notes.Values.Where(n => (id == null || n.Id == id) && (parentId == null || n.ParentId == parentId)
                    && (recordType == null || n.RecordType == recordType) && (recordId == null || n.RecordId == recordId)).ToList();
        }

        /// <summary>Adds the note, or replaces the one of the same id.</summary>
        public StoreNote SaveNote(StoreNote note)
        {
            lock (_lock)
            {
                if (note.Id == null)
                    note.Id = NewId();
                note.LastModifiedUtc = DateTime.UtcNow;
                _notes[note.Id] = note;
                return note;
            }
        }

        public void DeleteNote(string id)
        {
            lock (_lock) _notes.Remove(id);
        }
        #endregion

        #region Client messages
        public IList<StoreMessage> Messages { get { lock (_lock) return _messages.ToList(); } }

        public StoreMessage AddMessage(string title, string message, bool accountOrUserSpecific = false)
        {
            lock (_lock)
            {
                var item = new StoreMessage { Id = NewId(), Title = title, Message = message, AccountOrUserSpecific = accountOrUserSpecific, CreatedUtc = DateTime.UtcNow };
                _messages.Add(item);
                return item;
            }
        }
        #endregion

        #region App contexts
        /// <summary>
        /// A client's folder for one application (e.g. a tax program's client): a folder of type
        /// Client with an Inbox subfolder, associated as "PelvaVio-Inbox" (005 Mappings). A
        /// QuickBooks company also gets a folder for each kind of list and transaction the client
        /// files documents under (QuickBooksFolders), associated by the type it looks them up by.
        /// </summary>
        public StoreAppContext CreateAppContext(string parentId, string name, string type, string lookupId)
        {
            lock (_lock)
            {
                BelnoRen.ObjectAlreadyExists.Assert(!_contexts.Any(c => c.Type == type && c.LookupId == lookupId && lookupId != null));
                StoreFolder folder = CreateFolder(parentId ?? Account.RootFolderId, name, FolderKind.Client);
                // Without a lookup id of its own the context is looked up by its id (044 keeps the
                // id in the QuickBooks company file and fetches the context by it as lookup id).
                var context = new StoreAppContext { FolderId = folder.Id, Type = type, LookupId = String.IsNullOrEmpty(lookupId) ? folder.Id : lookupId };
                context.Associations[PelvaVio.Core.Constants.Mappings.InboxAssociationType] = NewFolder(folder.Id, "Inbox", FolderKind.Inbox).Id;
                if (type == PelvaVio.Core.Constants.Mappings.QuickbooksApplicationType)
                {
                    var made = new Dictionary<string, string>();
                    foreach (KeyValuePair<string, string> kind in QuickBooksFolders)
                    {
                        string folderId;
                        if (!made.TryGetValue(kind.Value, out folderId))
                            made[kind.Value] = folderId = NewFolder(folder.Id, kind.Value, FolderKind.Folder).Id;
                        context.Associations[kind.Key] = folderId;
                    }
                }
                _contexts.Add(context);
                return context;
            }
        }

        /// <summary>
        /// A QuickBooks company's folders: association type (the type the client looks a
        /// document's folder up by: 044 QuickBooksDatabase.MapTypeToFolder of the list and
        /// transaction types of 044's SVSupport, and 058's company backups) and the folder's name
        /// (SVSupport's folder names).
        /// </summary>
        public static readonly KeyValuePair<string, string>[] QuickBooksFolders =
        {
            Kind("Account", "Accounts"), Kind("Customer", "Customers"), Kind("Employee", "Employees"), Kind("Item", "Items"),
            Kind("ToDo", "ToDos"), Kind("Vendor", "Vendors"),
            Kind("ARRefundCreditCard", "Credit Card Refunds"), Kind("Bill", "Bills and Credits"), Kind("BillPaymentCheck", "Bill Payments"),
            Kind("BillPaymentCreditCard", "Bill Payments"), Kind("Check", "Checks"), Kind("CreditCardCharge", "Credit Card Charges and Credits"),
            Kind("CreditCardCredit", "Credit Card Refunds"), Kind("CreditMemo", "Credit Memos"), Kind("Deposit", "Deposits"),
            Kind("Estimate", "Estimates"), Kind("InventoryAdjustment", "Inventory Adjustments"), Kind("Invoice", "Invoices"),
            Kind("JournalEntry", "Journal Entries"), Kind("PurchaseOrder", "Purchase Orders"), Kind("ReceivePayment", "Received Payments"),
            Kind("SalesOrder", "Sales Orders"), Kind("SalesReceipt", "Sales Receipts"), Kind("SalesTaxPaymentCheck", "Sales Tax Payments"),
            Kind(PelvaVio.Core.Constants.Mappings.BackupAssociationType, "Backups"),
        };

        private static KeyValuePair<string, string> Kind(string associationType, string folderName)
        {
            return new KeyValuePair<string, string>(associationType, folderName);
        }

        public IList<StoreAppContext> FindAppContexts(string id, string parentId, string name, string type, string lookupId)
        {
            lock (_lock)
                return _contexts.Where(c => (id == null || c.FolderId == id) && (type == null || c.Type == type) && (lookupId == null || c.LookupId == lookupId)
                    && (parentId == null || _folders[c.FolderId].ParentId == parentId)
                    && (name == null || StringComparer.OrdinalIgnoreCase.Equals(_folders[c.FolderId].Name, name))).ToList();
        }

        /// <summary>The Inbox folder of a client folder (or of the folder's nearest client folder).</summary>
        public StoreFolder InboxOf(string folderId)
        {
            lock (_lock)
            {
                for (StoreFolder f = GetFolder(folderId); f != null; f = GetFolder(f.ParentId))
                {
                    if (f.Type == FolderKind.Inbox)
                        return f;
                    StoreFolder inbox = _folders.Values.FirstOrDefault(c => c.ParentId == f.Id && c.Type == FolderKind.Inbox);
                    if (inbox != null)
                        return inbox;
                }
                return null;
            }
        }
        #endregion
    }
}
