/*
 * Turns each node operation into one or more HTTP requests sent through the protocol that the
 * current credentials connect. Option sets are cloned before they are changed, so callers'
 * NodeOptions are never changed, and most write operations ask for extended, version and lock
 * properties in the reply. Listing children pages lazily through the results, and uploading a
 * file's content either fits in one request or is split into chunks sent to an upload uri the
 * server hands back. Folder creation with files combines the folder, file and version calls and
 * gathers per-file failures instead of stopping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using BelnoRen.Core;
using BelnoRen.Net.Http;
using BelnoRen.Proto;
using BelnoRen.Rest;
using Google.ProtocolBuffers;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.DataModel
{
    /// <summary>
    /// Sends each call of the REST node API with the current credentials' delegated protocol. An
    /// error reply is thrown as the SVException of its code. Operations are sent as: GET a node
    /// (options as the query); PUT a path with type=folder / type=file to create it (conflict=fail
    /// or replace), with a DocumentProperties body to set a file's properties, a ChangeNodeRequest
    /// to lock or update it, an UploadVersionData to write a file's content, a CreateEntityRequest
    /// to create an entity, an EntityCarrier to change a client; POST with op=rename, op=move,
    /// op=copy or op=merge; DELETE a node.
    /// </summary>
    public class HttpRestService : IHttpRestService
    {
        /// <summary>
        /// Used to record each file that fails inside the multi-file CreateFolder.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>Files up to this size are written in the request that starts the upload; larger ones in chunks of it.</summary>
        internal const int UploadChunkSize = 4 * 1024 * 1024;

        /// <summary>
        /// Never null: both the constructor and the setter replace null with UserCredentials.None.
        /// </summary>
        private UserCredentials _credentials;

        public HttpRestService(UserCredentials credentials)
        {
            _credentials = credentials ?? UserCredentials.None;
        }

        public UserCredentials UserCredentials
        {
            get { return _credentials; }
            set { _credentials = value ?? UserCredentials.None; }
        }

        /// <summary>
        /// Does nothing; the service holds no resources of its own to release.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Read anew on every Send, so a change to UserCredentials takes effect on the next
        /// request.
        /// </summary>
        private DelegatedProtocol Protocol
        {
            get { return _credentials.Connect(); }
        }

        /// <summary>
        /// Cloned so that changes made here, such as the paging fields FetchChildren sets, never
        /// reach the caller's object; null yields default options.
        /// </summary>
        private static NodeOptions Options(NodeOptions options)
        {
            return options == null ? new NodeOptions() : options.Clone();
        }

        /// <summary>
        /// Without options, the reply is asked to carry extended, version and lock properties;
        /// given options are cloned and used as they are, with none of these flags added. The op
        /// parameter is set only when op is not null.
        /// </summary>
        private static NodeOptions Operation(string op, NodeOptions options = null)
        {
            NodeOptions o = options == null
                ? new NodeOptions { IncludeExtendedProperties = true, IncludeVersionProperties = true, IncludeLockProperties = true }
                : options.Clone();
            if (op != null)
                o.Parameters["op"] = op;
            return o;
        }

        /// <summary>
        /// Any value other than Replace maps to "fail".
        /// </summary>
        private static string Conflict(ReplaceOnConflict replace)
        {
            return replace == ReplaceOnConflict.Replace ? "replace" : "fail";
        }

        private NodeResponse.Types.Message Send(HttpMethods method, AbsolutePath path, NodeOptions options, IMessage argument)
        {
            return Protocol.Send(method, path, options, argument).Message;
        }

        /// <summary>
        /// Returns true only when the reply carries property extended properties; a missing
        /// property (SV_ObjectNotFound) gives false with a null value, while any other error is
        /// thrown to the caller.
        /// </summary>
        public bool TryGetUserProperty(string domain, string name, out NodeResponse.Types.Message value, bool fromCache)
        {
            try
            {
                value = Send(HttpMethods.GET, UserPropertyPath(domain, name), new NodeOptions { IncludeExtendedProperties = true, IncludeVersionProperties = true }, null);
                return value.HasPropertyExProperties;
            }
            catch (SV_ObjectNotFound)
            {
                value = null;
                return false;
            }
        }

        public NodeResponse.Types.Message SetUserProperty(string domain, string name, string value)
        {
            // A null value is stored as an empty string.
            return Send(HttpMethods.PUT, UserPropertyPath(domain, name), new NodeOptions { IncludeExtendedProperties = true, IncludeVersionProperties = true },
                PropertyExtendedProperties.CreateBuilder().SetValue(value ?? String.Empty).Build());
        }

        private static AbsolutePath UserPropertyPath(string domain, string name)
        {
            // For example, domain "ui" and name "layout" give /nodes/user-property/ui/layout.
            return new AbsolutePath("/nodes/user-property").Append(domain).Append(name);
        }

        public NodeResponse.Types.Message FetchItem(AbsolutePath path, NodeOptions options, bool fromCache)
        {
            return Send(HttpMethods.GET, path, Options(options), null);
        }

        public NodeResponse.Types.Message FetchItemBypassCache(AbsolutePath path, NodeOptions options, HttpMethods method = null, IMessage argument = null)
        {
            // An explicit method wins; otherwise a call with no argument is a GET and one with an
            // argument a POST.
            return Send(method ?? (argument == null ? HttpMethods.GET : HttpMethods.POST), path, Options(options), argument);
        }

        /// <summary>
        /// The node's children, a page at a time (PerPage, 1000 when not set); progress gets the
        /// percentage of the children received.
        /// </summary>
        public IEnumerable<NodeResponse.Types.Message> FetchChildren(NodeResponse.Types.Message node, NodeOptions options, Action<int> progress, bool fromCache)
        {
            // A lazy iterator: no request is sent until enumeration starts, and each further page
            // is fetched only after the previous page's children have all been yielded.
            NodeOptions o = Options(options);
            // At least one level of children is requested, so every reply lists children.
            o.Children = Math.Max(1, o.Children);
            o.PerPage = o.PerPage > 0 ? o.PerPage : 1000;
            AbsolutePath path = new AbsolutePath(node.Uri);
            int received = 0;
            for (int page = 1; ; page++)
            {
                o.Page = page;
                NodeResponse.Types.Message reply = Send(HttpMethods.GET, path, o, null);
                foreach (NodeResponse.Types.Message child in reply.ChildrenList)
                {
                    received++;
                    yield return child;
                }
                // Without TotalChildren the total is what has been received, so the loop ends
                // after the first page. With TotalChildren 2500 and 1000 per page, progress goes
                // 40, 80, 100 and the third page ends it.
                int total = reply.HasTotalChildren ? reply.TotalChildren : received;
                if (progress != null)
                    progress(total <= 0 ? 100 : Math.Min(100, received * 100 / total));
                // An empty page also stops the loop, so a total that is never reached cannot make
                // it run forever.
                if (reply.ChildrenCount == 0 || received >= total)
                    yield break;
            }
        }

        public NodeResponse.Types.Message CreateFolder(AbsolutePath folder, ReplaceOnConflict replaceFiles)
        {
            // Operation(null) makes the reply carry extended, version and lock properties.
            NodeOptions o = Operation(null);
            o.Parameters["type"] = "folder";
            o.Parameters["conflict"] = Conflict(replaceFiles);
            return Send(HttpMethods.PUT, folder, o, null);
        }

        /// <summary>
        /// Creates the folder and uploads the files into it; a file that fails is reported in
        /// errors (its name and the failure) and the others go on. The reply lists the files
        /// uploaded as the folder's children.
        /// </summary>
        public NodeResponse.Types.Message CreateFolder(AbsolutePath folder, ReplaceOnConflict replaceFiles, FileInfo[] files, out KeyValuePair<string, Exception>[] errors)
        {
            NodeResponse.Types.Message created = CreateFolder(folder, replaceFiles);
            List<KeyValuePair<string, Exception>> failed = new List<KeyValuePair<string, Exception>>();
            // The reply starts as the created folder with its children cleared, and each uploaded
            // file's node is added in the order of files.
            NodeResponse.Types.Message.Builder result = created.ToBuilder().ClearChildren();
            // A null array uploads nothing and returns the folder with no children.
            foreach (FileInfo file in files ?? new FileInfo[0])
            {
                try
                {
                    // The empty description means no desc parameter is sent.
                    NodeResponse.Types.Message node = CreateFile(folder, replaceFiles, file.Name, String.Empty);
                    result.AddChildren(ReplaceVersion(node, file.FullName));
                }
                catch (Exception e)
                {
                    Logger.Warn(e);
                    // The key is the file's full path, not only its name; any exception, from
                    // creating the node or from writing its content, is caught here.
                    failed.Add(new KeyValuePair<string, Exception>(file.FullName, e));
                }
            }
            errors = failed.ToArray();
            return result.Build();
        }

        /// <summary>
        /// The file's path is the folder with the name appended; desc is sent only when not empty,
        /// and a null props is sent with no body.
        /// </summary>
        public NodeResponse.Types.Message CreateFile(AbsolutePath folder, ReplaceOnConflict replaceFiles, string name, string desc, DocumentProperties props = null)
        {
            NodeOptions o = Operation(null);
            o.Parameters["type"] = "file";
            o.Parameters["conflict"] = Conflict(replaceFiles);
            if (!String.IsNullOrEmpty(desc))
                o.Parameters["desc"] = desc;
            return Send(HttpMethods.PUT, folder.Append(name), o, props);
        }

        /// <summary>
        /// Writes <paramref name="srcFile"/> as the file's new version (md5: base64 MD5 of the
        /// file, computed when null): in the request that starts the upload when it is small, else
        /// in chunks to the upload's uri. The reply is the file with its new version.
        /// </summary>
        public NodeResponse.Types.Message ReplaceVersion(NodeResponse.Types.Message node, string srcFile, string md5 = null)
        {
            // Opened with FileShare.Read, so other readers may open the file during the upload but
            // writers may not.
            using (FileStream input = new FileStream(srcFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (md5 == null)
                {
                    using (MD5 hash = MD5.Create())
                        md5 = Convert.ToBase64String(hash.ComputeHash(input));
                    input.Position = 0;
                }

                long length = input.Length;
                // The first request declares the whole length, uncompressed, with the checksum and
                // offset 0.
                UploadVersionData.Builder status = new UploadVersionData.Builder
                {
                    Compressed = false,
                    Length = length,
                    OriginalLength = length,
                    Md5Checksum = md5,
                    WriteOffset = 0,
                };
                NodeOptions o = Operation(null);
                // A file of up to 4 MB, including exactly 4 MB, goes in a single PUT to the node's
                // uri with FinalizeWrite set; the cast to int is within range here.
                if (length <= UploadChunkSize)
                {
                    status.WriteBytes = ByteString.CopyFrom(ReadChunk(input, (int)length));
                    status.FinalizeWrite = true;
                    return Send(HttpMethods.PUT, new AbsolutePath(node.Uri), o, status.Build());
                }

                // A larger file's first PUT carries no bytes; its reply gives the upload uri and
                // the offset from which the server wants data.
                NodeResponse.Types.Message reply = Send(HttpMethods.PUT, new AbsolutePath(node.Uri), o, status.Build());
                AbsolutePath upload = new AbsolutePath(reply.FileExProperties.UploadUri);
                long offset = reply.FileExProperties.UploadStatus.WriteOffset;
                while (offset < length)
                {
                    // The position is set from the offset each time, so the stream follows
                    // whatever offset the server last reported.
                    input.Position = offset;
                    // A 10 MB file starting at offset 0 goes as chunks of 4 MB, 4 MB and 2 MB, the
                    // last one with FinalizeWrite set.
                    int count = (int)Math.Min(UploadChunkSize, length - offset);
                    UploadVersionData chunk = new UploadVersionData.Builder
                    {
                        WriteOffset = offset,
                        WriteBytes = ByteString.CopyFrom(ReadChunk(input, count)),
                        FinalizeWrite = offset + count >= length,
                        Md5Checksum = md5,
                    }.Build();
                    reply = Send(HttpMethods.PUT, upload, o, chunk);
                    // The server's reported offset is taken when present; otherwise the offset
                    // advances by the chunk just sent.
                    offset = reply.FileExProperties.UploadStatus.HasWriteOffset ? reply.FileExProperties.UploadStatus.WriteOffset : offset + count;
                }
                // The last chunk's reply; if the server's first offset already reached the length,
                // no chunk is sent and the starting reply is returned.
                return reply;
            }
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked, so it is called until count bytes are in;
        /// a stream that ends early throws EndOfStreamException, and a count of 0 returns an empty
        /// array.
        /// </summary>
        private static byte[] ReadChunk(Stream input, int count)
        {
            byte[] data = new byte[count];
            int read = 0, n;
            while (read < count && (n = input.Read(data, read, count - read)) > 0)
                read += n;
            if (read != count)
                throw new EndOfStreamException();
            return data;
        }

        public void DeleteItem(NodeResponse.Types.Message node)
        {
            DeleteItem(new AbsolutePath(node.Uri));
        }

        public void DeleteItem(AbsolutePath path)
        {
            // Sent with no options and no body; the reply is discarded.
            Send(HttpMethods.DELETE, path, null, null);
        }

        public NodeResponse.Types.Message UpdateNode(AbsolutePath uri, NodeOptions opts, ChangeNodeRequest changes)
        {
            // The caller's options are cloned and sent as they are, with the ChangeNodeRequest as
            // the body.
            return Send(HttpMethods.PUT, uri, Options(opts), changes);
        }

        public NodeResponse.Types.Message Rename(NodeResponse.Types.Message node, string newName, string newDesc = null)
        {
            return Rename(new AbsolutePath(node.Uri), newName, newDesc);
        }

        public NodeResponse.Types.Message Rename(AbsolutePath uri, string newName, string newDesc = null)
        {
            NodeOptions o = Operation("rename");
            o.Parameters["name"] = newName;
            // A null description is left out, but an empty one is still sent.
            if (newDesc != null)
                o.Parameters["desc"] = newDesc;
            return Send(HttpMethods.POST, uri, o, null);
        }

        public NodeResponse.Types.Message UpdateProperties(AbsolutePath uri, DocumentProperties props)
        {
            // No name or type parameters: the uri names the node and the body carries its new
            // properties.
            return Send(HttpMethods.PUT, uri, Operation(null), props);
        }

        public NodeResponse.Types.Message MoveOrCopy(NodeResponse.Types.Message node, AbsolutePath target, bool copy, ReplaceOnConflict replace)
        {
            return MoveOrCopy(new AbsolutePath(node.Uri), target, copy, replace);
        }

        /// <summary>Moves or copies <paramref name="source"/> to <paramref name="target"/> (the new item's full path).</summary>
        public NodeResponse.Types.Message MoveOrCopy(AbsolutePath source, AbsolutePath target, bool copy, ReplaceOnConflict replace)
        {
            NodeOptions o = Operation(copy ? "copy" : "move");
            // The target is the full path of the new item, not its parent folder.
            o.Parameters["target"] = target.ToString();
            o.Parameters["conflict"] = Conflict(replace);
            return Send(HttpMethods.POST, source, o, null);
        }

        public NodeResponse.Types.Message CreateEntity(AbsolutePath parent, CreateEntityRequest request)
        {
            // Goes through the protocol's own CreateEntity rather than Send.
            return Protocol.CreateEntity(parent, request).Message;
        }

        /// <summary>Merges the entity at <paramref name="mergeNode"/> into <paramref name="targetNode"/>; the reply is the merged target.</summary>
        public NodeResponse.Types.Message MergeEntity(AbsolutePath targetNode, AbsolutePath mergeNode)
        {
            NodeOptions o = Operation("merge");
            // The request goes to the target node, with the merged entity's path as the source
            // parameter.
            o.Parameters["source"] = mergeNode.ToString();
            return Send(HttpMethods.POST, targetNode, o, null);
        }

        /// <summary>Replaces the client of the entity at <paramref name="uri"/>; a verb names what the server does with the change.</summary>
        public NodeResponse.Types.Message UpdateClientEntity(AbsolutePath uri, BelnoRen.Proto.Client clientInfo, Verb verb = null)
        {
            EntityCarrier.Builder carrier = new EntityCarrier.Builder();
            // The client is placed in the carrier as an extension, and the carrier is the body of
            // the PUT.
            clientInfo.SetExtension(carrier);
            NodeOptions o = Operation(null);
            // The verb parameter is sent only when a verb is given and has a name.
            if (verb != null && verb.HasName)
                o.Parameters["verb"] = verb.Name;
            return Send(HttpMethods.PUT, uri, o, carrier.Build());
        }

        public SchemaResponse.Types.Message FetchSchema(AbsolutePath uri)
        {
            // These calls pass a response builder because their replies are not node messages; the
            // built reply's Message is returned.
            return Protocol.Send(HttpMethods.GET, uri, null, null, SchemaResponse.CreateBuilder()).Build().Message;
        }

        public ViewResponse.Types.Message FetchView(AbsolutePath uri, ViewRequest request)
        {
            return Protocol.Send(HttpMethods.POST, uri, null, request, ViewResponse.CreateBuilder()).Build().Message;
        }

        public OAuthIntegrationResponse.Types.Message SendDocument(AbsolutePath uri, NodeResponse.Types.Message node)
        {
            return Protocol.Send(HttpMethods.POST, uri, null, node, OAuthIntegrationResponse.CreateBuilder()).Build().Message;
        }

        public OAuthIntegrationResponse.Types.Message FetchIntegrationRedirect(AbsolutePath uri, OAuthIntegrationType type, string accountId)
        {
            NodeOptions o = new NodeOptions();
            // The type goes as the enum member's name, and a null account id as an empty string.
            o.Parameters["type"] = type.ToString();
            o.Parameters["account"] = accountId ?? String.Empty;
            return Protocol.Send(HttpMethods.GET, uri, o, null, OAuthIntegrationResponse.CreateBuilder()).Build().Message;
        }
    }
}
