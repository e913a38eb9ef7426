/*
 * Wraps one file on the server: most properties read straight from the Node message as last
 * fetched, and actions go either to the connection or to services from ServiceManager, namely the
 * document cache and the lock manager. Read, SaveToFile, Open and OpenWith first call Update,
 * which refreshes Node only when the server reports a newer version, and then hand this node to
 * the document cache. Rename, Delete and MoveTo drop the cached document before the server call.
 * Every lock call ends with Update and Refresh, so lock state follows the server even after a
 * failure. Account name and id are looked up once and kept in fields.
 */
using System;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.DataModel.Objects;
using BelnoRen.Core;
using BelnoRen.Proto;
using CSharpTest.Net.Formatting;
using BelnoRen.Rest;
using Convert = System.Convert;
using PelvaVio.Core.Crypto;
using BelnoRen.Exceptions;
using PelvaVio.Client.Common.Interfaces.Local;

namespace PelvaVio.Client.DataModel.Navigation
{
    public class FileNode : RestObject
    {
        internal FileNode(RestConnection conn, AbsolutePath uri)
            : base(conn, uri)
        {
        }

        internal FileNode(RestConnection conn, NodeResponse.Types.Message node)
            : base(conn, node)
        {
        }

        public Int64 Size
        {
            get { return Node.Size; }
        }

        public string MD5ChecksumBase16
        {
            get { return Node.VersionExProperties.Md5; }
        }

        public string MD5ChecksumBase64
        {
            // Decodes the hex checksum into bytes and re-encodes them as Base64, so the same
            // digest can be compared with values in that form, as UploadVersion does.
            get { return Convert.ToBase64String(HexEncoding.DecodeBytes(MD5ChecksumBase16)); }
        }

        public override bool HasChildren { get { return false; } }

        public bool IsOpening { get; private set; }

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Removes this file from the document cache before renaming on the server. Delete and
        /// MoveTo below do the same, so no cached copy outlives the change.
        /// </summary>
        public override void Rename(string value, string description = null)
        {
            ServiceManager.Get<IDocumentCache>().RemoveCache(this);
            base.Rename(value, description);
        }

        public override void Delete()
        {
            ServiceManager.Get<IDocumentCache>().RemoveCache(this);
            base.Delete();
        }

        public override RestObject MoveTo(FolderNode folder, ReplaceOnConflict replace = ReplaceOnConflict.Fail)
        {
            ServiceManager.Get<IDocumentCache>().RemoveCache(this);
            return base.MoveTo(folder, replace);
        }

        public string Extension
        {
            get
            {
                // Gives the lower-cased suffix from the last dot, dot included. "Report.PDF" gives
                // ".pdf", while "README" has no dot and gives ".", which GetTypeName treats as no
                // extension.
                var i = Name.LastIndexOf('.');
                return i < 0 ? "." : Name.Substring(i).ToLower();
            }
        }
        public string ExtensionNoDot
        {
            get
            {
                // Splits the same way but drops the dot. "Report.PDF" gives "pdf", "README" gives
                // an empty string, and a name ending in a dot such as "a." also gives an empty
                // string.
                var i = Name.LastIndexOf('.');
                return i < 0 ? string.Empty : Name.Substring(i + 1).ToLower();
            }
        }

        public bool HasCompleted
        {
            get { return Node.FileExProperties.DocumentState == DocumentState.DocumentStateCompleted; }
        }

        public string EmailLink
        {
            // Uses the preview link when the node carries one and falls back to the plain link
            // otherwise.
            get { return Node.HasPreviewLinkUri ? Node.PreviewLinkUri : Node.LinkUri; }
        }
        public string DownloadLink
        {
            get { return Node.DownloadLinkUri; }
        }

        public string PreviewUrl
        {
            get { return Node.PreviewLinkUri; }
        }

        public string LastModifiedBy
        {
            get { return Node.FileExProperties.LastModifiedBy; }
        }

        public DocPropertyInfo GetProperites(bool cached = true)
        {
            // With cached false the node is refetched before the properties are read. With true
            // they come from whatever Node already holds.
            if (!cached)
                RefreshWith(Connection.FetchItem(Uri, false, null));

            return new DocPropertyInfo(Node.FileExProperties.DocumentProperties);
        }

