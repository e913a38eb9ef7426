/*
 * Keeps a per-user on-disk cache of documents grouped by parent folder, each folder being a
 * UserFolderCache keyed by the folder's Uuid. The constructor reloads folder metadata files from
 * the base directory and then watches that directory tree for file changes. Reads and saves try
 * the folder cache first and fall back to ITransferCache on a miss or an error. OpenWith adds the
 * folder and file to the cache on demand. Watcher events are queued with a one-second delay and
 * applied by OnTimer, which on long polls also drops missing or empty folders and runs each
 * remaining folder's timer work within a ten-second budget.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSharpTest.Net.Collections;
using CSharpTest.Net.Formatting;
using BelnoRen.Proto;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utils;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Utility;

namespace PelvaVio.Client.DataModel.Services
{
    class UserCache : IDocumentCache, IDisposable
    {
        /// <summary>
        /// A watcher event held back until Time, tagged with the Uuid of the folder it belongs to.
        /// </summary>
        class ChangeInfo
        {
            public DateTime Time;
            public string Folder;
            public FileSystemEventArgs Change;
        }

        /// <summary>
        /// Extension of the per-folder metadata files that the constructor reloads from the base
        /// directory.
        /// </summary>
        internal const string CacheDataExt = ".svfolder";
        static readonly ILog Logger = LogManager.GetLogger();
        readonly UserCredentials _credentials;
        readonly string _basePath;
        /// <summary>
        /// Ordered by access with ordinal keys; any entry leaving the table fires ItemRemoved,
        /// which deletes that folder's cache through RemoveFolderCache.
        /// </summary>
        readonly LurchTable<string, UserFolderCache> _folders;
        readonly FileSystemWatcher _fileWatcher;
        /// <summary>
        /// Written by OnChanged on watcher threads and drained by OnTimer, so every access takes a
        /// lock on the queue itself.
        /// </summary>
        readonly Queue<ChangeInfo> _changes;

        public UserCache(UserCredentials credentials)
        {
            _credentials = credentials;
            _basePath = _credentials.UserEditCacheFolder;
            _folders = new LurchTable<string, UserFolderCache>(LurchTableOrder.Access, 256, 1024, 1024, 256, StringComparer.Ordinal);
            _folders.ItemRemoved += RemoveFolderCache;
            _changes = new Queue<ChangeInfo>();

            FileInfo[] metaFiles;
            try
            {
                // Matches files whose names have 32 characters before the extension, in the top
                // directory only.
                metaFiles = new DirectoryInfo(_basePath)
                    .GetFiles(new string('?', 32) + CacheDataExt, SearchOption.TopDirectoryOnly) 
                    .ToArray();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // If the base directory cannot be listed, the cache starts with no folders.
                metaFiles = new FileInfo[] { };
            }

            foreach (var info in metaFiles)
            {
                try
                {
                    NodeResponse.Types.Message folder;
                    using (var stream = info.OpenRead())
                        folder = NodeResponse.Types.Message.ParseDelimitedFrom(stream);

                    var cacheFolder = new UserFolderCache(_basePath, folder);
                    // Indexed by the folder cache's Id, so a later file with the same Id replaces
                    // the earlier entry.
                    _folders[cacheFolder.Id] = cacheFolder;
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                    // A metadata file that cannot be parsed is deleted on its own; the other
                    // entries in the base directory are kept.
                    try
                    {
                        info.Delete();
                    }
                    catch
                    { }
                }
            }

            // A watcher that fails to start is only logged; _fileWatcher then stays null, which
            // Dispose checks for.
            try
            {
                _fileWatcher = new FileSystemWatcher(_basePath);
                // Watches file names and last-write times in every subdirectory; all four event
                // kinds go to OnChanged.
                _fileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
                _fileWatcher.IncludeSubdirectories = true;
                _fileWatcher.Filter = "*.*";
                _fileWatcher.Changed += OnChanged;
                _fileWatcher.Created += OnChanged;
                _fileWatcher.Deleted += OnChanged;
                _fileWatcher.Renamed += OnChanged;
                _fileWatcher.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }

        public void Dispose()
        {
            if (_fileWatcher != null)
                _fileWatcher.Dispose();
            _folders.Dispose();
        }

        /// <summary>
        /// Runs for each entry that leaves _folders; a failing Delete is swallowed so that removal
        /// itself still succeeds.
        /// </summary>
        void RemoveFolderCache(KeyValuePair<string, UserFolderCache> entry)
        {
            try
            {
                entry.Value.Delete();
            }
            catch
            { }
        }

        public Stream ReadFromCache(FileNode doc)
        {
            try
            {
                //We might be able to read it from cache.
                var folder = doc.GetParent();
                if (folder.Node.VersionExProperties.HasUuid)
                {
                    UserFolderCache cache;
                    Stream stream;
                    // A hit returns the folder cache's stream; a missing folder, a failed open or
                    // any exception falls through to streaming from the server with this user's
                    // credentials.
                    if (_folders.TryGetValue(folder.Node.VersionExProperties.Uuid, out cache) && cache.TryOpenRead(doc, out stream))
                        return stream;
                }
            }
            catch (Exception ex)
            {
                Logger.Info("Unable to read cache.", ex);
            }

            return ServiceManager.Get<ITransferCache>().StreamDocument(_credentials, doc.Node);
        }

        public void SaveToFile(FileNode doc, string fileName, Action<int> progress)
        {
            try
            {
                //We might be able to save it from cache.
                var folder = doc.GetParent();
                if (folder.Node.VersionExProperties.HasUuid)
                {
                    UserFolderCache cache;
                    // On a hit, the cached file is copied over fileName, overwriting it. Otherwise
                    // the document is downloaded with progress reporting.
                    if (_folders.TryGetValue(folder.Node.VersionExProperties.Uuid, out cache) && cache.DoWithPath(_credentials, doc.Node, false, progress, path => File.Copy(path, fileName, true)))
                        return;
                }
            }
            catch (Exception ex)
            {
                Logger.Info("Unable to retrieve cache.", ex);
            }

            ServiceManager.Get<ITransferCache>().DownloadDocument(_credentials, doc.Node, fileName, progress);
        }

        public bool OpenFromCache(FileNode doc, string verb, Action<int> progress, out Exception error)
        {
            // Wraps the verb in a FileDoVerbTask and reuses OpenWith.
            return OpenWith(doc, new FileDoVerbTask(verb).Run, progress, out error);
        }

        public bool OpenWith(FileNode doc, EventHandler<System.ComponentModel.DoWorkEventArgs> onExecute, Action<int> progress, out Exception error)
        {
            UserFolderCache target = null;
            try
            {
                // Only a FolderNode parent with a Uuid can hold cached files; otherwise the result
                // is false with a null error.
                var parent = doc.GetParent() as FolderNode;
                if (parent != null && parent.Node.VersionExProperties.HasUuid)
                {
                    // The folder message is stored without its children so that the cache entry
                    // carries only the folder's own data.
                    NodeResponse.Types.Message fnode = parent.Node.ToBuilder().ClearChildren().Build();
                    // Creates the folder entry the first time a file in that folder is opened.
                    target = _folders.GetOrAdd(
                        parent.Node.VersionExProperties.Uuid,
                        k => new UserFolderCache(_basePath, fnode)
                        );
                    // Marks the file as opening while the task runs; the finally block clears that
                    // flag again, even after a failure.
                    target.AddUpdateFileProperties(doc.Node, doc.IsReadOnly, doc.IsOpening);
                    var task = new DoWorkAction(doc, onExecute);
                    var rvalue = target.DoWithPath(_credentials, doc.Node, true, progress, task.Run);
                    error = task.Error;
                    // Succeeds only if DoWithPath reported success and the task itself recorded no
                    // error.
                    return rvalue && error == null;
                }
                else
                {
                    error = null;
                }
            }
            catch (Exception e)
            {
                Logger.Info("Unable to perform cache operation.", e);
                error = e;
            }
            finally
            {
                if (target != null)
                    target.AddUpdateFileProperties(doc.Node, doc.IsReadOnly, false);
            }
            return false;
        }

        public void RemoveCache(FileNode doc)
        {
            try
            {
                var folder = doc.GetParent();
                if (folder.Node.VersionExProperties.HasUuid)
                {
                    UserFolderCache cache;
                    if (_folders.TryGetValue(folder.Node.VersionExProperties.Uuid, out cache))
                    {
                        if (cache.Remove(doc.Node))
                        {
                            // The folder entry is dropped only if it is empty at the moment of
                            // removal, and dropping it deletes the folder through
                            // RemoveFolderCache.
                            _folders.TryRemove(cache.Id, (k, f) => f.IsEmpty());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Info("Unable to retrieve cache.", ex);
            }
        }

        void OnChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (e.FullPath.StartsWith(_basePath, StringComparison.OrdinalIgnoreCase))
                {
                    // Only paths exactly one folder deep count. For example, base\<32
                    // chars>\doc.txt becomes ["<32 chars>", "doc.txt"] and is accepted, while
                    // base\doc.txt or deeper paths are ignored.
                    string[] path = e.FullPath.Substring(_basePath.Length + 1).Split(new[] { '/', '\\' });
                    if (path.Length != 2 || path[0].Length != 32)
                        return;

                    // The folder name is read as hex into a Guid and re-encoded as a Uuid string
                    // so that it matches the _folders keys.
                    Guid folder = new Guid(HexEncoding.DecodeBytes(path[0]));
                    string folderUuid = UniqueId.Encode(folder);
                    UserFolderCache cache;
                    if (_folders.TryGetValue(folderUuid, out cache))
                    {
                        cache.Use();
                        lock (_changes)
                            _changes.Enqueue(new ChangeInfo
                            {
                                Time = DateTime.UtcNow.AddSeconds(1),
                                Folder = folderUuid,
                                Change = e
                            });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug("Error in file changed.", ex);
            }
        }

        public void OnTimer(bool longPoll)
        {
            DateTime now = DateTime.UtcNow;
            // Deadline for the long-poll folder scan below.
            DateTime nextTime = now.AddSeconds(10);
            ChangeInfo peek;
            lock (_changes)
                peek = _changes.Count == 0 ? null : _changes.Peek();

            // Drains due changes in queue order and stops at the first entry not yet due. Entries
            // are enqueued with now plus one second, so their times rise with queue order.
            while (peek != null && peek.Time < DateTime.UtcNow)
            {
                UserFolderCache cache;
                // Changes for folders that are no longer in the table are dropped.
                if (_folders.TryGetValue(peek.Folder, out cache))
                    cache.OnChanged(_credentials, peek.Change);

                lock (_changes)
                {
                    // The entry is dequeued only after it has been applied, and the next peek
                    // happens under the same lock so that concurrent enqueues are seen.
                    _changes.Dequeue();
                    peek = _changes.Count == 0 ? null : _changes.Peek();
                }
            }

            if(!longPoll)
                return;

            // Iterates over a snapshot, so removing entries during the loop does not disturb it.
            foreach (UserFolderCache folder in _folders.Values.ToArray())
            {
                if (!folder.Exists() || folder.IsEmpty())
                    _folders.Remove(folder.Id);
                else
                {
                    folder.OnTimer(_credentials);
                    // Once ten seconds have passed, the rest of the folders wait for the next long
                    // poll.
                    if (DateTime.UtcNow > nextTime)
                        return;
                }
            }
        }
    }
}
