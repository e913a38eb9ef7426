/*
 * Declares the contract for tracking open user contexts: two indexers map an IUserContext or an
 * IHaveUserContext to its IHostContext, and the open and close calls accept either form. It also
 * covers the active context, database updates and lookups, and verified backups.
 */
using System.Collections.Generic;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public interface IContextManager
    {
        IHostContext this[IUserContext ctx] { get; }
        IHostContext this[IHaveUserContext ctx] { get; }

        IEnumerable<IUserContext> GetOpenContexts();
        bool IsOpen(IUserContext ctx);
        bool IsOpen(IHaveUserContext ctx);
        void CloseContext(IUserContext ctx);
        void CloseContext(IHaveUserContext ctx);
        bool GetActiveContext(out IUserContext context);
        bool IsActiveContext(IUserContext context);
        void UpdateDatabase(IApplicationContext db);
        IApplicationContext[] GetDatabases(string applicationType);
        List<IApplicationContextBackup> GetVerifiedDatabases(bool create);
        /// <summary>
        /// Associates a creation delegate with an application-type string, the same kind of key
        /// that GetDatabases takes.
        /// </summary>
        void RegisterHostContextManager(string applicationType, CreateHostContextMgrDelegate dlg);
    }
}