        public void SetProperties(DocPropertyInfo propInfo)
        {
            RefreshWith(Connection.SetDocProperties(Uri, propInfo));
        }

        /// <summary>
        /// Works as read-modify-write: it fetches fresh properties, lets the caller change them,
        /// sends the whole set back and refreshes Node from the reply.
        /// </summary>
        public void SetProperties(Action<DocPropertyInfo> changes)
        {
            var dpi = GetProperites(false);
            changes(dpi);
            RefreshWith(Connection.SetDocProperties(Uri, dpi));
        }

        public bool UploadVersion(string srcFile)
        {
            // If the local file's MD5 equals the server's Base64 checksum, nothing is uploaded and
            // the method returns false. Otherwise it replaces the version, refreshes Node from the
            // returned node and returns true.
            string p = Hash.ComputeMD5(srcFile);
            if (p == MD5ChecksumBase64)
                return false;

            var newFileVersion = Connection.ReplaceVersion(Node, srcFile, p);
            RefreshWith(newFileVersion);
            return true;
        }

        public void Update(CacheFlags control)
        {
            // Only LatestVersion does anything here. The item is fetched past the cache, and Node
            // is refreshed only when the server's version number is higher: local 3 against server
            // 4 refreshes, while 4 against 4 does not.
            if (control == CacheFlags.LatestVersion)
            {
                var node = Connection.FetchItemBypassCache(Uri, null, null, null);
                if (node.VersionExProperties.Version > Node.VersionExProperties.Version)
                    Refresh();
            }
        }

        public Stream Read(CacheFlags control = CacheFlags.LatestVersion)
        {
            // Each content method runs Update first, so the document cache is handed a node that
            // already reflects the newest version.
            Update(control);
            return ServiceManager.Get<IDocumentCache>().ReadFromCache(this);
        }

        public void SaveToFile(string fileName, Action<int> progress, CacheFlags control = CacheFlags.LatestVersion)
        {
            Update(control);
            ServiceManager.Get<IDocumentCache>().SaveToFile(this, fileName, progress);
        }

        public bool Open(string verb, Action<int> progress, out Exception error, CacheFlags control = CacheFlags.LatestVersion)
        {
            Update(control);
            return ServiceManager.Get<IDocumentCache>().OpenFromCache(this, verb, progress, out error);
        }

        public bool OpenWith(EventHandler<DoWorkEventArgs> onExecute, Action<int> progress, out Exception error, CacheFlags control = CacheFlags.LatestVersion)
        {
            Update(control);
            return ServiceManager.Get<IDocumentCache>().OpenWith(this, onExecute, progress, out error);
        }

