// Stand-in vault server, REST side: the vault's REST node API that the client's REST
// layer (027's HttpRestService over the BelnoRen.Rest DelegatedProtocol) calls, over the server's
// store. Written for this project.
//
// Requests: METHOD /nodes/... ?children=N&per_page=N&page=N&eprop=1&vprop=1&lprop=1 and the
// operation's own parameters; `Authorization: Basic base64(email:token)` (a token the server
// issued at sign-in); a request message is the binary protobuf body, its type named by the
// Content-Type parameter "proto". Replies are binary protobuf (NodeResponse, or the reply type of
// the route); a failure is the reply's Error (code = the BelnoRen HRESULT) with an HTTP error status.
//
// Paths: /nodes/pth (the root) / <account> / <folder> / ... / <file>; /nodes/id/<type>/<uuid>[/<child>...];
// /nodes/upload/<file uuid>; /nodes/user-property/<domain>/<name>;
// /nodes/account-property/<account>/<domain>[/<key>]; /nodes/entity/BelnoRen.Accounting.Firm/<firm>/
// BelnoRen.Accounting.FirmClient/<client>/<relationship>/<engagement>, .../BelnoRen.Accounting.FirmToEmployee/<user>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using BelnoRen.Proto;
using Google.ProtocolBuffers;
using PelvaVio.Core.Utils;

namespace StandIn.Vault.Rest
{
    public sealed partial class RestNodeApi : IRouteModule
    {
        private const int AllPermissions = 0x1 | 0x2 | 0x4 | 0x8 | 0x20 | 0x40 | 0x8000 | 0x400000 | 0x800000;
        private const int ObjectNotFound = unchecked((int)0xE100000C);
        private const int AccessDenied = unchecked((int)0xA1000001);
        private const int ObjectAlreadyExists = unchecked((int)0xA100000A);
        private const int FileAlreadyExists = unchecked((int)0xA1000003);
        private const int BadRequest = unchecked((int)0xE1000026);

        public void Register(VaultServer server)
        {
            RestState state = new RestState(server);
            server.Map("/nodes/", (context, s) => new RestRequest(context, s, state).Answer());
            server.Map("/oauth/", (context, s) => new RestRequest(context, s, state).Answer());
        }

        /// <summary>A failure the reply reports with its code and an HTTP status.</summary>
        internal sealed class RestFailure : Exception
        {
            public readonly int Code;
            public readonly int Status;
            /// <summary>A corrective link the reply names (header X-Corrective-Link), or null.</summary>
            public string Link;

            public RestFailure(int status, int code, string message) : base(message)
            {
                Status = status;
                Code = code;
            }
        }

        /// <summary>The uuid of a store id: a folder's 32 hex digits encoded, or the part after "Type:" (users, documents).</summary>
        internal static string Uuid(string storeId)
        {
            int colon = storeId.IndexOf(':');
            return colon >= 0 ? storeId.Substring(colon + 1) : UniqueId.Encode(new Guid(storeId));
        }

        internal static string StoreId(string uuid)
        {
            try { return new Guid(UniqueId.Decode(uuid)).ToString("N"); }
            catch (Exception) { return uuid; }
        }

        internal static RestFailure NotFound(string what)
        {
            return new RestFailure(404, ObjectNotFound, what + " was not found.");
        }

        /// <summary>One request: who asks, the path's segments, the options, the body.</summary>
        private sealed partial class RestRequest
        {
            private readonly HttpListenerContext _context;
            private readonly VaultServer _server;
            private readonly RestState _state;
            private readonly string[] _segments;
            private StoreUser _user;

            public RestRequest(HttpListenerContext context, VaultServer server, RestState state)
            {
                _context = context;
                _server = server;
                _state = state;
                _segments = context.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(Uri.UnescapeDataString).ToArray();
            }

            private VaultStore Store { get { return _server.Store; } }
            private string Method { get { return _context.Request.HttpMethod.ToUpperInvariant(); } }
            private string Param(string name) { return _context.Request.QueryString[name]; }
            private bool Flag(string name) { return Param(name) == "1" || StringComparer.OrdinalIgnoreCase.Equals(Param(name), "true"); }
            private int IntParam(string name, int dflt) { int v; return int.TryParse(Param(name), out v) ? v : dflt; }

