/*
 * Declares the vault REST calls the data model makes. Most calls take an AbsolutePath or a node
 * message and return the affected node as a NodeResponse message. The schema, view and integration
 * calls return their own response types. The read calls take a fromCache flag per call, while
 * FetchItemBypassCache has none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelnoRen.Core;
using BelnoRen.Net.Http;
using BelnoRen.Proto;
using BelnoRen.Rest;
using Google.ProtocolBuffers;

namespace PelvaVio.Client.DataModel
{
    /// <summary>
    /// The vault's REST node API as the data model uses it, for the signed-in user: read nodes and
    /// their children, create, change, move and delete them, and the entity, view and integration
    /// requests. HttpRestService sends every call; CachedRestService (the registered service)
    /// keeps the answers in the user's local cache.
    /// </summary>
    public interface IHttpRestService : IDisposable
    {
        /// <summary>
        /// The result comes back through the bool and the out value, so a property that is not
        /// found needs no exception.
        /// </summary>
        bool TryGetUserProperty(string domain, string name, out NodeResponse.Types.Message value, bool fromCache);
        NodeResponse.Types.Message SetUserProperty(string domain, string name, string value);

        NodeResponse.Types.Message FetchItem(AbsolutePath path, NodeOptions options, bool fromCache);
        /// <summary>
        /// The HTTP method and the request message are optional and default to null, so a plain
        /// read needs neither.
        /// </summary>
        NodeResponse.Types.Message FetchItemBypassCache(AbsolutePath path, NodeOptions options, HttpMethods method = null, IMessage argument = null);
        /// <summary>
        /// Children are returned as a sequence, and the int callback reports progress while they
        /// are read.
        /// </summary>
        IEnumerable<NodeResponse.Types.Message> FetchChildren(NodeResponse.Types.Message node, NodeOptions options, Action<int> progress, bool fromCache);

        NodeResponse.Types.Message CreateFolder(AbsolutePath folder, ReplaceOnConflict replaceFiles);
        /// <summary>
        /// This overload also takes local files and returns the per-file failures in errors, each
        /// paired with a string key.
        /// </summary>
        NodeResponse.Types.Message CreateFolder(AbsolutePath folder, ReplaceOnConflict replaceFiles, FileInfo[] files, out KeyValuePair<string, Exception>[] errors);
        NodeResponse.Types.Message CreateFile(AbsolutePath folder, ReplaceOnConflict replaceFiles, string name, string desc, DocumentProperties props = null);
        NodeResponse.Types.Message ReplaceVersion(NodeResponse.Types.Message node, string srcFile, string md5 = null);

        /// <summary>
        /// The overloads of DeleteItem, Rename and MoveOrCopy name their target either by a node
        /// message or by an AbsolutePath.
        /// </summary>
        void DeleteItem(NodeResponse.Types.Message node);
        void DeleteItem(AbsolutePath path);
        NodeResponse.Types.Message UpdateNode(AbsolutePath uri, NodeOptions opts, ChangeNodeRequest changes);
        NodeResponse.Types.Message Rename(NodeResponse.Types.Message node, string newName, string newDesc = null);
        NodeResponse.Types.Message Rename(AbsolutePath uri, string newName, string newDesc = null);
        NodeResponse.Types.Message UpdateProperties(AbsolutePath uri, DocumentProperties props);
        NodeResponse.Types.Message MoveOrCopy(NodeResponse.Types.Message node, AbsolutePath target, bool copy, ReplaceOnConflict replace);
        NodeResponse.Types.Message MoveOrCopy(AbsolutePath source, AbsolutePath target, bool copy, ReplaceOnConflict replace);

        NodeResponse.Types.Message CreateEntity(AbsolutePath parent, CreateEntityRequest request);
        NodeResponse.Types.Message MergeEntity(AbsolutePath targetNode, AbsolutePath mergeNode);
        /// <summary>
        /// The verb is optional and defaults to null.
        /// </summary>
        NodeResponse.Types.Message UpdateClientEntity(AbsolutePath uri, BelnoRen.Proto.Client clientInfo, Verb verb = null);

        SchemaResponse.Types.Message FetchSchema(AbsolutePath uri);
        ViewResponse.Types.Message FetchView(AbsolutePath uri, ViewRequest request);
        OAuthIntegrationResponse.Types.Message SendDocument(AbsolutePath uri, NodeResponse.Types.Message node);
        OAuthIntegrationResponse.Types.Message FetchIntegrationRedirect(AbsolutePath uri, OAuthIntegrationType type, string accountId);
    }
}
