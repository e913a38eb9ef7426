/*
 * Wraps an HTTP REST node service with a local key-value cache so node lookups and child listings
 * can be answered without a server round trip. Each cached node has two records: its Uri maps to
 * the UTF-8 bytes of its uuid, and the uuid maps to a serialized CacheEntry. That entry holds the
 * node (built with the user's crypto key and read back through Decrypt), the uuids of its children
 * and a Modified flag. Reads go path to uuid to entry and trust only unmodified entries with
 * complete child lists; any miss or error falls through to the wrapped service, whose result is
 * then cached. Mutating calls and broker events for uploads, object changes and entity changes
 * forward or patch and clear the affected keys, and the Cache property opens the store lazily: a
 * B+ tree file when the credentials can connect, an in-memory LurchTable otherwise.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BelnoRen.Core;
using BelnoRen.Net.Http;
using Google.ProtocolBuffers;
using BelnoRen.Proto;
using BelnoRen.Rest;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.DataModel.Events;
using PelvaVio.Client.DataModel.Protos;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using CSharpTest.Net.Serialization;
using CSharpTest.Net.Synchronization;
using CSharpTest.Net.Collections;
using System.Security.Cryptography;
using System.Text;

namespace PelvaVio.Client.DataModel.Services
{
    /// <summary>
    /// Caching implementation of IHttpRestService handed out through the service manager. Every
    /// node it caches is keyed by its VersionExProperties uuid, so results without one are given a
    /// pseudo uuid by EnsureUUID before they are cached.
    /// </summary>
    [ServiceImplementation(ServiceLocation.ClientOnly, ServiceConfiguration.LocalhostSingleton, typeof(IHttpRestService))]
    internal class CachedRestService : IHttpRestService, IDisposable
    {
        static readonly PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();
        /// <summary>
        /// Guards opening, swapping and closing of _cache. Cache, CloseCache, CommitCache and
        /// ClearCache all take it, and because Monitor locks are reentrant, Cache can call
        /// CloseCache while already holding it.
        /// </summary>
        private readonly object _cacheOpenSync;
        /// <summary>
        /// Wrapped service that does the real HTTP work. Its credentials are kept equal to
        /// _credentials, and Cache locks on it while reading the credentials.
        /// </summary>
        private readonly HttpRestService _service;
        private UserCredentials _credentials;
        /// <summary>
        /// File path the current store was opened for, or null while the in-memory table is in use.
        /// Cache compares it with the path derived from the current credentials to notice a user or
        /// connection change and reopen.
        /// </summary>
        private string _cacheOpenPath;
        /// <summary>
        /// Holds both the path-to-uuid and the uuid-to-entry records. It is null until first
        /// accessed through Cache, and CloseCache sets it back to null so the next access reopens
        /// it.
        /// </summary>
        private IConcurrentDictionary<string, byte[]> _cache;

        public CachedRestService()
        {
            _cacheOpenPath = null;
            _cacheOpenSync = new object();
            _cache = null;
            _credentials = UserCredentials.None;

            // The wrapped service must exist before ChangeConnection runs, because
            // ChangeConnection pushes the updated credentials into it.
            _service = new HttpRestService(_credentials);
            
            // Registering with the broker routes the ConnectionChanged, UploadComplete and change
            // events to the EventSubscription methods below; Dispose unregisters.
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            // Applies the current connection immediately, so the credentials, and with them the
            // store chosen by Cache, match it before any event arrives.
            ChangeConnection(ServiceManager.Get<IConnectionManager>().ConnectionDetails);
        }

        /// <summary>
        /// Because of Conditional, calls to this method are removed unless VERBOSE is defined where
        /// they are compiled, so the formatting cost disappears in normal builds.
        /// </summary>
        [Conditional("VERBOSE")]
        static public void DebugWrite(string msg, params object[] args)
        {
            Trace.WriteLine(string.Format(msg, args), "Rest Cache");
        }

        public void Dispose()
        {
            // Commits and releases a file-backed store before unsubscribing; an in-memory table is
            // left as it is.
            CloseCache();
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        public UserCredentials UserCredentials
        {
            get { return _credentials; }
            // Keeps the wrapped service on the same credentials. The next Cache access switches
            // stores if the new credentials map to a different cache folder or can no longer
            // connect.
            set 
            { 
                _credentials = value;
                _service.UserCredentials = value;
            }
        }

        /// <summary>
        /// Replaces the credentials through ChangeConnection, which can move Cache to a different
        /// store on its next access.
        /// </summary>
        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args) { ChangeConnection(args.Data); }

        [EventSubscription("event://PelvaVio/UploadComplete")]
        protected void OnUploadComplete(object sender, UploadCompleteEventArgs args) 
        {
            try
            {
                // Uploads are not reflected in the cache while the credentials cannot connect.
                if (!_credentials.CanConnect)
                    return; 

                ITransferInfo info = args.Data.Information;
                // Only transfers that carry a node message are handled; any other NodeInfo value
                // is skipped.
                NodeResponse.Types.Message node = info.NodeInfo as NodeResponse.Types.Message;
                if (node == null)
                    return; //Not a child, just skip

                // Path keys come from message.Uri, so the node is rebuilt with its Uri set to the
                // DAV Uri. The parent lookup below also uses the DAV path, and the two keys then
                // agree.
                if (node.Uri != node.DavUri)
                    node = node.ToBuilder().SetUri(node.DavUri).Build();

                AbsolutePath uri = new AbsolutePath(node.DavUri);
                AbsolutePath parent = uri.Parent;

                // A failed or unfinished transfer, or a node without file and version properties,
                // is not recorded as a child: the whole parent subtree is dropped so it reloads
                // later. Otherwise the child uuid is added to the parent's list and the node
                // itself is cached.
                if (args.Data.Information.State != TransferStatusStates.Completed || !node.HasFileExProperties || !node.HasVersionExProperties)
                    DeepClearNode(parent.ToString());
                else
                    CacheAppendChild(parent, node);
            }
            catch (Exception ex) { Logger.Warn(ex); }
        }

        /// <summary>
        /// Commits and disposes a B+ tree store and clears _cache so the next Cache access reopens
        /// one. With a null _cache, the using block disposes nothing and the field simply stays
        /// null.
        /// </summary>
        private void CloseCache()
        {
            lock (_cacheOpenSync)
            {
                // The in-memory table has no file to flush, and _cache stays set; Cache overwrites
                // it right after calling this.
                if (_cache is LurchTable<string, byte[]>) //Doesn't need to be closed
                    return;

                // Commit runs before Dispose at the end of the using block, so pending changes
                // reach the file before it is released.
                using (IConcurrentDictionary<string, byte[]> cache = _cache)
                {
                    BPlusTree<string, byte[]> tree = cache as BPlusTree<string, byte[]>;
                    if (tree != null) 
                        tree.Commit();

                    _cache = null; 
                }
            }
        }
        /// <summary>
        /// Flushes pending B+ tree changes to disk without closing the store, and does nothing for
        /// the in-memory table. FetchChildren calls it after caching large listings.
        /// </summary>
        private void CommitCache()
        {
            lock (_cacheOpenSync)
            {
                BPlusTree<string, byte[]> tree = _cache as BPlusTree<string, byte[]>;
                if (tree != null)
                    tree.Commit();
            }
        }

        /// <summary>
        /// Derives new credentials for the connection and pushes them into the wrapped service. If
        /// deriving them throws, the error is logged and the previous credentials stay in place.
        /// </summary>
        private void ChangeConnection(ConnectionDetails data)
        {
            try
            {
                _credentials = _credentials.ChangeConnection(data);
                _service.UserCredentials = _credentials;
            }
            catch (Exception ex) { Logger.Warn(ex); }
        }


        /// <summary>
        /// Returns the store for the current credentials, opening it on demand. Connectable
        /// credentials map to cache.bdb in the user's cache folder; otherwise the path is null and
        /// an in-memory table is used. A store is reopened when _cache is null or the path differs
        /// from _cacheOpenPath ignoring case. For example, after a user switch the old file is
        /// committed and closed, and the new user's file is opened before the value is returned.
        /// </summary>
        IConcurrentDictionary<string, byte[]> Cache
        {
            get 
            {
                string path = null;
                // Only this read takes the service lock, and it is released before _cacheOpenSync
                // is taken.
                lock(_service)
                    if (_credentials.CanConnect)
                        path = Path.Combine(_credentials.UserCacheFolder, "cache.bdb");

                lock (_cacheOpenSync)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(_cacheOpenPath, path) || _cache == null)
                    {
                        CloseCache();
                        if (path == null)
                            _cache = new LurchTable<string, byte[]>(255);
                        else
                            _cache = OpenDB(path);
                        
                        // Recorded only after a successful open, so if OpenDB throws, the path
                        // still differs and the next access retries.
                        _cacheOpenPath = path;
                    }

                    return _cache;
                }
            }
        }

        /// <summary>
        /// Opens or creates the B+ tree file at path with case-insensitive ordinal keys, so path
        /// and uuid lookups ignore case and DeepClearNode can scan one sorted range per prefix. Key
        /// and value serializers get separate size arguments. If opening throws, the file is
        /// recreated and the log truncated, discarding all cached data instead of failing the
        /// caller.
        /// </summary>
        private IConcurrentDictionary<string, byte[]> OpenDB(string path)
        {
            BPlusTree<string, byte[]>.OptionsV2 opts = new BPlusTree<string, byte[]>.OptionsV2(
                                                           new LimitedSerializer(8192),
                                                           new LimitedSerializer(0x182000),
                                                           StringComparer.OrdinalIgnoreCase);

            //Recommended options.
            opts.BTreeOrder = 16;
            opts.CacheKeepAliveTimeout = 60000;
            opts.CacheKeepAliveMinimumHistory = 1024;
            opts.CacheKeepAliveMaximumHistory = 8192;
            opts.CachePolicy = CachePolicy.Recent;
            // A transaction log left by an earlier run is replayed and committed when the file
            // opens, so its recorded writes are kept.
            opts.ExistingLogAction = ExistingLogAction.ReplayAndCommit;
            opts.CallLevelLock = new ReaderWriterLocking();
            opts.FileBlockSize = 16384; // default
            opts.StoragePerformance = StoragePerformance.Fastest;
            opts.CreateFile = CreatePolicy.IfNeeded;

            //Customized settings
            opts.FileName = path;
            // 10 * 1024 * 1024 = 10,485,760 bytes, which caps the transaction log regardless of
            // how much is written between commits.
            opts.TransactionLogLimit = 10 * 1024 * 1024; // only 10 megs of logs no matter what
            opts.MaximumChildNodes = 255; // default
            opts.MinimumChildNodes = 16; // default
            opts.MaximumValueNodes = 18; // default
            opts.MinimumValueNodes = 6; // default

            try
            {
                return new BPlusTree<string, byte[]>(opts);
            }
            catch
            {
                //Opening the file failed, start over with a new cache file
                opts.CreateFile = CreatePolicy.Always;
                // Truncate drops the old log so its entries are not replayed into the fresh file.
                opts.ExistingLogAction = ExistingLogAction.Truncate; 
                return new BPlusTree<string, byte[]>(opts);
            }
        }


        /// <summary>
        /// Applies change notifications to cached entries keyed by uuid. TryUpdate only rewrites an
        /// entry that is already cached, so changes to uncached entries are ignored. AddChild and
        /// RemoveChild patch the parent's child uuid list, and RemoveChild also drops the removed
        /// child's subtree by its cached Uri. Modified flags the entry, after which
        /// TryFetchCacheItem, FromCacheById and TryFetchCachedChildren refuse it and reads go back
        /// to the server.
        /// </summary>
        [EventSubscription("event://PelvaVio/RestObjectChangedEvent")]
        public void OnRestObjectChanges(object sender, RestObjectChangedEventArgs args)
        {
            // Declared outside the loop so one delegate serves every Modified change; it captures
            // only the instance, not the current change.
            KeyValueUpdate<string, byte[]> modified = null;

            foreach(RestObjectChange change in args)
            { 
                KeyValueUpdate<string, byte[]> update;
                KeyValueUpdate<string, byte[]> remove;

                // The add and remove delegates capture the current change. They are reset on each
                // pass so ?? builds a fresh delegate for this change instead of reusing one bound
                // to an earlier child.
                update = remove = null;

                switch(change.Type)
                {
                    case RestObjectChangeType.AddChild:
                        Cache.TryUpdate(change.UniqueId.UID, update ?? (update = delegate(string key, byte[] original)
                        {
                            return CacheEntry.Actions.AddOrReplaceChild(original, change.UniqueIdChild.UID, _credentials.UserCryptoKey).ToByteArray();
                        }));
                        break;
                    case RestObjectChangeType.RemoveChild:
                        Cache.TryUpdate(change.UniqueId.UID, remove ?? (remove = delegate(string key, byte[] original)
                        {
                            return CacheEntry.Actions.RemoveChild(original, change.UniqueIdChild.UID, _credentials.UserCryptoKey).ToByteArray();
                        }));
                        NodeResponse.Types.Message cachedNode;
                        // FromCacheById returns false for a missing or Modified child, and in that
                        // case its subtree is left as it is.
                        if(FromCacheById(change.UniqueIdChild.UID, out cachedNode))
                            DeepClearNode(cachedNode.Uri);

                        break;
                    case RestObjectChangeType.Modified:
                        Cache.TryUpdate(change.UniqueId.UID, modified ?? (modified = delegate(string key, byte[] original)
                        {
                            return CacheEntry.Actions.SetModified(original, true, _credentials.UserCryptoKey).ToByteArray();
                        }));
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors client entity changes into the cached parent entry, found by the parent node's
        /// uuid. Create adds the child uuid. Delete removes it and clears the child's subtree when
        /// the child is cached and unmodified. Modify flags the parent entry so its next cached
        /// read falls through to the server. Nothing happens if the parent entry is not cached.
        /// </summary>
        [EventSubscription("event://PelvaVio/ClientEntityChangedEvent")]
        public void OnClientEntityChange(object sender, ClientEntityChangedEventArgs args)
        {
            string parent_uuid = args.Client.GetParent().Node.VersionExProperties.Uuid;
            string child_uuid = args.Client.Node.VersionExProperties.Uuid;

            NodeResponse.Types.Message cachedNode;
            KeyValueUpdate<string, byte[]> mod = null;
            KeyValueUpdate<string, byte[]> remove = null;
            KeyValueUpdate<string, byte[]> update = null;

            switch (args.Type)
            {
                case ClientEntityChangeType.Create:
                    Cache.TryUpdate(parent_uuid, mod ?? (mod = delegate(string key, byte[] original)
                    {
                        return CacheEntry.Actions.AddOrReplaceChild(original, child_uuid, _credentials.UserCryptoKey).ToByteArray();
                    }));
                    break;
                case ClientEntityChangeType.Delete:
                    Cache.TryUpdate(parent_uuid, remove ?? (remove = delegate(string key, byte[] original)
                    {
                        return CacheEntry.Actions.RemoveChild(original, child_uuid, _credentials.UserCryptoKey).ToByteArray();
                    }));

                    if (FromCacheById(child_uuid, out cachedNode))
                        DeepClearNode(cachedNode.Uri);
                    break;
                case ClientEntityChangeType.Modify:
                    Cache.TryUpdate(parent_uuid, update ?? (update = delegate(string key, byte[] original)
                    {
                        return CacheEntry.Actions.SetModified(original, true, _credentials.UserCryptoKey).ToByteArray();
                    }));
                    break;
            }
        }

        /// <summary>
        /// Returns the message unchanged when it has a uuid. Otherwise the uuid is the Base64 SHA-1
        /// of the UTF-8 Uri, so the same Uri always yields the same key; the 20-byte hash becomes a
        /// 28-character string ending in '='. Every caching path needs this, because messages
        /// without a uuid are skipped.
        /// </summary>
        NodeResponse.Types.Message EnsureUUID(NodeResponse.Types.Message message)
        {
            if (!message.VersionExProperties.HasUuid)
            {
                //Generate a pseudo uuid if there isn't one already (I.E. for a local file)
                string pseudo = Convert.ToBase64String(new SHA1Managed().ComputeHash(Encoding.UTF8.GetBytes(message.Uri)));

                message = message.ToBuilder().SetVersionExProperties(
                            message.VersionExProperties.ToBuilder().SetUuid(pseudo)
                          ).Build();
            }

            return message;
        }

        /// <summary>
        /// Sets extended and version properties on options before fetching, because the uuid used
        /// as the cache key lives in the version properties. The wrapped fetch is called with
        /// fromCache false.
        /// </summary>
        NodeResponse.Types.Message InternalFetch(AbsolutePath path, NodeOptions options)
        {
            options.IncludeExtendedProperties = true;  // so that we can cache
            options.IncludeVersionProperties = true;

            NodeResponse.Types.Message message = EnsureUUID(_service.FetchItem(path, options, false));
            
            return message;
        }

        /// <summary>
        /// Replaces the parent's cached child list with the uuids of listIn and caches each child,
        /// recursing into any child that carries children. The parent must already have an entry,
        /// since TryUpdate does nothing otherwise; CacheMessage writes that entry first. The list
        /// is materialized once so the delegate and the loop see the same uuids, including pseudo
        /// uuids from EnsureUUID.
        /// </summary>
        void CacheChildren(NodeResponse.Types.Message node, IEnumerable<NodeResponse.Types.Message> listIn)
        {
            if (!node.VersionExProperties.HasUuid)
                return; //Nothing to use as a key, can't cache

            NodeResponse.Types.Message[] list = listIn.Select(EnsureUUID).ToArray();

            Cache.TryUpdate(node.VersionExProperties.Uuid, delegate(string key, byte[] original)
            {
                return CacheEntry.Actions.SetChildren(original, list, _credentials.UserCryptoKey).ToByteArray();
            });

            foreach (NodeResponse.Types.Message child in list)
                CacheMessage(child, child.ChildrenCount > 0);
        }

        /// <summary>
        /// Adds child to its parent's cached child list and caches the child itself. The parent is
        /// found through its path key, whose value is the parent's uuid; if the parent is not
        /// cached, only the child's records are written.
        /// </summary>
        void CacheAppendChild(AbsolutePath parent, NodeResponse.Types.Message child)
        {
            byte[] data;
            KeyValueUpdate<string, byte[]> apply = null;

            if (!child.VersionExProperties.HasUuid)
                return; //Nothing to use as a key, can't cache

            if (Cache.TryGetValue(parent.ToString(), out data))
            {
                Cache.TryUpdate(Encoding.UTF8.GetString(data), apply ?? (apply = delegate(string key, byte[] original)
                {
                    return CacheEntry.Actions.AddOrReplaceChild(original, child.VersionExProperties.Uuid, _credentials.UserCryptoKey).ToByteArray();
                }));
            }

            CacheMessage(child, false);
        }

        /// <summary>
        /// Counterpart of CacheAppendChild. It removes the child uuid from the parent's list when
        /// the parent path is cached, then clears every key under the child's Uri. A child without
        /// a uuid returns before anything is removed.
        /// </summary>
        void CacheRemoveChild(AbsolutePath parent, NodeResponse.Types.Message child)
        {
            byte[] data;
            KeyValueUpdate<string, byte[]> apply = null;

            if (!child.VersionExProperties.HasUuid)
                return; //Nothing to use as a key, can't cache

            if (Cache.TryGetValue(parent.ToString(), out data))
            {
                Cache.TryUpdate(Encoding.UTF8.GetString(data), apply ?? (apply = delegate(string key, byte[] original)
                {
                    return CacheEntry.Actions.RemoveChild(original, child.VersionExProperties.Uuid, _credentials.UserCryptoKey).ToByteArray();
                }));
            }
            DeepClearNode(child.Uri);
        }

        /// <summary>
        /// Writes both records for one node: Uri to uuid bytes, then the uuid entry, created from
        /// the message or merged into an existing entry through UpdateMessage. Children are cached
        /// only when requested and only when the message holds its full list. For example,
        /// TotalChildren 3 with 3 children is cached, while TotalChildren 50 with 20 returned is
        /// not, so a partial list is never stored as complete. Exceptions are swallowed, so caching
        /// never fails the caller.
        /// </summary>
        void CacheMessage(NodeResponse.Types.Message message, bool addChildren)
        {
            try
            {
                if (!message.VersionExProperties.HasUuid)
                    return; //Nothing to use as a key, can't cache

                Cache[message.Uri] = Encoding.UTF8.GetBytes(message.VersionExProperties.Uuid);
                Cache.AddOrUpdate(message.VersionExProperties.Uuid, delegate(string key)
                {
                    return CacheEntry.FromMessage(message, _credentials.UserCryptoKey).ToByteArray();
                }, delegate(string key, byte[] val)
                {
                    return CacheEntry.Actions.UpdateMessage(val, message, _credentials.UserCryptoKey).ToByteArray();
                });

                if (addChildren && message.HasTotalChildren && message.TotalChildren == message.ChildrenCount)
                    CacheChildren(message, message.ChildrenList);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Rebuilds entry's children from the cache, all or nothing. It fails when the parent's
        /// TotalChildren differs from the cached child count, when any child uuid is missing, or
        /// when any child is Modified; callers then ignore the partly filled result. Stored
        /// children are stripped, and grandchildren are attached only while depth is above 0. With
        /// depth 1, children get their own children and those get none. If a grandchild lookup
        /// fails, that child is still returned, just without children.
        /// </summary>
        bool TryFetchCachedChildren(CacheEntry entry, int depth, out IList<NodeResponse.Types.Message> result)
        {
            result = new List<NodeResponse.Types.Message>();
            NodeResponse.Types.Message parent = entry.Decrypt(_credentials.UserCryptoKey);

            if (!parent.HasTotalChildren || parent.TotalChildren != entry.ChildrenCount)
                return false;

            byte[] data;
            foreach (string child in entry.ChildrenList)
            {
                if (!Cache.TryGetValue(child, out data))
                    return false;

                CacheEntry childEntry = CacheEntry.ParseFrom(data);
                if (childEntry.Modified)
                    return false;

                NodeResponse.Types.Message.Builder message = childEntry.Decrypt(_credentials.UserCryptoKey).ToBuilder();
                message.ClearChildren().ClearTotalChildren();
                IList<NodeResponse.Types.Message> grandChildren;
                if (depth > 0 && TryFetchCachedChildren(childEntry, depth - 1, out grandChildren))
                    message.AddRangeChildren(grandChildren);

                result.Add(message.Build());
            }
            return true;
        }


        /// <summary>
        /// Removes path's record and every record whose key starts with path, plus the record keyed
        /// by each removed value read as UTF-8, which for a path key is the node's uuid entry. Keys
        /// are sorted with the same case-insensitive comparer, so matches form one contiguous run
        /// and scanning from path to the first non-match finds them all. A null or empty path
        /// clears the whole tree. Only the B+ tree store is touched, and errors are ignored.
        /// </summary>
        internal void DeepClearNode(string path)
        {
            try
            {
                BPlusTree<string, byte[]> tree = Cache as BPlusTree<string, byte[]>;
                if (tree != null)
                {
                    if (string.IsNullOrEmpty(path)) // clear everything
                        tree.Clear();
                    else
                    {
                        // Matches are copied into an array first, so the tree is not modified
                        // while it is being enumerated.
                        KeyValuePair<string, byte[]>[] clear = tree.EnumerateFrom(path).TakeWhile(kv => kv.Key.StartsWith(path, StringComparison.OrdinalIgnoreCase)).ToArray();

                        foreach (KeyValuePair<string, byte[]> item in clear)
                        {
                            tree.Remove(item.Key);
                            tree.Remove(Encoding.UTF8.GetString(item.Value));
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// User properties are cached like nodes under
        /// /nodes/user-property/&lt;domain&gt;/&lt;name&gt;. A cached copy is used only when it is
        /// unmodified, its Uri matches and it holds a value. Otherwise the wrapped service is asked
        /// with fromCache false, and a successful result is given a uuid and cached.
        /// </summary>
        public bool TryGetUserProperty(string domain, string name, out NodeResponse.Types.Message value, bool fromCache)
        {
            if (String.IsNullOrEmpty(domain)) { throw new ArgumentNullException("domain"); }
            if (String.IsNullOrEmpty(name)) { throw new ArgumentNullException("name"); }

            AbsolutePath path = new AbsolutePath("/nodes/user-property").Append(domain).Append(name);

            CacheEntry entry;
            NodeResponse.Types.Message cached;
            if (fromCache && TryFetchCacheItem(path, out entry, out cached) && cached.PropertyExProperties.HasValue)
            {
                value = cached;
                return true;
            }

            if (!_service.TryGetUserProperty(domain, name, out value, false))
                return false;

            value = EnsureUUID(value);
            CacheMessage(value, false);
            return true;
        }

        /// <summary>
        /// Writes through to the server, then caches the returned message under its own Uri and
        /// uuid.
        /// </summary>
        public NodeResponse.Types.Message SetUserProperty(string domain, string name, string value)
        {
            NodeResponse.Types.Message result = _service.SetUserProperty(domain, name, value);
            result = EnsureUUID(result);
            CacheMessage(result, false);
            return result;
        }

        /// <summary>
        /// Empties the current store. If that throws, the error is logged, the store is closed and
        /// its file deleted, and the next Cache access starts from a new file because _cache is
        /// then null. Failures during that recovery are ignored.
        /// </summary>
        public void ClearCache()
        {
            try { Cache.Clear(); }
            catch (Exception ex) 
            {
                Logger.Warn(ex);
                try
                {
                    lock (_cacheOpenSync)
                    {
                        CloseCache();
                        if (File.Exists(_cacheOpenPath))
                            File.Delete(_cacheOpenPath);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Looks up an entry directly by uuid. msg is set whenever the entry exists, even when it
        /// is Modified, but the result is true only for an unmodified entry, so callers use msg
        /// only on true.
        /// </summary>
        public bool FromCacheById(string uuid, out NodeResponse.Types.Message msg)
        {
            byte[] data;
            if (Cache.TryGetValue(uuid, out data))
            {
                CacheEntry entry = CacheEntry.ParseFrom(data);
                msg = entry.Decrypt(_credentials.UserCryptoKey);
                return !entry.Modified;
            }

            msg = null;
            return false;
        }

        /// <summary>
        /// Pass-through: results are neither read from nor written to this cache.
        /// </summary>
        public NodeResponse.Types.Message FetchItemBypassCache(AbsolutePath path, NodeOptions options, HttpMethods method = null, IMessage argument = null) { return _service.FetchItemBypassCache(path, options, method, argument); }

        /// <summary>
        /// Resolves path to uuid and uuid to entry, then requires the decrypted node's Uri to equal
        /// the path, because a path key can still point at a uuid whose node now has another Uri.
        /// This check is case-sensitive although key lookups ignore case, so a path that differs
        /// only in case counts as a miss. On a match both outputs are set, but true is returned
        /// only for an unmodified entry. Errors are logged and reported as false with null outputs.
        /// </summary>
        bool TryFetchCacheItem(AbsolutePath path, out CacheEntry entry, out NodeResponse.Types.Message node)
        {
            try
            {
                byte[] data;
                if (Cache.TryGetValue(path.ToString(), out data) && //path -> uuid
                    Cache.TryGetValue(Encoding.UTF8.GetString(data), out data)) //uuid -> entry
                {
                    CacheEntry cachedEntry = CacheEntry.ParseFrom(data);
                    NodeResponse.Types.Message cachedNode = cachedEntry.Decrypt(_credentials.UserCryptoKey);

                    if (cachedNode.Uri == path.ToString()) // is the path to the uuid right
                    {
                        node = cachedNode;
                        entry = cachedEntry;
                        return !cachedEntry.Modified;
                    }
                }
            }
            catch (Exception eX) { Logger.Warn(eX); }

            node = null;
            entry = null;
            return false;
        }

        /// <summary>
        /// With fromCache, a valid cached node is returned at once if no children are wanted.
        /// Otherwise it is returned only when its full child list can be rebuilt to
        /// options.Children levels; for example, Children 2 rebuilds children and grandchildren.
        /// Any miss or error falls through to a server fetch whose result is cached, with children
        /// only when they were requested.
        /// </summary>
        public NodeResponse.Types.Message FetchItem(AbsolutePath path, NodeOptions options, bool fromCache)
        {
            // A forced refresh of a listing first drops the cached subtree, so stale children and
            // path keys under this node do not outlive the fresh result.
            if (!fromCache && options.Children > 0)
                DeepClearNode(path.ToString());

            CacheEntry entry;
            NodeResponse.Types.Message node;
            IList<NodeResponse.Types.Message> temp;
            try
            {
                if (fromCache && TryFetchCacheItem(path, out entry, out node))
                {
                    if (options.Children <= 0)
                        return node;

                    if (node.HasTotalChildren && entry.ChildrenCount == node.TotalChildren &&
                        TryFetchCachedChildren(entry, options.Children-1, out temp))
                    {
                        node = node.ToBuilder().AddRangeChildren(temp).Build();
                        return node;
                    }
                }
            }
            catch (Exception) { } //fall thru to actually fetch it

            NodeResponse.Types.Message result = InternalFetch(path, options);

            try
            {
                CacheMessage(result, options.Children > 0);
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Iterator: nothing runs until the caller enumerates. When the node's uuid entry holds a
        /// complete, unmodified child list, it is replayed from the cache; otherwise the whole
        /// level is fetched from the wrapped service and each item is cached as it is yielded. The
        /// parent's child list is written only after the last item, so a caller that stops early
        /// leaves that list untouched.
        /// </summary>
        public IEnumerable<NodeResponse.Types.Message> FetchChildren(NodeResponse.Types.Message node, NodeOptions options, Action<int> progress, bool fromCache)
        {
            KeyValueUpdate<string, byte[]> updateCache = null;

            CacheEntry entry = null;
            byte[] data;

            IList<NodeResponse.Types.Message> list = null;
            try
            {
                //This call may come from the "top", so at this level we may want to ignore the incoming node and just pull the
                //cached copy since we may have valid children at this level
                if (fromCache && node.VersionExProperties.HasUuid && Cache.TryGetValue(node.VersionExProperties.Uuid, out data))
                {
                    entry = CacheEntry.ParseFrom(data);
                    // Depth is options.Children-1 because this level's children are the items
                    // returned; Children 1 returns them with no grandchildren.
                    if (!TryFetchCachedChildren(entry, options.Children-1, out list))
                        list = null; // we couldn't use the full cache
                }
            }
            catch (Exception) { list = null;  } //fall thru to actually fetch it

            if (list != null)
                foreach (NodeResponse.Types.Message item in list)
                    yield return item;

            else
            {
                //We're in all or nothing mode, so if we don't get a cache hit, fetch the whole downstream 
                //passing in this node so that we don't request this node again
                list = new List<NodeResponse.Types.Message>();
                if (!fromCache)
                    node = node.ToBuilder().ClearChildren().ClearTotalChildren().Build();

                foreach (NodeResponse.Types.Message item in _service.FetchChildren(node, options, progress, false))
                {
                    NodeResponse.Types.Message msg = EnsureUUID(item);
                    list.Add(msg);

                    try { CacheMessage(msg, msg.ChildrenCount > 0); }
                    catch {}//Don't let the caching mess up your result, user should NEVER see a cache error
                    yield return msg;
                }

                try
                {
                    // after the deep fetch was finished, and after the CacheChildren updated its key
                    Cache.TryUpdate(node.VersionExProperties.Uuid, updateCache ?? (updateCache = delegate(string key, byte[] original)
                    {
                        return CacheEntry.Actions.SetChildren(original, list, _credentials.UserCryptoKey).ToByteArray();
                    }));

                    // Listings of 1000 or more items are committed to disk right away instead of
                    // waiting for a later commit.
                    if (list.Count >= 1000)
                        CommitCache();
                }
                catch (Exception) { }
            }
        }


        /// <summary>
        /// If the folder is already cached and unmodified, its cached node is returned without
        /// calling the server. Otherwise the folder is created, and the result and its direct
        /// children are cached without deeper levels; caching errors never reach the caller.
        /// </summary>
        public NodeResponse.Types.Message CreateFolder(AbsolutePath folder, ReplaceOnConflict replaceFiles)
        {
            CacheEntry entry;
            NodeResponse.Types.Message node; 
            try { if (TryFetchCacheItem(folder, out entry, out node)) return node; }
            catch (Exception) { } //fall thru to actually fetch it

            NodeResponse.Types.Message result = _service.CreateFolder(folder, replaceFiles);

            try 
            {
                CacheMessage(result, false);
                foreach (NodeResponse.Types.Message child in result.ChildrenList)
                    CacheMessage(child, false);
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Unlike the overload without files, this always calls the server; errors is filled by the
        /// wrapped service. The result and its listed children are then cached.
        /// </summary>
        public NodeResponse.Types.Message CreateFolder(AbsolutePath folder, ReplaceOnConflict replaceFiles, FileInfo[] files, out KeyValuePair<string, Exception>[] errors)
        {
            NodeResponse.Types.Message result = _service.CreateFolder(folder, replaceFiles, files, out errors);

            try 
            {
                CacheMessage(result, false);
                foreach (NodeResponse.Types.Message child in result.ChildrenList)
                    CacheMessage(child, false);
            }
            catch { }

            return result;
        }

        /// <summary>
        /// The new file is added to the folder's child list only when the folder's path is cached.
        /// The result is not passed through EnsureUUID, so a result without a uuid is not cached at
        /// all.
        /// </summary>
        public NodeResponse.Types.Message CreateFile(AbsolutePath folder, ReplaceOnConflict replaceFiles, string name, string desc, DocumentProperties props=null)
        {
            NodeResponse.Types.Message result = _service.CreateFile(folder, replaceFiles, name, desc, props);

            try
            {
                byte[] data;
                if(Cache.TryGetValue(folder.ToString(), out data))
                    CacheAppendChild(folder, result);
            }
            catch (Exception) { }

            CacheMessage(result, false);
            return result;
        }

        /// <summary>
        /// With the B+ tree store, clearing removes the node's uuid entry while the parent's list
        /// still names that uuid. TryFetchCachedChildren then fails on the missing entry, so the
        /// next cached listing of the parent goes to the server.
        /// </summary>
        public void DeleteItem(NodeResponse.Types.Message node)
        {
            _service.DeleteItem(node);
            DeepClearNode(node.Uri);
        }

        /// <summary>
        /// After the server delete, a cached and unmodified node is removed from its parent's child
        /// list, which also clears its subtree. The final DeepClearNode covers a node that was not
        /// found or was Modified. Cache errors are only logged, since the server delete has already
        /// happened.
        /// </summary>
        public void DeleteItem(AbsolutePath path)
        {
            _service.DeleteItem(path);

            try
            {

                CacheEntry entry;
                NodeResponse.Types.Message node;
                if (TryFetchCacheItem(path, out entry, out node))
                    CacheRemoveChild(path.Parent, node);
            }
            catch (Exception e)
            {
                Logger.Warn("DeleteItem error: {0}", e);
            }

            DeepClearNode(path.ToString());
        }
        /// <summary>
        /// The server result replaces the cached node: CacheMessage merges it into the existing
        /// uuid entry through UpdateMessage and rewrites its path key.
        /// </summary>
        public NodeResponse.Types.Message UpdateNode(AbsolutePath uri, NodeOptions opts, ChangeNodeRequest changes)
        {
            NodeResponse.Types.Message result = EnsureUUID(_service.UpdateNode(uri, opts, changes));
            CacheMessage(result, false);
            return result;
        }

        /// <summary>
        /// The old subtree is cleared before the server call so no path keys under the old name
        /// remain. The renamed node is then cached under its new Uri without children.
        /// </summary>
        public NodeResponse.Types.Message Rename(NodeResponse.Types.Message node, string newName, string newDesc = null)
        {
            DeepClearNode(node.Uri);
            NodeResponse.Types.Message result = EnsureUUID(_service.Rename(node, newName, newDesc));
            CacheMessage(result, false);
            return result;
        }

        public NodeResponse.Types.Message Rename(AbsolutePath uri, string newName, string newDesc = null)
        {
            DeepClearNode(uri.ToString());
            NodeResponse.Types.Message result = EnsureUUID(_service.Rename(uri, newName, newDesc));
            CacheMessage(result, false);
            return result;
        }

        public NodeResponse.Types.Message UpdateProperties(AbsolutePath uri, DocumentProperties props)
        {
            NodeResponse.Types.Message result = EnsureUUID(_service.UpdateProperties(uri, props));
            CacheMessage(result, false);
            return result;
        }

        /// <summary>
        /// Before the server call, clears the source subtree and the target parent's subtree,
        /// including the parent's own entry, so the next listing of either location is fetched
        /// fresh. The source is cleared for copies too, and the result is cached without children.
        /// </summary>
        public NodeResponse.Types.Message MoveOrCopy(NodeResponse.Types.Message node, AbsolutePath target, bool copy, ReplaceOnConflict replace)
        {
            DeepClearNode(node.Uri);
            DeepClearNode(target.Parent.ToString());
            NodeResponse.Types.Message result = EnsureUUID(_service.MoveOrCopy(node, target, copy, replace));
            CacheMessage(result, false);
            return result;
        }

        public NodeResponse.Types.Message MoveOrCopy(AbsolutePath source, AbsolutePath target, bool copy, ReplaceOnConflict replace)
        {
            DeepClearNode(source.ToString());
            DeepClearNode(target.Parent.ToString());
            NodeResponse.Types.Message result = EnsureUUID(_service.MoveOrCopy(source, target, copy, replace));
            CacheMessage(result, false);
            return result;
        }

        public NodeResponse.Types.Message ReplaceVersion(NodeResponse.Types.Message node, string srcFile, string md5 = null)
        { 
            NodeResponse.Types.Message result = EnsureUUID(_service.ReplaceVersion(node, srcFile, md5));
            CacheMessage(result, false);
            return result;
        }

        /// <summary>
        /// The new entity is added to the parent's cached child list when the parent path is
        /// cached, and is cached itself in either case.
        /// </summary>
        public NodeResponse.Types.Message CreateEntity(AbsolutePath parent, CreateEntityRequest request)
        {
            NodeResponse.Types.Message result = EnsureUUID(_service.CreateEntity(parent, request));
            CacheAppendChild(parent, result);
            return result;
        }

        /// <summary>
        /// The merged-away node is looked up first, from the cache when possible, because it is
        /// needed afterwards to remove it from its parent's child list. Then the merge runs on the
        /// server and the merged result is cached.
        /// </summary>
        public NodeResponse.Types.Message MergeEntity(AbsolutePath targetNode, AbsolutePath mergeNode)
        {
            NodeResponse.Types.Message oldChild = FetchItem(mergeNode, new NodeOptions(), true);
            NodeResponse.Types.Message result = _service.MergeEntity(targetNode, mergeNode);
            result = EnsureUUID(result);
            CacheRemoveChild(mergeNode.Parent, oldChild);
            CacheMessage(result, false);
            return result;
        }

        public NodeResponse.Types.Message UpdateClientEntity(AbsolutePath uri, BelnoRen.Proto.Client clientInfo, Verb verb = null) 
        {
            NodeResponse.Types.Message result = _service.UpdateClientEntity(uri, clientInfo, verb);
            result = EnsureUUID(result);
            // The result is cached only when it carries entity properties.
            if(result.HasEntityExProperties)
                CacheMessage(result, false);
            return result;
        }

        /// <summary>
        /// Schema, view and integration requests are not cached and go straight to the wrapped
        /// service.
        /// </summary>
        public SchemaResponse.Types.Message FetchSchema(AbsolutePath uri)
        {
            return _service.FetchSchema(uri);
        }

        public ViewResponse.Types.Message FetchView(AbsolutePath uri, ViewRequest request)
        {
            return _service.FetchView(uri, request);
        }

        public OAuthIntegrationResponse.Types.Message SendDocument(AbsolutePath uri, NodeResponse.Types.Message node)
        {
            return _service.SendDocument(uri, node);
        }

        public OAuthIntegrationResponse.Types.Message FetchIntegrationRedirect(AbsolutePath uri, OAuthIntegrationType type, string accountId)
        {
            return _service.FetchIntegrationRedirect(uri, type, accountId);
        }

        /// <summary>
        /// Cache-only counterpart of DeleteItem for a node deleted by other means. It drops the
        /// node from its parent's cached child list and clears its subtree without contacting the
        /// server.
        /// </summary>
        public void NotifyDeleted(NodeResponse.Types.Message node)
        {
            CacheRemoveChild(new AbsolutePath(node.Uri).Parent, node);
            DeepClearNode(node.Uri);
        }

    }
}