            /// <summary>The items of the page that per_page and page ask for (all of them when per_page is 0).</summary>
            private IEnumerable<T> Page<T>(IEnumerable<T> all)
            {
                int perPage = IntParam("per_page", 0);
                int page = Math.Max(1, IntParam("page", 1));
                return perPage > 0 ? all.Skip((page - 1) * perPage).Take(perPage) : all;
            }

            public void Answer()
            {
                try
                {
                    SignIn();
                    Reply(200, Dispatch());
                }
                catch (RestFailure f)
                {
                    if (f.Link != null)
                        _context.Response.AddHeader("X-Corrective-Link", f.Link);
                    Reply(f.Status, ErrorReply(f.Code, f.Message));
                }
                catch (Exception e)
                {
                    int code = e.HResult;
                    int status = code == ObjectNotFound || e is BelnoRen.ObjectNotFound ? 404 : code == AccessDenied ? 403 : 409;
                    if (e is ArgumentException || e is InvalidOperationException || e is FormatException || e is InvalidProtocolBufferException)
                    {
                        status = 400;
                        code = BadRequest;
                    }
                    Reply(status, ErrorReply(code, e.Message));
                }
            }

            private IMessage ErrorReply(int code, string message)
            {
                Error error = Error.CreateBuilder().SetSuccess(false).SetCode(code).SetMessage(message ?? "").Build();
                if (_segments.Length > 0 && _segments[0] == "oauth")
                    return OAuthIntegrationResponse.CreateBuilder().SetError(error).Build();
                return NodeResponse.CreateBuilder().SetError(error).Build();
            }

            private void Reply(int status, IMessage message)
            {
                VaultServer.WriteBytes(_context, status, "application/x-protobuf", message.ToByteArray());
            }

