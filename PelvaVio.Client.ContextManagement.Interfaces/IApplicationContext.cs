using System;
using System.ComponentModel;
using System.IO;
using PelvaVio.Client.BusinessObjects;
using AppContext = PelvaVio.Client.BusinessObjects.AppContext;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// Describes where the restore files for a context live and which file pattern selects them.
    /// </summary>
    public interface IApplicationContextRestore
    {
        IApplicationContext Context { get; }
        string Directory { get; }
        string FilePattern { get; }
    }

    /// <summary>
    /// Directory can be set so that callers can redirect where the backup is written.
    /// </summary>
    public interface IApplicationContextBackup
    {
        IApplicationContext Context { get; }
        bool Available { get; }
        string Folder { get; }
        string FilePattern { get; }
        string FilePath { get; }
        string Directory { get; set; }
    }

    public interface IApplicationContext : INotifyPropertyChanged
    {
        /// <summary>
        /// Create details related to this application context
        /// </summary>
        /// <param name="hst"></param>
        /// <returns>IApplicationContextDetails</returns>
        IApplicationContextDetails CreateDetails(HostInfo hst);

        /// <summary>
        /// Gets the application type used
        /// </summary>
        string ApplicationType { get; }

        IPropertyContainer AsPropertyContainer();

        /// <summary>
        /// Gets if this is associated with a company in QuickBooks.... normally this will be true.
        /// </summary>
        bool Associated { get; }

        /// <summary>
        /// Retrieves the BelnoRen Name of this Application Context
        /// </summary>
        string VaultName { get; }

        /// <summary>
        /// Retrieves the BelnoRen ID of this Application Context
        /// </summary>
        string VaultId { get; }

        /// <summary>
        /// Return true if the vault and name are the same
        /// </summary>
        bool AutomaticKeepForever { get; }

        /// <summary>
        /// Gets the name of this Application context.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the BelnoRen Lookup ID of this Application context. This differs
        /// from the BelnoRen ID in that it is unique upon the server.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Together with BackupTimes and BackupDownCount, this feeds the ShouldBackup and Postpone
        /// decisions.
        /// </summary>
        bool BackupsOn { get; set; }

        /// <summary>
        /// How many times should we back up this container
        /// </summary>
        int BackupTimes { get; set; }

        /// <summary>
        /// How many times has this container been down
        /// </summary>
        int BackupDownCount { get; set; }

        /// <summary>
        /// Allow clients to treat this otherwise read-only object as though it's dirty.
        /// </summary>
        bool IsDirty { get; set; }

        /// <summary>
        /// Decides whether a backup is due, before any request to back up now.
        /// </summary>
        bool ShouldBackup();

        /// <summary>
        /// Called when an application container has been successfully backed up.
        /// </summary>
        void OnSuccessfulBackup();

        /// <summary>
        /// Called when it's time to reschedule a backup
        /// </summary>
        void Postpone();

        /// <summary>
        /// Refreshes this context from server info.
        /// </summary>
        void Update(AppContextInfo appContext);
        AppContext CreateContext();
        /// <summary>
        /// Creates the server-side context with the given backup settings and returns the result as
        /// a new application context.
        /// </summary>
        IApplicationContext Provision(AppContext ctx, int backupTimes, bool backupOn);
        void NotifyClose(HostInfo info);
        void NotifyOpen(HostInfo info);
        IApplicationContext CreateFrom(IApplicationContextDetails dtls, string useName);
        /// <summary>
        /// Returns the stored association and outputs the name kept with it.
        /// </summary>
        string ReadAssociation(out string name);
        void WriteAssociation(); 
        void DeleteAssociation();
        void PersistLocalInformation();
        void ClearLocalInformation();

        /// <summary>
        /// Return true if we've been created with server info. False otherwise
        /// </summary>
        bool Exists { get; }

        /// <summary>
        /// Return true if we should try to auto add a company handled by this app context
        /// that wasn't found originally during a bulk scan.
        /// </summary>
        /// <returns></returns>
        bool ShouldTryToAutoAdd();

        /// <summary>
        /// Create a restore information object describing how to restore this app context
        /// </summary>
        /// <returns></returns>
        IApplicationContextRestore CreateRestore();

        /// <summary>
        /// Create a backup information object describing how to backup this app context
        /// </summary>
        IApplicationContextBackup CreateBackup(string folder);
    }

    public interface IApplicationContextDetails : IHaveUserContext
    {
        /// <summary>
        /// Get the host information for this particular IApplicationContext
        /// </summary>
        HostInfo HostInfo { get; }
        
        IApplicationContextDetails Clone();

        /// <summary>
        /// Name of this application context
        /// </summary>
        string Name { get; }

        IApplicationContext CreateNew(string useName);
        IApplicationContext CreateFailed(string useName, string association);
        IApplicationContext CreateFrom(AppContext context, string useName);
        string ReadAssociation(out string name);
        /// <summary>
        /// The mapping here defines type equality for every ItemObjectType built from these
        /// details.
        /// </summary>
        string MapTypeToFolder(string type);
    }
}
