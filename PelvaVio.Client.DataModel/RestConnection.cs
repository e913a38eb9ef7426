/*
 * Wraps a REST node service and forwards each operation to it, turning responses into RestObject
 * wrappers where the caller needs them. Most fetch and update methods start from the same defaults
 * (no children inlined, 1000 per page, version, extended and lock properties included), then let
 * an optional callback change them before the request is sent. Cache-related calls have an effect
 * only when the service is a CachedRestService. It also writes node lists to a length-prefixed
 * byte array and reads them back, and it polls a node with growing delays until a condition
 * clears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Google.ProtocolBuffers;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.DataModel.Application;
using BelnoRen.Core;
using BelnoRen.Net.Http;
using BelnoRen.Proto;
using BelnoRen.Rest;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DataModel.Services;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.DataModel
{
    public class RestConnection : IDisposable
    {
        private static readonly PelvaVio.Core.Log.ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// The service every operation goes through; it is disposed here only when this instance
        /// also holds _dispose.
        /// </summary>
        private readonly IHttpRestService _service;

        /// <summary>
        /// Set only by the parameterless constructor, which makes it the marker for whether Dispose
        /// releases anything.
        /// </summary>
        private readonly IDisposable _dispose;

        public RestConnection(IHttpRestService svc)
        {
            _dispose = null;
            _service = svc;
        }

        public RestConnection(UserCredentials credentials)
            : this((IHttpRestService) new HttpRestService(credentials))
        {}

        public RestConnection()
        {
            CurrentLogonUser cu = new CurrentLogonUser();
            HttpRestService svc = new HttpRestService(cu.GetCredentials());
            // Keeps the service's credentials in step with the logon user, so requests made after
            // a connection change use the new credentials.
            cu.ConnectionChanged += (sender, args) => svc.UserCredentials = cu.GetCredentials();
            _dispose = cu;
            _service = svc;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Both constructors that take an argument leave this null, so for them Dispose does
            // nothing and the service is not disposed here.
            if (_dispose == null)
                return;

            // The nested usings dispose _service first, then _dispose, even if the first disposal
            // throws.
            using (_dispose)
            using (_service)
            { }
        }

        #endregion

        internal bool TryGetUserProperty(string domain, string name, out string svalue, bool useCached)
        {
            // svalue is set to null whenever the service reports no property.
            NodeResponse.Types.Message message;
            if (_service.TryGetUserProperty(domain, name, out message, useCached))
            {
                svalue = message.PropertyExProperties.Value;
                return true;
            }
            
            svalue = null;
            return false;
        }

        internal void SetUserProperty(string domain, string name, string value)
        {
            _service.SetUserProperty(domain, name, value);
        }

        /// <summary>
        /// Writes each node as a varint length followed by its bytes and ends with a single zero
        /// varint, which DeserializeArray reads as the end. Two nodes of 10 and 300 bytes give 1 +
        /// 10 + 2 + 300 + 1 bytes, because 300 needs two varint bytes. Child lists are dropped so
        /// that only the nodes themselves are stored.
        /// </summary>
        public static byte[] SerializeArray(IEnumerable<RestObject> selection)
        {
            byte[] bytes;
            using (MemoryStream mem = new MemoryStream())
            {
                CodedOutputStream output = CodedOutputStream.CreateInstance(mem);
                foreach (RestObject ro in selection)
                {
                    NodeResponse.Types.Message msg = ro.Node;
                    // Rebuilding is skipped when there are no children, which avoids a copy for
                    // leaf nodes.
                    if (msg.ChildrenCount > 0)
                        msg = msg.ToBuilder().ClearChildren().Build();
                    output.WriteRawVarint32((uint)msg.SerializedSize);
                    msg.WriteTo(output);
                }
                output.WriteRawVarint32(0);

                output.Flush();

                bytes = mem.ToArray();
            }
            return bytes;
        }

        /// <summary>
        /// Runs lazily as an iterator: nothing is read until enumeration starts, and the stream is
        /// released when enumeration ends or is disposed.
        /// </summary>
        public IEnumerable<RestObject> DeserializeArray(byte[] bytes)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                CodedInputStream codedInput = CodedInputStream.CreateInstance(stream);
                uint tag;
                while ((tag = codedInput.ReadRawVarint32()) != 0)
                {
                    int sz = (int)tag;
                    // Limits the builder to this frame's bytes so MergeFrom stops at the next
                    // length prefix instead of reading on into the following node.
                    int oldLimit = codedInput.PushLimit(sz);
                    NodeResponse.Types.Message.Builder builder = new NodeResponse.Types.Message.Builder();
                    builder.MergeFrom(codedInput);
                    yield return RestObject.CreateNode(this, builder.Build());
                    // This runs only when the consumer asks for the next item, so the limit stays
                    // in place while the yielded object is being used.
                    codedInput.PopLimit(oldLimit);
                }
            }
        }

        internal IEnumerable<NodeResponse.Types.Message> FetchChildren(
            NodeResponse.Types.Message node, bool useCached, Action<NodeOptions> options = null, Action<int> progress = null)
        {
            // Uses the children already held only when every one is present. With TotalChildren 5
            // and ChildrenCount 5 the list is returned, but with 5 and 3 a server fetch is made.
            if (node.HasTotalChildren && useCached && node.TotalChildren == node.ChildrenCount)
                return node.ChildrenList;

            NodeOptions nodeOptions = new NodeOptions
                                      {
                                          Children = 0,
                                          PerPage = 1000,
                                          IncludeVersionProperties = true,
                                          IncludeExtendedProperties = true,
                                          IncludeLockProperties = true
                                      };
            // The callback runs after the defaults are set, so it can override any of them.
            if (options != null)
                options(nodeOptions);

            return _service.FetchChildren(node, nodeOptions, progress, useCached);
        }

        internal virtual NodeResponse.Types.Message FetchItemBypassCache(AbsolutePath uri, 
            NodeOptions options = null, HttpMethods method = null, IMessage argument = null)
        {
            // The defaults apply only when no options are given; supplied options are passed on
            // unchanged, without children or paging settings.
            options = options ?? new NodeOptions
                                 {
                                     IncludeVersionProperties = true,
                                     IncludeExtendedProperties = true,
                                     IncludeLockProperties = true,
                                 };
            return _service.FetchItemBypassCache(uri, options, method, argument);
        }

        /// <summary>
        /// The callback receives the same defaults as FetchChildren; the overload below sends the
        /// caller's options unchanged.
        /// </summary>
        internal virtual NodeResponse.Types.Message FetchItem(AbsolutePath path, bool useCached, Action<NodeOptions> options = null)
        {
            NodeOptions nodeOptions = new NodeOptions
                                      {
                                          Children = 0,
                                          PerPage = 1000,
                                          IncludeVersionProperties = true,
                                          IncludeExtendedProperties = true,
                                          IncludeLockProperties = true
                                      };
            if (options != null)
                options(nodeOptions);
            return _service.FetchItem(path, nodeOptions, useCached);
        }

        internal virtual NodeResponse.Types.Message FetchItem(AbsolutePath path, NodeOptions options, bool useCached)
        {
            return _service.FetchItem(path, options, useCached);
        }

        public NavigationRoot PathRoot
        { get { return new NavigationRoot(this); } }

        public AccountingRoot AccountingRoot
        {
            get { return new AccountingRoot(this); }
        }

        public ApplicationRoot ApplicationRoot
        {
            get { return new ApplicationRoot(this); }
        }

        public NamedValue UserIdentity
        {
            get
            {
                // Keeps only the text after the last colon, so "a:b:c" gives "c", and an id
                // without a colon is used whole.
                string userId = UserInfo.Get().Id.Split(':').Last();
                return new NamedValue("core.belnoren.com", "user", userId);
            }
        }

        public FolderNode CreateFolder(string parentUri, string descendent,
            ReplaceOnConflict replaceFiles = ReplaceOnConflict.Fail)
        {
            AbsolutePath uri = new AbsolutePath(parentUri);
            // Backslashes become forward slashes, so "sub\child" is appended as "sub/child"; a
            // null or empty descendent targets the parent path itself.
            if (!String.IsNullOrEmpty(descendent))
                uri = uri.Append(descendent.Replace('\\', '/'));

            NodeResponse.Types.Message createResponse = _service.CreateFolder(uri, replaceFiles);

            RestObject createdNode = RestObject.CreateNode(this, createResponse);
            FolderNode folder = createdNode as FolderNode;
            // The folder has already been created when this throws, because the check only looks
            // at the type of the response.
            if (folder == null)
                throw new ArgumentException("Unexpected response type " + createdNode.ObjectType);

            return folder;
        }

        internal NodeResponse.Types.Message CreateFolder(
            AbsolutePath folder, ReplaceOnConflict replaceFiles, FileInfo[] files, out KeyValuePair<string, Exception>[] errors)
        {
            return _service.CreateFolder(folder, replaceFiles, files, out errors);
        }

        internal NodeResponse.Types.Message CreateFile(AbsolutePath uri, ReplaceOnConflict replaceFiles, 
            string name, string desc, DocumentProperties props = null)
        {
            return _service.CreateFile(uri, replaceFiles, name, desc, props);
        }

        internal NodeResponse.Types.Message CreateFile(AbsolutePath uri, ReplaceOnConflict replaceFiles,
            string name, string desc, DocPropertyInfo props = null)
        {
            return _service.CreateFile(uri, replaceFiles, name, desc, props == null ? null : props.Build());
        }

        internal NodeResponse.Types.Message ReplaceVersion(NodeResponse.Types.Message node, string srcFile, string md5)
        {
            return _service.ReplaceVersion(node, srcFile, md5);
        }

        internal NodeResponse.Types.Message Rename(NodeResponse.Types.Message node, string value, string desc)
        {
            return _service.Rename(node, value, desc);
        }

        internal NodeResponse.Types.Message Rename(AbsolutePath uri, string value, string desc)
        {
            return _service.Rename(uri, value, desc);
        }

        internal NodeResponse.Types.Message UpdateNode(AbsolutePath uri, ChangeNodeRequest changes, Action<NodeOptions> options = null)
        {
            NodeOptions nodeOptions = new NodeOptions
                                      {
                                          Children = 0,
                                          PerPage = 1000,
                                          IncludeVersionProperties = true,
                                          IncludeExtendedProperties = true,
                                          IncludeLockProperties = true
                                      };
            if (options != null)
                options(nodeOptions);
            return _service.UpdateNode(uri, nodeOptions, changes);
        }

        internal void DeleteNode(AbsolutePath uri)
        {
            _service.DeleteItem(uri);
        }

        internal NodeResponse.Types.Message MoveOrCopyNode(NodeResponse.Types.Message source, NodeResponse.Types.Message target, bool copy, ReplaceOnConflict replace)
        {
            // The target is treated as the destination folder: the result keeps the source's name
            // under the target's URI.
            return _service.MoveOrCopy(source, new AbsolutePath(target.Uri).Append(source.Name), copy, replace);
        }

        internal NodeResponse.Types.Message MoveOrCopyNode(AbsolutePath source, AbsolutePath target, bool copy, ReplaceOnConflict replace)
        {
            return _service.MoveOrCopy(source, target.Append(source.Last), copy, replace);
        }

        internal void ClearCache(string uri = null)
        {
            // For a service without a cache this does nothing; a null uri is passed to
            // DeepClearNode unchanged.
            CachedRestService cache = _service as CachedRestService;
            if(cache != null)
                cache.DeepClearNode(uri);
        }

        internal void NotifyDeleted(NodeResponse.Types.Message node)
        {
            CachedRestService cache = _service as CachedRestService;
            if (cache != null)
                cache.NotifyDeleted(node);
        }

        internal RestObject GetFromPath(string nodePath)
        {
            // Reads through the cache, so a node already fetched can be returned without a server
            // request.
            return RestObject.CreateNode(this, FetchItem(new AbsolutePath(nodePath), true));
        }

        /// <summary>
        /// The checks run in order: a RestObject is used as it is, a node message is wrapped, and a
        /// string that starts with "/" is fetched as a path. Any other input, or any exception
        /// thrown along the way, gives false with restObj set to null.
        /// </summary>
        public bool TryCreateObject(object nodeInfo, out RestObject restObj)
        {
            try
            {
                restObj = nodeInfo as RestObject;
                NodeResponse.Types.Message msg = nodeInfo as NodeResponse.Types.Message;
                if (msg != null)
                    restObj = RestObject.CreateNode(this, msg);

                string uri = nodeInfo as string;
                if (uri != null && uri.StartsWith("/", StringComparison.OrdinalIgnoreCase))
                    restObj = GetFromPath(uri);

                return restObj != null;
            }
            catch
            {
                restObj = null;
                return false;
            }
        }

        internal RestObject CreateEntity(string parent, CreateEntityRequest request)
        {
            NodeResponse.Types.Message message =
                _service.CreateEntity(new AbsolutePath(parent), request);

            return RestObject.CreateNode(this, message);
        }

        internal RestObject MergeEntity(string targetNodePath, string mergeNodePath)
        {
            NodeResponse.Types.Message message =
                _service.MergeEntity(new AbsolutePath(targetNodePath), new AbsolutePath(mergeNodePath));

            return RestObject.CreateNode(this, message);
        }

        public void TestConnection()
        {
            // Succeeds silently; a failed request surfaces as the exception thrown by the service,
            // since the response is not examined.
            _service.FetchItemBypassCache(new AbsolutePath("/nodes/pth"), new NodeOptions(), null, null);
        }

        /// <summary>
        /// The first fetch is not wrapped in the try block, so any error it throws reaches the
        /// caller, including a maintenance error.
        /// </summary>
        internal NodeResponse.Types.Message PollNode(AbsolutePath uri, NodeOptions options, Predicate<NodeResponse.Types.Message> doContinue, 
            TimeSpan timeout, TimeSpan interval)
        {
            DateTime start = DateTime.UtcNow;
            NodeResponse.Types.Message msg = _service.FetchItemBypassCache(uri, options, null, null);
            // Seconds for the next backoff sleep, doubled after each short sleep until it reaches
            // the interval.
            int interrupts = 1;
            while (doContinue(msg))
            {
                // Checked before each sleep, so the call can return up to one sleep plus one fetch
                // after the timeout has passed.
                if (DateTime.UtcNow - start > timeout)
                    throw new TimeoutException();

                // With a 10 second interval the sleeps are 1, 2, 4 and 8 seconds, then 10 seconds
                // each time from then on, because 16 is not below 10.
                if (interrupts < interval.TotalSeconds)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(interrupts));
                    interrupts *= 2;
                }
                else
                    Thread.Sleep(interval);
                try
                {
                    msg = _service.FetchItemBypassCache(uri, options, null, null);
                }
                catch (Exception ex)
                {
                    // A maintenance error keeps the previous message, so doContinue sees the same
                    // state again and the loop waits once more.
                    if(!ServerError.IsMaintenanceException(ex))
                        throw;
                }
            }
            return msg;
        }

        internal NodeResponse.Types.Message SetDocProperties(AbsolutePath uri, DocPropertyInfo propInfo)
        {
            return _service.UpdateProperties(uri, propInfo.Build());
        }

        internal NodeResponse.Types.Message UpdateClientEntity(AbsolutePath uri, ClientInfo changes, VerbInfo verbInfo = null)
        {
            // A null verbInfo sends no verb.
            Verb verb = verbInfo != null ? verbInfo.Build() : null;
            return _service.UpdateClientEntity(uri, changes.Build(), verb);
        }

        internal SchemaResponse.Types.Message FetchSchema(AbsolutePath uri)
        {
            return _service.FetchSchema(uri);
        }

        internal ViewResponse.Types.Message FetchView(AbsolutePath uri, ViewRequest request)
        {
            return _service.FetchView(uri, request);
        }

        internal OAuthIntegrationResponse.Types.Message SendDocument(AbsolutePath uri, NodeResponse.Types.Message node)
        {
            return _service.SendDocument(uri, node);
        }

        internal OAuthIntegrationResponse.Types.Message FetchIntegrationRedirect(AbsolutePath uri, OAuthIntegrationType type, string accountId)
        {
            return _service.FetchIntegrationRedirect(uri, type, accountId);
        }
    }
}