            private void SignIn()
            {
                string header = _context.Request.Headers["Authorization"];
                if (header != null && header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                {
                    string pair = Encoding.ASCII.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                    int colon = pair.IndexOf(':');
                    if (colon > 0)
                        _user = _server.Authenticate(pair.Substring(colon + 1), pair.Substring(0, colon), null);
                }
                if (_user == null)
                    throw new RestFailure(401, AccessDenied, "Not signed in.");
                VaultServer.CurrentUser = _user;
            }

            /// <summary>The request message in the body, parsed as <typeparamref name="T"/>, or null when the body holds another type.</summary>
            private T Body<T>(Func<byte[], T> parse) where T : class
            {
                string type = new ContentType(_context.Request.ContentType).Proto;
                if (type == null || type != typeof(T).FullName.Replace("+Types+", ".").Replace('+', '.'))
                    return null;
                return parse(VaultServer.ReadBody(_context.Request));
            }

            private string BodyType
            {
                get { return new ContentType(_context.Request.ContentType).Proto; }
            }

            private IMessage Dispatch()
            {
                if (_segments.Length < 2)
                    throw NotFound("/" + String.Join("/", _segments));
                if (_segments[0] == "oauth")
                    return OAuth();

                switch (_segments[1])
                {
                    case "user-property": return UserProperty();
                    case "account-property": return AccountProperty();
                    case "entity": return new EntityRoutes(this).Answer();
                    case "template": return Templates();
                    case "migration-batch": return MigrationBatches();
                }
                return Vault();
            }

            #region Vault nodes (pth, id, upload)
            private IMessage Vault()
            {
                RestNode node;
                int consumed;
                if (_segments[1] == "upload" && _segments.Length >= 3)
                {
                    node = _state.Resolve(Store, new[] { "nodes", "id", "DocInfo", _segments[2] }, out consumed);
                    return UploadReply(node, true);
                }
                node = _state.Resolve(Store, _segments, out consumed);
                string[] rest = _segments.Skip(consumed).ToArray();

                // A PUT of changes (an unlock after a cancelled upload dropped the file) is no create.
                if (Method == "PUT" && rest.Length > 0 && BodyType != "BelnoRen.Proto.ChangeNodeRequest")
                    return Respond(Create(node, rest));
                if (rest.Length > 0)
                    throw NotFound("/" + String.Join("/", _segments));

                switch (Method)
                {
                    case "GET": return Respond(node);
                    case "DELETE":
                        Delete(node);
                        return NodeResponse.CreateBuilder().Build();
                    case "POST": return Param("op") == null && BodyType != null ? Change(node) : Respond(Operate(node));
                    case "PUT": return Change(node);
                }
                throw new RestFailure(405, BadRequest, "Method not allowed.");
            }

            private NodeResponse Respond(RestNode node)
            {
                return NodeResponse.CreateBuilder().SetMessage(Message(node, IntParam("children", 0))).Build();
            }

            /// <summary>The node as a message with the properties and levels of children the request asks for.</summary>
            private NodeResponse.Types.Message Message(RestNode node, int children)
            {
                NodeResponse.Types.Message.Builder b = _state.Describe(Store, node, Flag("eprop"), Flag("vprop"), Flag("lprop"));
                if (children > 0 && node.IsContainer)
                {
                    List<RestNode> all = _state.Children(Store, node);
                    b.SetTotalChildren(all.Count);
                    foreach (RestNode child in Page(all))
                        b.AddChildren(Message(child, children - 1));
                }
                return b.Build();
            }

            private RestNode Create(RestNode parent, string[] names)
            {
                string type = Param("type");
                bool replace = Param("conflict") == "replace";
                for (int i = 0; i < names.Length - 1; i++)
                    parent = _state.EnsureFolder(Store, parent, names[i]);
                string name = names[names.Length - 1];
                if (type == "file")
                {
                    DocumentProperties props = Body(DocumentProperties.ParseFrom);
                    return _state.CreateFile(Store, parent, name, Param("desc"), props, replace, _user);
                }
                if (type == "folder" || type == null)
                {
                    RestNode existing = _state.Children(Store, parent).FirstOrDefault(c => StringComparer.OrdinalIgnoreCase.Equals(c.Name(Store), name));
                    if (existing != null)
                    {
                        if (!existing.IsContainer || !replace)
                            throw new RestFailure(409, existing.IsContainer ? unchecked((int)0xA1000004) : FileAlreadyExists, name + " already exists.");
                        return existing;
                    }
                    return _state.EnsureFolder(Store, parent, name);
                }
                throw new RestFailure(400, BadRequest, "Unknown type " + type);
            }

            private void Delete(RestNode node)
            {
                if (node.Kind == NodeKind.File)
                    Store.DeleteDocument(node.Id);
                else if (node.Kind == NodeKind.Folder)
                    Store.DeleteFolder(node.Id);
                else
                    throw new RestFailure(403, AccessDenied, "This node cannot be deleted.");
            }

            /// <summary>POST: rename, move, copy.</summary>
            private RestNode Operate(RestNode node)
            {
                string op = Param("op");
                if (op == "rename")
                {
                    if (node.Kind == NodeKind.File)
                    {
                        StoreDocument doc = Store.GetDocument(node.Id);
                        Store.RenameDocument(node.Id, Param("name"), Param("desc") ?? doc.Description);
                    }
                    else if (node.Kind == NodeKind.Folder)
                        Store.RenameFolder(node.Id, Param("name"));
                    else
                        throw new RestFailure(403, AccessDenied, "This node cannot be renamed.");
                    return node;
                }
                if (op == "move" || op == "copy")
                {
                    string[] target = (Param("target") ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    int consumed;
                    RestNode parent = _state.Resolve(Store, target.Take(target.Length - 1).ToArray(), out consumed);
                    for (int i = consumed; i < target.Length - 1; i++)
                        parent = _state.EnsureFolder(Store, parent, target[i]);
                    string name = target.Last();
                    if (!parent.IsContainer)
                        throw new RestFailure(400, BadRequest, "The target is no folder.");
                    RestNode existing = _state.Children(Store, parent).FirstOrDefault(c => StringComparer.OrdinalIgnoreCase.Equals(c.Name(Store), name));
                    if (existing != null)
                    {
                        if (Param("conflict") != "replace" || existing.Kind != node.Kind)
                            throw new RestFailure(409, node.Kind == NodeKind.File ? FileAlreadyExists : unchecked((int)0xA1000004), name + " already exists.");
                        Delete(existing);
                    }
                    string folderId = RestState.FolderIdOf(Store, parent);
                    if (node.Kind == NodeKind.File)
                    {
                        string id = op == "copy" ? Store.CopyDocument(node.Id, folderId).Id : node.Id;
                        if (op == "move")
                            Store.MoveDocument(id, folderId);
                        StoreDocument doc = Store.GetDocument(id);
                        if (!StringComparer.Ordinal.Equals(doc.Name, name))
                            Store.RenameDocument(id, name, doc.Description);
                        return new RestNode(NodeKind.File, id);
                    }
                    if (node.Kind == NodeKind.Folder)
                    {
                        string id = op == "copy" ? Store.CopyFolder(node.Id, folderId).Id : node.Id;
                        if (op == "move")
                            Store.MoveFolder(id, folderId);
                        if (!StringComparer.Ordinal.Equals(Store.GetFolder(id).Name, name))
                            Store.RenameFolder(id, name);
                        return new RestNode(NodeKind.Folder, id);
                    }
                    throw new RestFailure(403, AccessDenied, "This node cannot be moved.");
                }
                throw new RestFailure(400, BadRequest, "Unknown operation " + op);
            }

            /// <summary>PUT on a node: properties, lock changes, content (by the body's type).</summary>
            private IMessage Change(RestNode node)
            {
                string type = BodyType;
                byte[] body = VaultServer.ReadBody(_context.Request);
                if (type == "BelnoRen.Proto.DocumentProperties")
                {
                    RequireFile(node);
                    _state.Properties[node.Id] = DocumentProperties.ParseFrom(body);
                    return Respond(node);
                }
                if (type == "BelnoRen.Proto.ChangeNodeRequest")
                {
                    ChangeNodeRequest change = ChangeNodeRequest.ParseFrom(body);
                    if (change.HasLock)
                        _state.Lock(Store, node, _user, change.Lock);
                    if (change.HasUnlock)
                        _state.Unlock(node, _user, change.Unlock.IsAdministrative);
                    if (change.HasUpdate)
                    {
                        if (node.Kind != NodeKind.Account)
                            throw new RestFailure(400, BadRequest, "Only the account takes this update.");
                        _state.UpdateAccount(change.Update);
                    }
                    return Respond(node);
                }
                if (type == "BelnoRen.Proto.UploadVersionData")
                {
                    RequireFile(node);
                    _state.Write(Store, node, UploadVersionData.ParseFrom(body), _user);
                    return UploadReply(node, false);
                }
                throw new RestFailure(400, BadRequest, "Unexpected request " + type);
            }

            private static void RequireFile(RestNode node)
            {
                if (node.Kind != NodeKind.File)
                    throw new RestFailure(400, BadRequest, "The node is no file.");
            }

            /// <summary>
            /// The file with its upload status; on /nodes/upload a PUT of raw bytes
            /// (Content-Range) or of an UploadVersionData writes to the upload first.
            /// </summary>
            private IMessage UploadReply(RestNode node, bool uploadPath)
            {
                RequireFile(node);
                if (uploadPath && Method == "PUT")
                {
                    byte[] body = VaultServer.ReadBody(_context.Request);
                    if (BodyType == "BelnoRen.Proto.UploadVersionData")
                        _state.Write(Store, node, UploadVersionData.ParseFrom(body), _user);
                    else
                        _state.WriteRange(Store, node, _context.Request.Headers["Content-Range"], body, _user);
                }
                if (uploadPath && Method == "DELETE")
                {
                    _state.CancelUpload(Store, node);
                    return NodeResponse.CreateBuilder().Build();
                }
                NodeResponse.Types.Message.Builder b = Message(node, 0).ToBuilder();
                if (uploadPath)
                {
                    // On the upload path the file is addressed by it (its DavUri stays its place
                    // in the tree); its children are its uploads in progress.
                    b.SetUri(RestState.UploadPath(node));
                    if (IntParam("children", 0) > 0)
                    {
                        NodeResponse.Types.Message upload = _state.UploadInProgress(Store, node, Flag("eprop"), Flag("vprop"), Flag("lprop"));
                        if (upload != null)
                            b.AddChildren(upload);
                        b.SetTotalChildren(upload == null ? 0 : 1);
                    }
                }
                return NodeResponse.CreateBuilder().SetMessage(b).Build();
            }
            #endregion

            #region Properties
            private IMessage UserProperty()
            {
                if (_segments.Length != 4)
                    throw NotFound("/" + String.Join("/", _segments));
                string key = _user.Id + "/" + _segments[2] + "/" + _segments[3];
                return PropertyReply(_state.UserProperties, key, "/" + String.Join("/", _segments), _segments[2], _segments[3]);
            }

            private IMessage AccountProperty()
            {
                if (_segments.Length < 4 || !StringComparer.OrdinalIgnoreCase.Equals(_segments[2], Store.Account.Name))
                    throw NotFound("/" + String.Join("/", _segments));
                string prefix = "/nodes/account-property/" + Store.Account.Name + "/" + _segments[3];
                if (_segments.Length == 4)
                {
                    NodeResponse.Types.Message.Builder list = NodeResponse.Types.Message.CreateBuilder().SetUri(prefix).SetName(_segments[3]);
                    List<KeyValuePair<string, string>> found;
                    lock (_state.AccountProperties)
                        found = _state.AccountProperties.Where(p => p.Key.StartsWith(_segments[3] + "/", StringComparison.Ordinal)).ToList();
                    foreach (KeyValuePair<string, string> p in found)
                    {
                        string name = p.Key.Substring(_segments[3].Length + 1);
                        list.AddChildren(PropertyNode(prefix + "/" + name, _segments[3], name, p.Value));
                    }
                    return NodeResponse.CreateBuilder().SetMessage(list.SetTotalChildren(found.Count)).Build();
                }
                return PropertyReply(_state.AccountProperties, _segments[3] + "/" + _segments[4], prefix + "/" + _segments[4], _segments[3], _segments[4]);
            }

            private IMessage PropertyReply(Dictionary<string, string> store, string key, string uri, string domain, string name)
            {
                lock (store)
                {
                    if (Method == "PUT")
                    {
                        byte[] body = VaultServer.ReadBody(_context.Request);
                        string value = BodyType == "BelnoRen.Proto.Property" ? Property.ParseFrom(body).Value
                            : PropertyExtendedProperties.ParseFrom(body).Value;
                        store[key] = value;
                    }
                    else if (Method == "DELETE")
                    {
                        store.Remove(key);
                        return NodeResponse.CreateBuilder().Build();
                    }
                    string stored;
                    if (!store.TryGetValue(key, out stored))
                        throw NotFound("The property " + domain + "/" + name);
                    return NodeResponse.CreateBuilder().SetMessage(PropertyNode(uri, domain, name, stored)).Build();
                }
            }

            private static NodeResponse.Types.Message PropertyNode(string uri, string domain, string name, string value)
            {
                return NodeResponse.Types.Message.CreateBuilder().SetUri(uri).SetDavUri(uri).SetName(name)
                    .SetVersionExProperties(VersionExtendedProperties.CreateBuilder().SetUuid(UniqueId.Encode(RestState.NameGuid(uri))).SetType("Property"))
                    .SetPropertyExProperties(PropertyExtendedProperties.CreateBuilder().SetValue(value).SetDomain(domain).SetKey(name))
                    .Build();
            }
            #endregion

            private IMessage OAuth()
            {
                string link = _server.BaseUrl + "oauth/" + String.Join("/", _segments.Skip(1).Select(Uri.EscapeDataString));
                return OAuthIntegrationResponse.CreateBuilder()
                    .SetMessage(OAuthIntegrationResponse.Types.Message.CreateBuilder().SetRedirectUri(link)).Build();
            }

            /// <summary>The entity tree: the account's firm, its clients with their engagements, its employees.</summary>
            private sealed class EntityRoutes
            {
                private readonly RestRequest _r;

                public EntityRoutes(RestRequest request)
                {
                    _r = request;
                }

                public IMessage Answer()
                {
                    EntityStore entities = _r._state.Entities(_r.Store);
                    string[] path = _r._segments.Skip(2).ToArray();
                    string type = _r.BodyType;
                    if (_r.Method == "POST" && type == "BelnoRen.Proto.QueryEntityById")
                    {
                        QueryEntityById query = QueryEntityById.ParseFrom(VaultServer.ReadBody(_r._context.Request));
                        List<EntityItem> found = entities.Query(path, query);
                        return List(entities, "/nodes/entity/" + String.Join("/", path), found);
                    }
                    if (_r.Method == "PUT" && type == "BelnoRen.Proto.CreateEntityRequest")
                    {
                        CreateEntityRequest request = CreateEntityRequest.ParseFrom(VaultServer.ReadBody(_r._context.Request));
                        EntityItem created = entities.Upsert(_r.Store, path, request, _r._user);
                        return NodeResponse.CreateBuilder().SetMessage(entities.Describe(_r.Store, created)).Build();
                    }
                    if (_r.Method == "PUT" && type == "BelnoRen.Proto.EntityCarrier")
                    {
                        EntityCarrier carrier = EntityCarrier.ParseFrom(VaultServer.ReadBody(_r._context.Request));
                        EntityItem item = entities.Find(path) ?? throw NotFound("The entity");
                        entities.UpdateClient(_r.Store, item, carrier.BelnoRen.Accounting.Client);
                        return NodeResponse.CreateBuilder().SetMessage(entities.Describe(_r.Store, item)).Build();
                    }
                    if (_r.Method == "DELETE")
                    {
                        entities.Delete(path);
                        return NodeResponse.CreateBuilder().Build();
                    }
                    if (_r.Method != "GET")
                        throw new RestFailure(405, BadRequest, "Method not allowed.");

                    EntityItem entity = entities.Find(path);
                    if (entity != null)
                    {
                        NodeResponse.Types.Message.Builder b = entities.Describe(_r.Store, entity).ToBuilder();
                        return NodeResponse.CreateBuilder().SetMessage(b).Build();
                    }
                    List<EntityItem> children = entities.ChildrenOf(path);
                    if (children == null)
                        throw NotFound("/nodes/entity/" + String.Join("/", path));
                    return List(entities, "/nodes/entity" + (path.Length == 0 ? "" : "/" + String.Join("/", path)), children);
                }

                private IMessage List(EntityStore entities, string uri, List<EntityItem> items)
                {
                    NodeResponse.Types.Message.Builder b = NodeResponse.Types.Message.CreateBuilder().SetUri(uri).SetName(uri.Split('/').Last())
                        .SetYourPermissions(AllPermissions)
                        .SetVersionExProperties(VersionExtendedProperties.CreateBuilder().SetUuid(UniqueId.Encode(RestState.NameGuid(uri))).SetType("EntityList"));
                    if (_r.IntParam("children", 0) > 0)
                    {
                        foreach (EntityItem item in _r.Page(items))
                            b.AddChildren(entities.Describe(_r.Store, item));
                        b.SetTotalChildren(items.Count);
                    }
                    return NodeResponse.CreateBuilder().SetMessage(b).Build();
                }
            }
        }

        /// <summary>The "proto" parameter of a Content-Type header.</summary>
        private sealed class ContentType
        {
            public readonly string Proto;

            public ContentType(string header)
            {
                foreach (string part in (header ?? "").Split(';').Skip(1))
                {
                    string[] kv = part.Split(new[] { '=' }, 2);
                    if (kv.Length == 2 && kv[0].Trim() == "proto")
                        Proto = kv[1].Trim().Trim('"');
                }
            }
        }
    }
}
