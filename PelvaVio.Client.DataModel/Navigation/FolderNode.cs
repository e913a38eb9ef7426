/*
 * Wraps a server folder and the operations on its children. Listings come through the base
 * enumerator, and creating or uploading clears the cache so the next listing is fetched again.
 * Uploads turn local files into FileNode objects built from the server's reply. When a single
 * upload carries properties and the folder's storage is local, those properties first pass through
 * the local data processor along with the folder's account name. StorageLocation and AccountName
 * are derived lazily from the node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Local;
using PelvaVio.Client.DataModel.Objects;
using BelnoRen.Core;
using BelnoRen.Proto;
using BelnoRen.Rest;

namespace PelvaVio.Client.DataModel.Navigation
{
    public class FolderNode : RestObject
    {
        public FolderNode(RestConnection conn, AbsolutePath uri)
            : base(conn, uri)
        {
        }

        public FolderNode(RestConnection conn, NodeResponse.Types.Message node)
            : base(conn, node)
        {
        }

        public override string GetTypeName()
        {
            return "Folder";
        }


        public FolderNode FullChildren(int depth, int maxChildren, bool cached = true)
        {
            // Fetches this folder with children down to depth levels and maxChildren per page,
            // then builds a new node from the reply. The cast throws if the reply is not a folder.
            var message = Connection.FetchItem(Uri, cached, o =>
                                                                    {
                                                                        o.Children = depth;
                                                                        o.PerPage = maxChildren;
                                                                    });
            return (FolderNode)RestObject.CreateNode(Connection, message);
        }

        public IEnumerable<FolderNode> GetFolders(bool cached = true)
        {
            return GetEnumerator<FolderNode>(cached);
        }

        public IEnumerable<FileNode> GetFiles(bool cached = true)
        {
            return GetEnumerator<FileNode>(cached);
        }

        public FolderNode CreateFolder(string name, ReplaceOnConflict replaceFiles = ReplaceOnConflict.Fail)
        {
            // Clearing first makes the next GetFolders call fetch a listing that includes the new
            // folder.
            ClearCache();
            // replaceFiles is passed through to decide what happens when the name already exists.
            return Connection.CreateFolder(Uri.ToString(), name, replaceFiles);
        }

        public IEnumerable<FileNode> UploadFiles(ReplaceOnConflict replaceFiles, string[] fromPath, out KeyValuePair<string, Exception>[] errors)
        {
            // When no paths are given, errors stays null and the empty array is returned without
            // any server call.
            errors = null;
            if (fromPath == null || fromPath.Length == 0)
                return new FileNode[0];

            List<FileInfo> filesToUp = new List<FileInfo>(fromPath.Length);
            foreach (string s in fromPath)
            {
                FileInfo finfo = new FileInfo(s);
                // Paths that do not exist are dropped silently and do not appear in errors, so
                // three paths with one missing upload two files.
                if (finfo.Exists)
                {
                    filesToUp.Add(finfo);
                }
            }
            return UploadFiles(replaceFiles, filesToUp.ToArray(), out errors);
        }
        public IEnumerable<FileNode> UploadFiles(ReplaceOnConflict replaceFiles, FileInfo[] finfo, out KeyValuePair<string, Exception>[] errors)
        {
            // All files go up in one call, and each child in the reply becomes one FileNode in the
            // returned list. Failures come back through errors as the connection reports them.
            var col = Connection.CreateFolder(Uri, replaceFiles, finfo, out errors);
            var files = new List<FileNode>();
            foreach (var f in col.ChildrenList)
                files.Add((FileNode)RestObject.CreateNode(Connection, f));

            // Cleared after the upload so the next GetFiles call fetches a listing that includes
            // the new files.
            ClearCache();
            return files;
        }

        public FileNode UploadFile(ReplaceOnConflict replaceFiles, string name, string desc = null, PelvaVio.Client.DataModel.Objects.DocPropertyInfo props = null)
        {
            //Check for Local storage type and pre-process the properties
            DocumentProperties protoDocProps = null;
            // StorageLocation is read only when props is given, because && stops at a null props.
            // Reading it may refresh the node.
            if (props != null && this.StorageLocation == FolderExtendedProperties.Types.StorageLocation.LOCAL)
            {
                DocumentProperties postProps = props.Build();
                // For local storage the built properties go through the local data processor, with
                // this folder's account name, before the file is created.
                protoDocProps = ServiceManager.Instance.Get<ILocalDataProcessor>().ProcessDocumentProperties(postProps, AccountName);
            }
            else if (props != null)
            {
                protoDocProps = props.Build();
            }

            var file = Connection.CreateFile(Uri, replaceFiles, name, desc, protoDocProps);

            
            return (FileNode)RestObject.CreateNode(Connection, file);
        }
        
        // Local Purge 
        #region Local Purge
        public  FolderExtendedProperties.Types.StorageLocation StorageLocation
        {
            get { 
                // Refreshes when either the folder properties or their storage location are
                // missing from the fetched node.
                if ( Node.HasFolderExProperties == false ||
                     Node.FolderExProperties.HasStorageLocation == false ) {
                    Refresh();
                }

                return Node.FolderExProperties.StorageLocation;
            }
        }

        private string _accountName;
        public string AccountName
        {
            get
            {
                // Only the name is kept here. It comes from the first account whose DavUri string
                // is a prefix of this folder's DavUri, and with no match it stays empty and the
                // search repeats next time.
                if (String.IsNullOrEmpty(_accountName))
                {
                    var accounts = Connection.PathRoot.GetAccounts();
                    foreach (var account in accounts)
                    {
                        if (Node.DavUri.ToString().StartsWith(account.DavUri.ToString()))
                        {
                            _accountName = account.Name;
                            break;
                        }
                    }
                }
                return _accountName;
            }
        }
        #endregion 
    }
    
}
