/*
 * Keeps a local on-disk cache of one server folder's documents. The cache is a directory named by
 * the hex form of the folder's decoded Uuid, plus a sibling storage file that holds the folder
 * message with its cached children as one delimited protobuf record. TryOpenRead and DoWithPath
 * serve documents, downloading missing or outdated copies, recording them in _files and persisting
 * through SaveChanges. OnTimer and OnChanged drive CheckForModifiedFiles, which uploads locally
 * edited or new files, releases idle locks and purges old copies after inactivity, using the same
 * instance monitor as the public methods. _lastUsed, refreshed by Use, gates purging and IsEmpty,
 * while _fileProperties holds per-DavUri open flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CSharpTest.Net.Formatting;
using CSharpTest.Net.IO;
using BelnoRen.Core;
using BelnoRen.Proto;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Win32;
using BelnoRen.Net;

namespace PelvaVio.Client.DataModel.Services
{
    /// <summary>
    /// Instance methods that change _files do so while holding the monitor on the instance itself,
    /// so timer, watcher and caller threads see one consistent set of entries.
    /// </summary>
    class UserFolderCache
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// After this many idle minutes IsEmpty can report true and a timer-driven check switches
        /// from change detection to purging.
        /// </summary>
        private const int CacheTimeoutMinutes = 10;
        /// <summary>
        /// Throttle for CheckFilesInUse: a scan runs only once more than this many seconds have
        /// passed beyond _lastFileInUseCheck.
        /// </summary>
        private const int LastFileInUseCheckTimeoutSeconds = 4;
        /// <summary>
        /// A cached file is purged only when both its last access and its last write are older than
        /// this many hours.
        /// </summary>
        private const int LastAccessedHours = 8;

        private readonly string _directory;
        private readonly string _storageFile;
        private readonly NodeResponse.Types.Message _folder;
        /// <summary>
        /// Cached document messages keyed by Uuid with ordinal comparison; at load only children
        /// whose file exists inside the directory are kept.
        /// </summary>
        private readonly Dictionary<string, NodeResponse.Types.Message> _files;
        /// <summary>
        /// Open flags per document DavUri, filled by AddUpdateFileProperties and read by IsOpening
        /// and IsReadOnly.
        /// </summary>
        private readonly Dictionary<string, FileOpenProperties> _fileProperties; 
        private DateTime _lastUsed;
        private DateTime _lastFileInUseCheck;

        public UserFolderCache(string baseDir, NodeResponse.Types.Message folder)
        {
            // Hex of the decoded Uuid bytes gives each folder its own subdirectory of baseDir.
            _directory = CSharpTest.Net.Formatting.HexEncoding.EncodeBytes(
                PelvaVio.Core.Utils.UniqueId.Decode(folder.VersionExProperties.Uuid));
            
            _directory = Path.Combine(baseDir, _directory);
            Directory.CreateDirectory(_directory);

            _lastUsed = DateTime.UtcNow;
            // Set ahead by the throttle interval, so together with the check in CheckFilesInUse
            // the first in-use scan runs only about 8 seconds after construction.
            _lastFileInUseCheck = DateTime.UtcNow.AddSeconds(LastFileInUseCheckTimeoutSeconds);

            // The storage file sits beside the directory rather than inside it, so directory scans
            // in CheckForModifiedFiles never see it.
            _storageFile = _directory + ".svfolder";
            // The stored folder message keeps no children; the cached ones live in _files and are
            // re-attached on every save.
            _folder = folder.ToBuilder().ClearChildren().Build();
            _files = new Dictionary<string, NodeResponse.Types.Message>(StringComparer.Ordinal);
            _fileProperties = new Dictionary<string, FileOpenProperties>();

            // A child whose name resolves outside the directory, for example "..\x", fails
            // IsInDirectory and is dropped, as is any child whose file is missing.
            foreach (NodeResponse.Types.Message child in folder.ChildrenList)
            {
                string childPath = Path.Combine(_directory, child.Name);
                if (IsInDirectory(childPath) && File.Exists(childPath))
                    _files[child.VersionExProperties.Uuid] = child;
            }

            // Id and the directory name both derive from this Uuid.
            if (string.IsNullOrEmpty(_folder.VersionExProperties.Uuid))
                throw new ArgumentException("Folder must have a valid Uuid.");
        }

        #region Properties / Methods

        public string Id { get { return _folder.VersionExProperties.Uuid; } }

        /// <summary>
        /// Writes to a ".tmp" file first, then copies it over the storage file and deletes the
        /// temp, so a failure while writing leaves the previous storage file intact. Callers hold
        /// the instance monitor.
        /// </summary>
        private void SaveChanges()
        {
            using (var ms = new MemoryStream(8192))
            {
                // Rebuilds the folder with the current _files values as children and writes it as
                // a length-delimited record.
                _folder.ToBuilder().ClearChildren().AddRangeChildren(_files.Values)
                    .Build().WriteDelimitedTo(ms);

                // Only ms.Length bytes are written because GetBuffer can return a larger backing
                // array than the data.
                using (FileStream fs = new FileStream(_storageFile + ".tmp", FileMode.Create, FileAccess.Write, FileShare.None))
                    fs.Write(ms.GetBuffer(), 0, (int)ms.Length);

                File.Copy(_storageFile + ".tmp", _storageFile, true);
                File.Delete(_storageFile + ".tmp");
            }
        }

        public bool Exists()
        {
            return Directory.Exists(_directory);
        }

        public bool IsEmpty()
        {
            // True only when the cache has been idle longer than CacheTimeoutMinutes and holds no
            // entries.
            lock (this)
                return DateTime.UtcNow > _lastUsed.AddMinutes(CacheTimeoutMinutes) && _files.Count == 0;
        }

        public void Use()
        {
            // Updated without taking the monitor; it only stamps activity time.
            _lastUsed = DateTime.UtcNow;
        }

        public void Delete()
        {
            lock (this)
            {
                // Snapshot with ToArray because Remove mutates _files; each Remove deletes the
                // file and saves, then a final save runs before the directory and storage file are
                // deleted.
                foreach (NodeResponse.Types.Message child in _files.Values.ToArray())
                    Remove(child);

                SaveChanges();

                if (Directory.Exists(_directory))
                    Directory.Delete(_directory, true);

                if (File.Exists(_storageFile))
                    File.Delete(_storageFile);
            }
        }

        /// <summary>
        /// On success the caller owns the returned read-only stream opened with shared read access.
        /// A missing entry, missing file or any exception (logged), including an invalid name from
        /// GetCachedPath, yields false with a null stream.
        /// </summary>
        public bool TryOpenRead(FileNode doc, out Stream stream)
        {
            Use();

            lock (this)
                try
                {
                    NodeResponse.Types.Message found;
                    if (_files.TryGetValue(doc.Id, out found))
                    {
                        string path = GetCachedPath(found.Name);
                        if (File.Exists(path))
                        {
                            stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                            return true;
                        }
                    }
                }
                catch (Exception err)
                {
                    Logger.Warn(err);
                }
            
            stream = null;
            return false;
        }

        /// <summary>
        /// Ensures a current local copy of doc exists, then calls operation with its path and
        /// returns true. Returns false only when a download is needed but cacheNotFound is false.
        /// Download failures delete the partial file and rethrow.
        /// </summary>
        public bool DoWithPath(UserCredentials user, NodeResponse.Types.Message doc, bool cacheNotFound, Action<int> progress, Action<string> operation)
        {
            Use();

            lock (this)
            {
                NodeResponse.Types.Message cached;
                // An unknown document falls back to doc itself, so the lock properties compare
                // equal and only the file check below decides whether to download.
                if (_files.TryGetValue(doc.VersionExProperties.Uuid, out cached) == false)
                    cached = doc;

                // A changed lock from the server replaces the cached one and is saved at once,
                // even if no download follows.
                if (cached.LockExProperties.Equals(doc.LockExProperties) == false)
                {
                    LockExtendedProperties lep = doc.LockExProperties;
                    cached = cached.ToBuilder()
                        .SetLockExProperties(lep.ToBuilder().SetIsLockedByMe(lep.IsLockedByMe).Build())
                        .Build();

                    _files[doc.VersionExProperties.Uuid] = cached;
                    SaveChanges();
                }

                string cachedPath = GetCachedPath(cached.Name);
                bool needed = !File.Exists(cachedPath);
                if (!needed)
                {
                    try
                    {
                        // Read-only is cleared before the read-write open below and before any
                        // download overwrites the file.
                        new FileInfo(cachedPath).IsReadOnly = false;
                        // The hash is compared only when the server's ModifiedOn is newer; e.g.
                        // server 10:00:05 versus cached 10:00:00 triggers the MD5 check, and a
                        // matching hash keeps the local copy.
                        if (DateTimeOffset.Parse(doc.ModifiedOn) > DateTimeOffset.Parse(cached.ModifiedOn))
                        {
                            using(FileStream fs = new FileStream(cachedPath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read | FileShare.Write | FileShare.Delete))
                                needed = Hash.ComputeMD5(fs) != Convert.ToBase64String(HexEncoding.DecodeBytes(doc.VersionExProperties.Md5));
                        }
                    }
                    catch
                    {
                        // Any failure while checking treats the local copy as current rather than
                        // forcing a download.
                        needed = false;
                    }
                }

                if (needed)
                {
                    if (!cacheNotFound)
                        return false;

                    try
                    {
                        Directory.CreateDirectory(_directory);
                        ServiceManager.Get<ITransferCache>().DownloadDocument(user, doc, cachedPath, progress);
                        FileInfo fi = new FileInfo(cachedPath);
                        // Normal attributes clear read-only, and the timestamps are set to the
                        // server's creation and modification times.
                        fi.Attributes = FileAttributes.Normal;
                        fi.CreationTimeUtc = DateTimeOffset.Parse(doc.CreatedOn).ToUniversalTime().DateTime;
                        fi.LastWriteTimeUtc = DateTimeOffset.Parse(doc.ModifiedOn).ToUniversalTime().DateTime;

                        // A fresh FileInfo reads back the times the file system actually stored,
                        // so the saved ModifiedOn matches LastWriteTimeUtc for later comparisons
                        // in CheckForModifiedFiles.
                        fi = new FileInfo(cachedPath);
                        cached = doc.ToBuilder()
                            .SetCreatedOn(PelvaVio.Client.DataModel.Extensions.ToW3CTimeString(new DateTimeOffset(fi.CreationTimeUtc, TimeSpan.Zero)))
                            .SetModifiedOn(PelvaVio.Client.DataModel.Extensions.ToW3CTimeString(new DateTimeOffset(fi.LastWriteTimeUtc, TimeSpan.Zero)))
                            .Build();

                        _files[doc.VersionExProperties.Uuid] = cached;
                        SaveChanges();
                    }
                    catch
                    {
                        // A partially downloaded file is removed; a failure to remove it is only
                        // logged and the original exception is rethrown.
                        try
                        {
                            if (File.Exists(cachedPath))
                                File.Delete(cachedPath);
                        }
                        catch (Exception err)
                        {
                            Logger.Warn(err);
                        }

                        throw;
                    }
                }

                // The read-only attribute comes from IsReadOnly and is applied before operation
                // sees the path.
                new FileInfo(cachedPath).IsReadOnly = IsReadOnly(cached);
                operation(cachedPath);
                return true;
            }
        }

        /// <summary>
        /// Returns true only when the entry existed, its file was deleted and the save succeeded.
        /// Any exception is swallowed and gives false. The path comes from doc.Name, not from the
        /// stored entry.
        /// </summary>
        public bool Remove(NodeResponse.Types.Message doc)
        {
            lock (this)
                try
                {
                    if (_files.ContainsKey(doc.VersionExProperties.Uuid))
                    {
                        string path = GetCachedPath(doc.Name);
                        if (File.Exists(path))
                            File.Delete(path);

                        _files.Remove(doc.VersionExProperties.Uuid);
                        SaveChanges();
                        return true;
                    }
                }
                catch
                {
                    /* Ignore, concurrent access possible */
                }

            return false;
        }

        public void OnTimer(UserCredentials credentials)
        {
            // Offline credentials skip the check entirely; a null file name means a full scan and
            // allows purging.
            if (!credentials.CanConnect) return;
            CheckForModifiedFiles(credentials, null);
        }

        public void OnChanged(object sender, FileSystemEventArgs e)
        {
            // The sender must be the credentials; only the changed file's name is checked, and
            // purging never runs on this path.
            UserCredentials credentials = sender as UserCredentials;
            if (credentials == null || !credentials.CanConnect) return;
            CheckForModifiedFiles(credentials, Path.GetFileName(e.FullPath));
        }

        /// <summary>
        /// Under the monitor either purges idle files or syncs local changes to the server, and
        /// saves once in the finally block when any entry changed.
        /// </summary>
        private void CheckForModifiedFiles(UserCredentials credentials, string fileName)
        {
            bool dirty = false;

            bool taken = false;
            try
            {
                // Waits at most 100 ms; if another thread holds the monitor, this round is skipped
                // instead of blocking the timer or watcher thread.
                Monitor.TryEnter(this, 100, ref taken);
                if (!taken) return;

                DirectoryInfo di = new DirectoryInfo(_directory);
                // A directory removed outside this class clears all entries and deletes the
                // storage file, so no save is needed.
                if (!di.Exists)
                {
                    _files.Clear();
                    if (File.Exists(_storageFile))
                        File.Delete(_storageFile);

                    return;
                }

                KeyValuePair<string, NodeResponse.Types.Message>[] all = _files.ToArray();
                // With no cached entries the call ends here, so files placed in the directory are
                // uploaded only once at least one entry exists.
                if (all.Length == 0) return;

                CheckFilesInUse();

                // Purging happens only on full scans after CacheTimeoutMinutes of inactivity.
                if (fileName == null && DateTime.UtcNow > _lastUsed.AddMinutes(CacheTimeoutMinutes - 1)
                    && DateTime.UtcNow > _lastUsed.AddMinutes(CacheTimeoutMinutes))
                {
                    //Check for purging old unused cache
                    foreach (KeyValuePair<string, NodeResponse.Types.Message> f in _files.ToArray())
                    {
                        string path = Path.Combine(_directory, f.Value.Name);
                        try
                        {
                            // Only files inside the directory that exist and are not in use are
                            // considered.
                            if (IsInDirectory(path) && File.Exists(path) && !FileUsageDetection.IsFileInUse(path))
                            {
                                // A file whose hash differs from the server's is kept for upload;
                                // an unedited one has its lock released if held, whatever its age.
                                if (!IsMd5Equal(path, f.Value))
                                    continue;

                                //Still no edit
                                if (f.Value.LockExProperties.IsLockedByMe)
                                    ServiceManager.Get<IServerLockManager>()
                                        .RequestUnlock(f.Value, true);

                                FileInfo fi = new FileInfo(path);
                                try
                                {
                                    // If refreshing fails the possibly stale times are still used.
                                    fi.Refresh();
                                }
                                catch(Exception err)
                                {
                                    Logger.WarnFormat("Failed to refresh FileInfo state for {0}", path);
                                    Logger.Error(err);
                                }

                                // E.g. last access 9 hours ago and last write 9 hours ago deletes
                                // the file; an access 2 hours ago keeps it.
                                if (DateTime.UtcNow > fi.LastAccessTimeUtc.AddHours(LastAccessedHours))
                                {
                                    if (DateTime.UtcNow > fi.LastWriteTimeUtc.AddHours(LastAccessedHours))
                                    {
                                        Logger.InfoFormat("Deleting file {0}", path);
                                        Logger.InfoFormat("CurrentTimeUtc:{0}, LastAccessTime:{1}, LastWriteTime:{2}", DateTime.UtcNow, fi.LastAccessTimeUtc, fi.LastWriteTimeUtc);
                                        File.Delete(path);
                                        _files.Remove(f.Key);
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // Any failure pushes _lastUsed forward, so purging waits another full
                            // timeout.
                            _lastUsed = DateTime.UtcNow;
                        }
                    }

                    // A file in use resets the idle timer; otherwise the storage file is removed
                    // once no entries remain.
                    if (di.GetFiles().Any(f => FileUsageDetection.IsFileInUse(f.FullName)))
                        Use();
                    else
                    {
                        try
                        {
                            if (File.Exists(_storageFile) && _files.Count == 0)
                                File.Delete(_storageFile);
                        }
                        catch
                        {
                            _lastUsed = DateTime.UtcNow;
                        }
                    }

                    // A purge round never also performs change detection.
                    return;
                }

                //check for any changed files.
                NodeResponse.Types.Message[] existing = 
                    (!String.IsNullOrEmpty(fileName)) ?
                    _files.Values.Where(f => StringComparer.OrdinalIgnoreCase.Equals(f.Name, fileName)).ToArray() :
                    _files.Values.ToArray();

                FileInfo[] files = di.GetFiles();
                // Directory files not ignored by IgnoreFile, optionally limited to fileName;
                // entries left after the loop are new files.
                Dictionary<string, FileInfo> byName = files.Where(
                    f => !IgnoreFile(f, _files) && (String.IsNullOrEmpty(fileName) || StringComparer.OrdinalIgnoreCase.Equals(f.Name, fileName))
                    ).ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);
                
                foreach (NodeResponse.Types.Message doc in existing)
                {
                    FileInfo fi;
                    // An entry whose file is gone or ignored is forgotten and marks the cache
                    // dirty.
                    if (!byName.TryGetValue(doc.Name, out fi))
                    {
                        dirty |= _files.Remove(doc.VersionExProperties.Uuid);
                        continue;
                    }
                    else
                        byName.Remove(doc.Name);

                    DateTime modified = DateTimeOffset.Parse(doc.ModifiedOn).ToUniversalTime().DateTime;
                    // The 999 ms tolerance absorbs sub-second precision lost in ModifiedOn: a
                    // write at 10:00:00.500 against 10:00:00 is unchanged, while 10:00:01.200
                    // counts as changed.
                    if (fi.LastWriteTimeUtc > modified.AddMilliseconds(999))
                    {
                        //Must make a copy due to "Office can write sharing violations"
                        try
                        {
                            // Hashing and uploading use a temp copy because the original may still
                            // be open for writing by another program.
                            using (var tmp = ServiceManager.Get<IManagedTempFileService>().Create())
                            {
                                // A file in use or a failed copy is skipped without marking dirty
                                // and is retried on a later round.
                                if (TryCopyFile(fi.FullName, tmp.Path))
                                {
                                    if (!IsMd5Equal(tmp.Path, doc))
                                    {
                                        // local has different MD5
                                        // Lock again just in case Lock acquired in this instance of Client has been unlocked due to <= Token302 timeout
                                        try 
                                        {
                                            NodeResponse.Types.Message documentForReplace = doc;
                                            // Locks again at the cached version; a different
                                            // version in the result means the newer node is
                                            // replaced and the stale cached lock is dropped.
                                            NodeResponse.Types.Message lockedDocument = ServiceManager.Get<IServerLockManager>().Lock(doc, doc.VersionExProperties.Version.ToString());
                                            if(lockedDocument.VersionExProperties.Version != doc.VersionExProperties.Version) // Different version... need to replace with new node
                                            {
                                                documentForReplace = lockedDocument;
                                                // remove cached lock originally existing before client came back online (from clean shutdown). 
                                                // StartWorkOffline method forces lock to be recreated but ServerLockManager still maintains cache with old lock until client shuts down cleanly.
                                                // Since we now have a new version node, old lock is useless and needs to be removed otherwise we keep old 302 while file is changed locally
                                                try {
                                                    ServiceManager.Get<IServerLockManager>().RemoveLockFromCache(doc);
                                                }
                                                catch{}
                                            }

                                            // The temp copy becomes the new server version; the
                                            // same Uuid updates the entry, while a different Uuid
                                            // deletes the local file and forgets the entry.
                                            NodeResponse.Types.Message result = ServiceManager.Get<IHttpRestService>().ReplaceVersion(documentForReplace, tmp.Path, null);
                                            if(doc.VersionExProperties.Uuid == result.VersionExProperties.Uuid)
                                                _files[doc.VersionExProperties.Uuid] = result;
                                            else // the document has switched to a new node!
                                            {
                                                // clean up our cache.
                                                File.Delete(fi.FullName);
                                                _files.Remove(doc.VersionExProperties.Uuid);
                                            }
                                        }
                                        catch(SV_ObjectNotFound)
                                        {
                                            // The entry is forgotten but the file stays on disk,
                                            // so a later round sees it as a new file unless
                                            // IgnoreFile skips it.
                                            _files.Remove(doc.VersionExProperties.Uuid);
                                        }
                                    }
                                    else // Local version has different modified date but matching MD5 so just update the reference
                                        _files[doc.VersionExProperties.Uuid] =
                                            doc.ToBuilder().SetModifiedOn(PelvaVio.Client.DataModel.Extensions.ToW3CTimeString(new DateTimeOffset(fi.LastWriteTimeUtc, TimeSpan.Zero))).Build();
                                    
                                    // Set for every copied file, whether it was uploaded,
                                    // relinked, dropped or only had ModifiedOn refreshed to the
                                    // file's write time.
                                    dirty = true;
                                }
                            }
                        }
                        catch (Exception error)
                        {
                            // Only lock violations reach the user as a status message; other
                            // errors are dropped silently.
                            if (ServerError.IsLockViolationException(error))
                            {
                                StatusMessageDetail m = new StatusMessageDetail("Unable to lock:" + doc, false);
                                DisplayStatusMessageEventArgs.Publish(this, m);
                            }
                        }
                    }
                }

                if(byName.Count > 0)
                {
                    // Files still in use are left for a later round.
                    FileInfo[] newFiles = byName.Values.Where(f => !FileUsageDetection.IsFileInUse(f.FullName)).ToArray();
                    if(newFiles.Length > 0)
                    {
                        RestConnection rest = new RestConnection(ServiceManager.Get<IHttpRestService>());
                        FolderNode dir = new FolderNode(rest, _folder);

                        KeyValuePair<string, Exception>[] error;
                        try
                        {
                            // Uploads with Replace on conflict and records each uploaded node;
                            // per-file failures are gathered and published as one status message.
                            foreach(FileNode added in dir.UploadFiles(ReplaceOnConflict.Replace, newFiles, out error))
                            {
                                _files[added.Node.VersionExProperties.Uuid] = added.Node;
                                dirty = true;
                            }

                            if(error != null && error.Length > 0)
                            {
                                StatusMessageDetail m = new StatusMessageDetail(error.ToException("Unable to upload:").Message, false);
                                DisplayStatusMessageEventArgs.Publish(this, m);
                            }
                        }
                        catch(Exception ex)
                        {
                            Logger.Warn(ex);
                        }
                    }
                }
            }
            finally
            {
                // The save runs even after an early return or exception, but only when something
                // changed, and the monitor is released only if it was taken.
                try
                {
                    // Save All changes
                    if (dirty)
                    {
                        Use();
                        SaveChanges();
                    }
                }
                finally
                {
                    if(taken)
                        Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Hidden and system files are always ignored. Names starting with "." and extensions
        /// ".tmp", ".bak" or containing "~" are ignored unless a cached document has that name.
        /// E.g. "report.docx~" is ignored, while "~$report.docx" has extension ".docx" and passes
        /// unless hidden.
        /// </summary>
        private bool IgnoreFile(FileInfo f, Dictionary<string, NodeResponse.Types.Message> files)
        {
            bool ignore = false;
            string ext = f.Extension;

            if ((f.Attributes & (FileAttributes.Hidden | FileAttributes.System)) != 0)
                return true;

            if (f.Name.StartsWith(".", StringComparison.OrdinalIgnoreCase))
                ignore = true;
            else if(String.IsNullOrEmpty(ext))
                ignore = false;
            else if (StringComparer.OrdinalIgnoreCase.Equals(ext, ".tmp"))
                ignore = true;
            else if (StringComparer.OrdinalIgnoreCase.Equals(ext, ".bak"))
                ignore = true;
            else if (ext.IndexOf("~", StringComparison.OrdinalIgnoreCase) >= 0)
                ignore = true;

            if (ignore && !files.Values.Any(doc => StringComparer.OrdinalIgnoreCase.Equals(f.Name, doc.Name)))
                return true;

            return false;
        }

        /// <summary>
        /// False when the source is in use or the copy throws; the destination is overwritten.
        /// </summary>
        private bool TryCopyFile(string src, string dest)
        {
            try
            {
                if (FileUsageDetection.IsFileInUse(src))
                    return false;

                File.Copy(src, dest, true);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Releases locks on cached files that are no longer open. Not-found errors are logged per
        /// file; any other error stops the loop and is logged. The check time is always updated.
        /// </summary>
        private void CheckFilesInUse()
        {
            if (DateTime.UtcNow <= _lastFileInUseCheck.AddSeconds(LastFileInUseCheckTimeoutSeconds)) return; //Save ourselves some time

            try
            {
                if (_files.Count == 0) return;

                foreach (KeyValuePair<string, NodeResponse.Types.Message> f in _files.ToArray())
                {
                    string path = Path.Combine(_directory, f.Value.Name);
                    if (!IsInDirectory(path)) continue;
                    try { CheckFileInUse(path, f.Value); }
                    catch (Exception error)
                    {
                        if (ServerError.IsObjectNotFound(error))
                            Logger.Warn(error);
                        else
                            throw;
                    }
                }
            }
            catch (Exception err)
            {
                Logger.Warn(err);
            }
            finally
            {
                _lastFileInUseCheck = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Skips documents being opened, not locked by this client, missing, in use or held by any
        /// process. A local copy with a different hash and a write more than 999 ms after
        /// ModifiedOn keeps its lock for the upload path. Otherwise it requests an unlock, stores
        /// the resulting IsLockedByMe and saves; a not-found error removes the entry.
        /// </summary>
        private void CheckFileInUse(string path, NodeResponse.Types.Message document)
        {
            //Check if no one is using the file and the document is wasn't modified by others.
            if (IsOpening(document) ||
                !document.LockExProperties.IsLockedByMe || 
                !File.Exists(path) ||
                FileUsageDetection.IsFileInUse(path) ||
                FileUsageDetection.GetProcessesUsingFiles(new List<string>{path}).Count > 0) return;

            DateTime updated;
            if (!IsMd5Equal(path, document))
            {
                updated = DateTimeOffset.Parse(document.ModifiedOn).ToUniversalTime().DateTime;
                if (new FileInfo(path).LastWriteTimeUtc > updated.AddMilliseconds(999))
                    return;//Local version is different and is newer than the server's with a different MD5
            }

            NodeResponse.Types.Message unlocked;
            try
            {
                //At this point the file isn't in use, but we still have the lock
                unlocked = ServiceManager.Get<IServerLockManager>().RequestUnlock(document);
                _files[document.VersionExProperties.Uuid] = document.ToBuilder()
                    .SetLockExProperties(document.LockExProperties.ToBuilder().SetIsLockedByMe(unlocked.LockExProperties.IsLockedByMe).Build())
                    .Build();

                SaveChanges();
            }
            catch(Exception error)
            {
                if (ServerError.IsObjectNotFound(error))
                    Remove(document);
            }
        }

        /// <summary>
        /// Updates the existing flags object in place or adds a new one for the DavUri; it takes no
        /// lock.
        /// </summary>
        public void AddUpdateFileProperties(NodeResponse.Types.Message document, bool isReadOnly, bool isOpening)
        {
            FileOpenProperties properties;
            _fileProperties.TryGetValue(document.DavUri, out properties);

            if (properties != null)
            {
                properties.IsOpening = isOpening;
                properties.IsReadOnly = isReadOnly;
                _fileProperties.Remove(document.DavUri);
                _fileProperties.Add(document.DavUri, properties);
            }
            else
            {
                properties = new FileOpenProperties(isReadOnly, isOpening);
                _fileProperties.Add(document.DavUri, properties);
            }
        }

        private bool IsOpening(NodeResponse.Types.Message document)
        {
            try
            {
                //get file properties and see if the file is being opened
                if (_fileProperties == null) return false;
                if (_fileProperties.Count == 0) return false;
                // A DavUri with no entry throws KeyNotFoundException, which the catch turns into
                // false.
                return _fileProperties[document.DavUri] != null && _fileProperties[document.DavUri].IsOpening;
            }
            catch { return false; }
        }

        /// <summary>
        /// False when the DavUri has no entry; otherwise read-only when the lock is non-exclusive
        /// and not held by this client, or when the stored flag says so. E.g. a shared lock held by
        /// someone else gives true.
        /// </summary>
        private bool IsReadOnly(NodeResponse.Types.Message document)
        {
            try
            {
                //get file properties and see if the file is readonly
                if (_fileProperties == null) return false;
                if (_fileProperties.Count == 0) return false;
                if (_fileProperties[document.DavUri] == null) return false;
                return (document.LockExProperties.LockType != LockType.Exclusive &&
                        !document.LockExProperties.IsLockedByMe) || _fileProperties[document.DavUri].IsReadOnly;
            }
            catch { return false; }
        }

        private bool IsInDirectory(string path)
        {
            // The trailing separator stops a sibling such as "C:\cache\abc\x" from matching root
            // "C:\cache\ab"; comparison ignores case.
            string root = Path.GetFullPath(_directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Throws ArgumentException for a name escaping the directory; TryOpenRead catches it,
        /// DoWithPath lets it propagate and Remove swallows it.
        /// </summary>
        private string GetCachedPath(string name)
        {
            string path = Path.Combine(_directory, name);
            if (!IsInDirectory(path))
                throw new ArgumentException("Invalid document name: " + name);
            return path;
        }

        /// <summary>
        /// The server MD5 is hex, so it is decoded and base64-encoded before comparing with the
        /// local hash string.
        /// </summary>
        private static bool IsMd5Equal(string path, NodeResponse.Types.Message document)
        {
            string md5 = Hash.ComputeMD5(path);
            return md5 == Convert.ToBase64String(HexEncoding.DecodeBytes(document.VersionExProperties.Md5));
        }

        #endregion
    }

    /// <summary>
    /// Mutable per-document open flags; AddUpdateFileProperties changes the shared instance in
    /// place.
    /// </summary>
    class FileOpenProperties
    {
        public bool IsReadOnly;
        public bool IsOpening;

        public FileOpenProperties(bool isReadOnly, bool isOpening)
        {
            IsReadOnly = isReadOnly;
            IsOpening = isOpening;
        }
    }
}
