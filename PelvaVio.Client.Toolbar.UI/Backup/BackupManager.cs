/*
 * Singleton service that listens on the event broker for backup and restore requests. Plain backup
 * and restore requests open the interactive FileBackupTask or FileRestoreTask over a fresh
 * BackupInfo or RestoreInfo. A backup-now request for one database does one of two things: it
 * spawns an automatic backup when the context says one is due, or it updates that database in the
 * context manager and asks for an automatic update. The constructor registers with the broker, and
 * Dispose unregisters.
 */
using System;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Configuration;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.Toolbar.UI.Backup
{
  [SingletonAttribute( ServiceLocation.ClientOnly, ServiceConfiguration.DataDependant, Priority = ServiceLoadPriority.Middle )]
  internal class BackupManager : IDisposable
  {
    private BackupManager()
    {
      ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber( this );
    }

    private void BackupNow( IApplicationContextBackup database )
    {
      // Returns silently when no connection can be made, or when the event carries no database or
      // context.
      if ( !ServiceManager.Instance.Get<IConnectionManager>().ConnectionDetails.CanConnect || database == null || database.Context == null )
      {
        return;
      }

      if ( database.Context.ShouldBackup() )
      {
        BackupItem item = new BackupItem( database );
        // Polls for the backup lock up to five times, one second apart. The task is spawned even
        // if the lock is still not held after about five seconds.
        int tries = 5;
        while ( tries > 0 && !item.CanBackupNow )
        {
          System.Threading.Thread.Sleep( 1000 );
          item.RetryBackupRestoreLock();
          tries--;
        }
        AutomaticBackupTask task = new AutomaticBackupTask( null, item );
        AutomaticBackupComplete result = new AutomaticBackupComplete( database.Context );
        task.Spawn( result.OnComplete );
        return;
      }

      // No backup is due, so the database is only updated and an automatic update is requested.
      ServiceManager.Instance.Get<IContextManager>().UpdateDatabase( database.Context );
      RequestAutomaticUpdateEventArgs.Publish( this );
    }

    [PelvaVio.Core.EventBroker.EventSubscription( "event://PelvaVio/RestoreRequest" )]
    public void OnRequestRestore( object sender, RequestRestoreEventArgs restore )
    {
      Restore();
    }

    [PelvaVio.Core.EventBroker.EventSubscription( "event://PelvaVio/BackupRequestNow" )]
    public void OnRequestBackupNow( object sender, RequestBackupNowEventArgs backup )
    {
      BackupNow( backup.Data );
    }

    [PelvaVio.Core.EventBroker.EventSubscription( "event://PelvaVio/BackupRequest" )]
    public void OnRequestBackup( object sender, RequestBackupEventArgs args )
    {
      Backup();
    }

    private static void Restore()
    {
      FileRestoreTask restore = new FileRestoreTask( null, Resources.RestoreFromBelnoRenTitle, Resources.RestoreFromBelnoRenSubTitle, new RestoreInfo() );
      restore.Spawn();
    }

    private static void Backup()
    {
      FileBackupTask backup = new FileBackupTask( null, Resources.BackupToBelnoRenTitle, Resources.BackupToBelnoRenSubTitle, new BackupInfo() );
      backup.Spawn();
    }

    #region IDisposable Members

    public void Dispose()
    {
      ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber( this );
    }

    #endregion
  }
}
