using System;
using System.Collections.Generic;
using BelnoRen.Core;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Navigation
{
    /// <summary>
    /// Node for a container that holds other containers and vaults; children are read through the
    /// base enumerator, optionally from cache.
    /// </summary>
    public class ContainerNode : RestObject
    {
        internal ContainerNode(RestConnection conn, AbsolutePath uri)
            : base(conn, uri)
        {

        }
        internal ContainerNode(RestConnection conn, NodeResponse.Types.Message node)
            : base(conn, node)
        {

        }

        public IEnumerable<ContainerNode> GetContainers(bool cached = true)
        {
            return GetEnumerator<ContainerNode>(cached);
        }

        public IEnumerable<VaultNode> GetVaults(bool cached = true)
        {
            return GetEnumerator<VaultNode>(cached);
        }

        public FolderNode CreateVault(string name, ReplaceOnConflict replaceFiles = ReplaceOnConflict.Fail)
        {
            ClearCache();
            // The replaceFiles argument is passed on to the call. The cache
            // is cleared first so the next listing shows the new folder.
            return Connection.CreateFolder(Uri.ToString(), name, replaceFiles);
        }
    }
}