        public override string GetTypeName()
        {
            try
            {
                var extension = Extension;
                // The lookup takes two registry steps. The extension key's default value names a
                // class, and that class key's default value, or the class name itself if it has
                // none, becomes the type name.
                if (!String.IsNullOrEmpty(extension) && extension != ".")
                {
                    var fileType = Registry.GetValue(@"HKEY_CLASSES_ROOT\" + extension, null, null) as string;
                    if (fileType != null)
                        fileType = Registry.GetValue(@"HKEY_CLASSES_ROOT\" + fileType, null, fileType) as string;

                    if (fileType != null)
                        return fileType;
                }
            }
            catch
            {
                /* an exception is not unexpected */
            }
            // Reached when there is no usable extension, no registry entry, or the lookup throws.
            return "File";
        }

        private string _accountName;
        private string _accountId;

        public string AccountName
        {
            get
            {
                // The first account whose DavUri string is a prefix of this node's DavUri supplies
                // both the name and the id. If no account matches, the fields stay empty and the
                // search runs again on the next read.
                if (String.IsNullOrEmpty(_accountName))
                {
                    var accounts = Connection.PathRoot.GetAccounts();
                    foreach (var account in accounts)
                    {
                        if (Node.DavUri.ToString().StartsWith(account.DavUri.ToString()))
                        {
                            _accountName = account.Name;
                            _accountId = account.Id;
                            break;
                        }
                    }
                }

                return _accountName;
            }
        }

        public string AccountId
        {
            get
            {
                // Works like AccountName and fills both fields from the same prefix match, so
                // whichever property is read first also serves the other.
                if (String.IsNullOrEmpty(_accountId))
                {
                    var accounts = Connection.PathRoot.GetAccounts();
                    foreach (var account in accounts)
                    {
                        if (Node.DavUri.ToString().StartsWith(account.DavUri.ToString()))
                        {
                            _accountId = account.Id;
                            _accountName = account.Name;
                            break;
                        }
                    }
                }

                return _accountId;
            }
        }


        // Local Purge 
        #region Local Purge
        public FileExtendedProperties.Types.StorageLocation StorageLocation
        {
            get { 
                // Refreshes the node when the storage location was not included in the fetched
                // properties, so reading this can cost a server round trip.
                if ( Node.FileExProperties.HasStorageLocation == false ) {
                    Refresh();
                }

                return Node.FileExProperties.StorageLocation;
            }
        }

        public bool IsLocal()
        {
            return StorageLocation == FileExtendedProperties.Types.StorageLocation.LOCAL;
        }
        #endregion

        // Locks
        #region Locks

        public bool IsLocked { get { return Node.LockExProperties.LockType != LockType.NOT_LOCKED; } }
        /// <summary>
        /// These lock values come from Node as last fetched. The lock methods below refresh it
        /// after every call.
        /// </summary>
        public bool IsLockedByMe { get { return Node.LockExProperties.IsLockedByMe; } }
        public Int32 LockVersion { get { return Node.LockExProperties.LockVersion; } }
        public string LockedOwnerId { get { return Node.LockExProperties.LockOwnerId; } }
        public string LockedOwner { get { return Node.LockExProperties.LockOwnerName; } }
        public string LockedUserEmail { get { return Node.LockExProperties.LockOwnerEmail; } }

        public void TryLockFile()
        {
            try
            {
                ServiceManager.Get<IServerLockManager>().Lock(Node, null);
                // Set only when Lock returned without throwing, and nothing in this class ever
                // clears it.
                IsOpening = true;
            }
            finally
            {
                // Runs even when Lock throws, so the exception still propagates, but only after
                // Node has picked up the server's current lock state.
                Update(CacheFlags.LatestVersion);
                Refresh();
            }
        }

        public bool FileInUse()
        {
            return ServiceManager.Get<IServerLockManager>().DocumentInUse(Node);
        }

        public void TryForceUnlockFile()
        {
            try
            {
                try
                {
                    ServiceManager.Get<IServerLockManager>().ForceUnlock(Node);
                }
                catch (Exception e)
                {
                    // A missing object is ignored and the unlock counts as done. Any other error
                    // is rethrown after the finally block has refreshed Node.
                    if (!ServerError.IsObjectNotFound(e))
                        throw;
                }
            }
            finally
            {
                Update(CacheFlags.LatestVersion);
                Refresh();
            }
        }

        public void TryUnlockFile()
        {
            try
            {
                try
                {
                    // Handles errors the same way as the forced unlock, but asks for a normal
                    // unlock.
                    ServiceManager.Get<IServerLockManager>().RequestUnlock(Node);
                }
                catch (Exception e)
                {
                    if (!ServerError.IsObjectNotFound(e))
                        throw;
                }
            }
            finally
            {
                Update(CacheFlags.LatestVersion);
                Refresh();
            }
        }
        #endregion /* Locks */

        // E-signature
        #region E-signature

        public override bool CanUseESignature
        {
            get { return EffectivePermissionFlags.CanUseESignature(Node.YourPermissions); }
        }

        public void SendDocument()
        {
            try
            {
                // Opens the returned redirect with the default handler when there is one. If none
                // comes back, nothing further happens.
                var result = Connection.SendDocument(new AbsolutePath("/oauth/esig"), Node);
                if (result.HasRedirectUri)
                    System.Diagnostics.Process.Start(result.RedirectUri);
            }
            catch (SV_AccessDenied)
            {
                // When access is denied, it fetches the e-signature integration redirect for this
                // file's account, resolved through AccountId, and opens it the same way.
                var result = Connection.FetchIntegrationRedirect(new AbsolutePath("/oauth/integration"), BelnoRen.Proto.OAuthIntegrationType.ESignature, this.AccountId);
                if (result.HasRedirectUri)
                    System.Diagnostics.Process.Start(result.RedirectUri);
            }
        }
        #endregion
    }
}
