/*
 * Describes a disposable context tied to one host and user. It opens, ensures or closes a database
 * from its details, exposes the current database, host and access, refreshes user rights and
 * provisions new databases.
 */
using System;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public interface IHostContext : IHaveUserContext, IDisposable
    {
        bool EnsureIsOpen(IApplicationContextDetails details);
        void OpenDatabase(IApplicationContextDetails details, bool isNew);
        void CloseDatabase();
        void RefreshUserRights();
        IApplicationContext Current { get; }
        HostInfo CurrentHost { get; }
        IApplicationContext ProvisionDatabase(ProvisonCompanyContext context);
		AccessContext Access { get; }
    }
}
