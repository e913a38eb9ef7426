/*
 * Factory contract that creates an IHostContext for a HostInfo, and returns verified backups using
 * the same create flag as IContextManager.GetVerifiedDatabases.
 */
using System.Collections.Generic;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public interface IHostContextManager
    {
        IHostContext Create(HostInfo host);
        List<IApplicationContextBackup> GetVerifiedDatabases(bool create);
    }
}
