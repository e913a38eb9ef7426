/*
 * Keeps a per-user record of the document locks this client holds on the server, keyed by DAV URI
 * and saved to "locks.data" in the user cache folder. Lock, both RequestUnlock overloads and
 * ForceUnlock send change-node requests over a REST connection, then update the record through
 * AddUpdateLock or RemoveLock, which rewrite the file and publish lock or unlock success events.
 * The constructor starts a thread that reloads the saved locks, merges them in and then re-locks,
 * announces or releases each one depending on the state of its local copy. Every dictionary access
 * and file write happens while holding a lock on _locks, and SaveChanges relies on its callers
 * already holding it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CSharpTest.Net.Formatting;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Core;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utils;
using PelvaVio.Core.Win32;
using BelnoRen;
using BelnoRen.Core;
using BelnoRen.Proto;
using BelnoRen.Rest;
using StringComparer = System.StringComparer;

namespace PelvaVio.Client.DataModel.Services
{
    internal class UserLockManager : IServerLockManager
    {
        private readonly UserCredentials _userCred;
        private readonly string _storageFile;
        /// <summary>
        /// Maps a document's DavUri, compared ordinally so case matters, to the server response for
        /// its lock; the restore thread and callers share it, hence the lock statements around
        /// every use.
        /// </summary>
        private readonly Dictionary<string, NodeResponse.Types.Message> _locks;

        private static readonly ILog Logger = LogManager.GetLogger();

        public UserLockManager(UserCredentials userCred)
        {
            _userCred = userCred;
            _storageFile = Path.Combine(_userCred.UserCacheFolder, "locks.data");
            _locks = new Dictionary<string, NodeResponse.Types.Message>(StringComparer.Ordinal);
            // Runs on its own thread, so the constructor returns before saved locks are loaded,
            // and an entry added in the meantime is overwritten by the file's entry for the same
            // URI when the merge runs.
            RestoreLockDataWorker();
        }

        private void RestoreLockDataWorker()
        {
            new Thread(_ => RestoreLockData()).Start();
        }

        /// <summary>
        /// A new connection is built on every access: the one from the shared HTTP REST service if
        /// that lookup succeeds, otherwise, on any exception, one built from the user's
        /// credentials.
        /// </summary>
        private RestConnection Connection
        {
            get
            {
                try
                {
                    return new RestConnection(ServiceManager.Get<IHttpRestService>());
                } catch
                {
                    return new RestConnection(_userCred);
                }
            }
        }

        /// <summary>
        /// Asks for the node alone, with no children, plus the version, extended and lock
        /// properties that the lock and unlock paths read.
        /// </summary>
        private static NodeOptions NodeOptions
        {
            get { return new NodeOptions {Children = 0, IncludeVersionProperties = true, IncludeExtendedProperties = true, IncludeLockProperties = true}; }
        }

        private string CurrentUserUploadTempLocation
        {
            get
            {
                string userId = BusinessObjects.UserInfo.Get().Id;
                // Keeps only the text after the last ':', so "a:b:c" becomes "c"; a null id
                // becomes "".
                userId = userId == null ? "" : userId.IndexOf(':') >= 0 ? userId.Substring(userId.LastIndexOf(':') + 1) : userId;
                // The decoded id is turned into a Guid and written in "N" form, 32 hex digits
                // without hyphens, as the folder name; new Guid throws unless the decoded bytes
                // number exactly 16.
                return Path.Combine(_userCred.BelnoRenAppDataFolder, "UploadTemp", new Guid(UniqueId.Decode(userId)).ToString("N"));
            }
        }

        private static bool IsMd5Equal(String path, NodeResponse.Types.Message document)
        {
            String md5File = Hash.ComputeMD5(path);
            // The server's hex digest is decoded and re-encoded as Base64 before the string
            // comparison, so the two match only when both sides hold the same digest bytes in
            // Base64.
            return (md5File == Convert.ToBase64String(HexEncoding.DecodeBytes(document.VersionExProperties.Md5)));
        }

        public NodeResponse.Types.Message Lock(NodeResponse.Types.Message document, string versionId = null)
        {
            Logger.DebugFormat("Locking Document: {0}", document.DavUri);

            try
            {
                NodeResponse.Types.Message response;
                // versionId acts only as a switch: its value is never sent, and a conditional lock
                // uses the document's own version number instead, cast to uint.
                if (versionId==null || document.VersionExProperties.Version==0)
                    response = Connection.UpdateNode(new AbsolutePath(document.DavUri), new ChangeNodeRequest.Builder().SetLock(new LockNodeRequest().ToBuilder().SetLockType(LockType.Allow).Build()).Build());
                else
                    response = Connection.UpdateNode(new AbsolutePath(document.DavUri), new ChangeNodeRequest.Builder().SetLock(new LockNodeRequest().ToBuilder().SetLockType(LockType.Allow).SetLockOption(LockOptions.IfVersion).SetLockIfVersion((uint)document.VersionExProperties.Version).Build()).Build());
                // Only a successful server response reaches the cache; failures are logged and
                // rethrown, leaving the cache unchanged.
                AddUpdateLock(response);
                return response;
            } catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Touches only the local record, never the server: a cached entry is removed, the file is
        /// rewritten and an unlock success event is published, while errors are logged and
        /// swallowed.
        /// </summary>
        public void RemoveLockFromCache(NodeResponse.Types.Message document)
        {
            try
            {
                lock (_locks)
                {
                    NodeResponse.Types.Message docLock;
                    if (_locks.TryGetValue(document.DavUri, out docLock))
                    {
                        RemoveLock(docLock);
                    }
                }
            } catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public NodeResponse.Types.Message RequestUnlock(NodeResponse.Types.Message document)
        {
            try
            {
                lock (_locks)
                {
                    NodeResponse.Types.Message documentLock;
                    if (!_locks.TryGetValue(document.DavUri, out documentLock))
                    {
                        // With no cached entry, the current lock state is fetched from the server,
                        // bypassing the client cache.
                        documentLock = Connection.FetchItemBypassCache(new AbsolutePath(document.DavUri), NodeOptions);
                    }

                    var unlockRequestEventArgs = new UnlockRequestedEventArgs(documentLock.VersionExProperties.Uuid, documentLock.DavUri, documentLock.FileExProperties.VersionId);
                    UnlockRequestedEventArgs.Publish(unlockRequestEventArgs);
                    // Subscribers may cancel the unlock; the lock record is then returned
                    // unchanged and the server is never contacted.
                    if (unlockRequestEventArgs.IsCancelled)
                    {
                        Logger.DebugFormat("Unlock VETO: {0}", document.DavUri);
                        return documentLock;
                    }

                    Logger.DebugFormat("Unlocking Document: {0}", document.DavUri);

                    // The server call is made while holding _locks, so other lock operations wait
                    // until it returns.
                    var response = Connection.UpdateNode(new AbsolutePath(document.DavUri), new ChangeNodeRequest.Builder().SetUnlock(new UnlockNodeRequest()).Build());
                    RemoveLock(document);
                    return response;
                }
            } catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Same as the other overload but publishes no UnlockRequested event, so no subscriber can
        /// stop the unlock; RestoreLockData uses it.
        /// </summary>
        public NodeResponse.Types.Message RequestUnlock(NodeResponse.Types.Message document, Boolean bypassVeto)
        {
            try
            {
                lock (_locks)
                {
                    NodeResponse.Types.Message documentLock;
                    if (!_locks.TryGetValue(document.DavUri, out documentLock))
                    {
                        // If the node no longer exists, this fetch throws before any unlock, which
                        // RestoreLockData uses to drop the entry.
                        documentLock = Connection.FetchItemBypassCache(new AbsolutePath(document.DavUri), NodeOptions);
                    }

                    Logger.DebugFormat("Unlocking Document: {0}", document.DavUri);

                    var response = Connection.UpdateNode(new AbsolutePath(document.DavUri), new ChangeNodeRequest.Builder().SetUnlock(new UnlockNodeRequest()).Build());
                    RemoveLock(document);
                    return response;
                }
            } catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// The local copy lives at UserEditCacheFolder / hex of the decoded parent-folder Uuid /
        /// file name; the result is true only when that file exists and is in use.
        /// </summary>
        public Boolean DocumentInUse(NodeResponse.Types.Message document)
        {
            var fileNode = (FileNode)RestObject.CreateNode(Connection, document);
            var folder = (FolderNode)fileNode.GetParent();
            var path = Path.Combine(_userCred.UserEditCacheFolder, HexEncoding.EncodeBytes(UniqueId.Decode(folder.Node.VersionExProperties.Uuid)), fileNode.Name);
            if (File.Exists(path) && FileUsageDetection.IsFileInUse(path))
            {
                return true;
            }
            return false;
        }

        public NodeResponse.Types.Message ForceUnlock(NodeResponse.Types.Message document)
        {
            try
            {
                //First let's see if the file is in use by someone
                var fileNode = (FileNode)RestObject.CreateNode(Connection, document);
                var folder = (FolderNode)fileNode.GetParent();
                var path = Path.Combine(_userCred.UserEditCacheFolder, HexEncoding.EncodeBytes(UniqueId.Decode(folder.Node.VersionExProperties.Uuid)), fileNode.Name);
                // An open local copy stops the unlock before the cache or server is touched, and
                // the LockViolationException reaches the caller through the rethrow below.
                if (File.Exists(path) && FileUsageDetection.IsFileInUse(path))
                {
                    throw new LockViolationException(new Exception(String.Format("{0} is currently open in another program.  Save your changes, then close the file.", Path.GetFileName(path))));
                }

                lock (_locks)
                {
                    NodeResponse.Types.Message documentLock;
                    if (!_locks.TryGetValue(document.DavUri, out documentLock))
                    {
                        documentLock = Connection.FetchItemBypassCache(new AbsolutePath(document.DavUri), NodeOptions);
                    }

                    var unlockRequestEventArgs = new UnlockRequestedEventArgs(documentLock.VersionExProperties.Uuid, documentLock.DavUri, documentLock.FileExProperties.VersionId);
                    UnlockRequestedEventArgs.Publish(unlockRequestEventArgs);
                    if (unlockRequestEventArgs.IsCancelled)
                    {
                        Logger.DebugFormat("Unlock VETO: {0}", document.DavUri);
                        return documentLock;
                    }

                    Logger.DebugFormat("Unlocking Document: {0}", document.DavUri);

                    // A lock held by this user is released normally; anyone else's lock needs an
                    // administrative unlock. The check reads the passed document, not the cached
                    // or fetched lock.
                    var response = Connection.UpdateNode(new AbsolutePath(document.DavUri), document.LockExProperties.IsLockedByMe ?
                        new ChangeNodeRequest.Builder().SetUnlock(new UnlockNodeRequest()).Build() :
                        new ChangeNodeRequest.Builder().SetUnlock(new UnlockNodeRequest().ToBuilder().SetIsAdministrative(true)).Build());
                    RemoveLock(document);
                    return response;
                }
            } 
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Packs every cached lock as a child of one wrapper message stamped with the current UTC
        /// time and writes it length-delimited; errors are only logged, so the file can fall behind
        /// the dictionary.
        /// </summary>
        private void SaveChanges()
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(8192))
                {
                    new NodeResponse.Types.Message.Builder
                    {
                        CreatedOn = DateTimeOffset.UtcNow.ToString("u"),
                        ModifiedOn = DateTimeOffset.UtcNow.ToString("u")
                    }.ClearChildren().AddRangeChildren(_locks.Values).Build().WriteDelimitedTo(stream);
                    using (FileStream fileStream = new FileStream(_storageFile + ".tmp", FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        // GetBuffer returns the whole backing array, so only Length bytes are
                        // written.
                        fileStream.Write(stream.GetBuffer(), 0, (Int32)stream.Length);
                    }
                    // Writing to .tmp first and then copying over the real file means a failure
                    // while writing leaves the previous locks.data intact.
                    File.Copy(_storageFile + ".tmp", _storageFile, true);
                    File.Delete(_storageFile + ".tmp");
                }
            } catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Removes by the argument's DavUri and still saves and publishes when no entry exists; the
        /// event is published after the lock on _locks is released.
        /// </summary>
        private void RemoveLock(NodeResponse.Types.Message response)
        {
            try
            {
                lock (_locks)
                {
                    _locks.Remove(response.DavUri);
                    SaveChanges();
                }
                UnlockRequestSuccessEventArgs.Publish(new UnlockRequestSuccessEventArgs(response.VersionExProperties.Uuid, response.DavUri, response.FileExProperties.VersionId));
            } catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Replaces any earlier entry for the same URI, then saves and publishes a lock success
        /// event outside the lock.
        /// </summary>
        private void AddUpdateLock(NodeResponse.Types.Message response)
        {
            try
            {
                lock (_locks)
                {
                    _locks[response.DavUri] = response;
                    SaveChanges();
                }
                LockRequestSuccessEventArgs.Publish(new LockRequestSuccessEventArgs(response.VersionExProperties.Uuid, response.DavUri, response.FileExProperties.VersionId));
            } catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public void RestoreLockData()
        {
            NodeResponse.Types.Message response = NodeResponse.Types.Message.DefaultInstance;

            try
            {
                lock (_locks)
                {
                    if (File.Exists(_storageFile))
                    {
                        using (FileStream fs = new FileStream(_storageFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            response = new NodeResponse.Types.Message.Builder().MergeDelimitedFrom(fs).Build();
                        }
                    }
                }

                // A missing file leaves the empty default message, so there is nothing to restore.
                if (response.ChildrenList.Count == 0)
                    return;
                
                // Merge with what's already there
                lock (_locks)
                {
                    foreach (var lockItem in response.ChildrenList)
                        _locks[lockItem.DavUri] = lockItem;
                    SaveChanges();
                }

                // Go through the checked out folder, see what still has open files and make sure the locks are maintained.
                var uploadTempFiles = new Dictionary<String, String>();

                try
                {
                    // A missing upload folder throws here; the outer catch logs it and the loop
                    // below runs with an empty set.
                    foreach (string filename in Directory.GetFiles(CurrentUserUploadTempLocation, "*.upload", SearchOption.TopDirectoryOnly))
                    {
                        try
                        {
                            NodeResponse.Types.Message data;
                            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                data = new NodeResponse.Types.Message.Builder().MergeDelimitedFrom(fs).Build();
                                // Add throws when a second .upload file carries the same Uuid;
                                // that file's error is logged and the first one is kept.
                                uploadTempFiles.Add(data.VersionExProperties.Uuid, data.VersionExProperties.Uuid);
                            }
                        } catch (Exception e)
                        {
                            Logger.Error(e);
                        }
                    }
                } catch (Exception e)
                {
                    Logger.Error(e);
                }
                
                foreach (var data in response.ChildrenList)
                {
                    try
                    {
                        var fileNode = (FileNode)RestObject.CreateNode(Connection, data);
                        if (fileNode != null)
                        {
                            var folder = (FolderNode)fileNode.GetParent();
                            var path = Path.Combine(_userCred.UserEditCacheFolder, HexEncoding.EncodeBytes(UniqueId.Decode(folder.Node.VersionExProperties.Uuid)), fileNode.Name);

                            bool openInProgram = File.Exists(path) && FileUsageDetection.IsFileInUse(path);
                            if (!openInProgram)
                            {
                                // A local copy that exists but no longer matches the server's MD5
                                // counts as open too, since it holds unsaved edits.
                                openInProgram = File.Exists(path) && !IsMd5Equal(path, data);
                            }

                            if (openInProgram)
                            {
                                // Re-takes a plain lock, with no version check, and ignores
                                // failures so the other entries are still processed.
                                try { Lock(data, null); } catch { }
                            }

                            bool uploading = uploadTempFiles.ContainsKey(data.VersionExProperties.Uuid);
                            if (uploading)
                            {
                                // An open copy can also be uploading, so both this event and the
                                // re-lock above may happen for one entry.
                                try { UnlockRequestSuccessEventArgs.Publish(new UnlockRequestSuccessEventArgs(data.VersionExProperties.Uuid, data.DavUri, data.FileExProperties.VersionId)); } catch { }
                            }

                            if (!openInProgram && !uploading)
                            {
                                // Released without the veto event; a not-found error means the
                                // node is gone, so its saved entry is dropped.
                                try { this.RequestUnlock(data, true); } catch (Exception e)
                                {
                                    if (ServerError.IsObjectNotFound(e))
                                        RemoveLock(data);
                                }
                            }
                        }
                    } catch (Exception e)
                    {
                        // Any other failure for this entry is logged and the loop moves on; a
                        // not-found node also loses its saved entry.
                        if (ServerError.IsObjectNotFound(e))
                            RemoveLock(data);
                        Logger.Error(e);
                    }
                }
            } catch (Exception e)
            {
                Logger.Error(e);
            }
        }
    }
}
