using System;
using System.IO;

using PelvaVio.Client.Common.Interfaces.Local;
using PelvaVio.Client.DataModel.Navigation;

using BelnoRen.Core;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Local
{
    /// <summary>
    /// Implements ILocalAccountContext interface methods to
    /// perform local client operations.
    /// </summary>
    [ServiceImplementation(
        ServiceLocation.InProcess, 
            ServiceConfiguration.Singleton, 
            typeof(ILocalAccountContext))]
    internal class LocalAccountContext : ILocalAccountContext
    {
        /// <summary>
        /// Gets the connection.
        /// </summary>
        private RestConnection Connection
        {
            get
            {
                try
                {
                    // Any failure to get the REST service falls back to a RestConnection built
                    // without one.
                    return new RestConnection(ServiceManager.Get<IHttpRestService>());
                }
                catch
                {
                    return new RestConnection();
                }
            }
        }

        /// <summary>
        /// Gets account name of the node.
        /// </summary>
        /// <param name="msgIHaveAccountName">The node response message.</param>
        /// <returns>The node's account name.</returns>
        public string GetAccountName(NodeResponse.Types.Message msgIHaveAccountName)
        {
            // Only folder and file nodes carry an account name; any other node type throws.
            if (msgIHaveAccountName.NodeType == NodeType.FolderNode)
                return new FolderNode(Connection, msgIHaveAccountName).AccountName;
            if (msgIHaveAccountName.NodeType == NodeType.FileNode)
                return new FileNode(Connection, msgIHaveAccountName).AccountName;
            throw new InvalidOperationException();
        }
    }
}
