/*
 * Offers one database for backup only. Construction acquires a file collection over the database's
 * directory and pattern, plus "*.nd" files. CreateBackupTask builds a BackupCommand around that
 * collection, then clears the item's own reference; the command holds it from then on, and the
 * item's Dispose no longer releases it. CanBackupNow and later backup calls acquire a fresh
 * collection once the previous one has been handed off.
 */
using System;
using System.Windows.Forms;
using System.IO;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Configuration;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core;
using PelvaVio.Core.Threading;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Client.Toolbar.UI.AutomaticSave;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Toolbar.UI.Backup
{
  internal class BackupItem : BackupBase, IBackupItem
  {
    internal BackupItem( IApplicationContextBackup database )
      : base( database )
    {
      CreateCollection();
    }

    public override bool Confirm
    {
      // Backups never ask for confirmation, unlike the base check for files already at the
      // location.
      get { return false; }
    }

    public bool CanBackupNow
    {
      get 
      {
        if ( Collection == null )
        {
          RetryBackupRestoreLock();
        }
        return Collection != null && Collection.CanPerform;
      }
    }

    /// <summary>
    /// This item only backs up; restore members throw NotSupportedException, as RestoreItem's
    /// backup members do.
    /// </summary>
    public bool CanRestoreNow
    {
      get { throw new NotSupportedException(); }
    }

    public ExecuteTaskDelegate CreateRestoreTask( IBackupImage backupImage )
    {
      throw new NotSupportedException();
    }

    public void RetryBackupRestoreLock()
    {
      CreateCollection();
    }

    protected override IAcquiredCollection CreateCollectionInternal()
    {
      return ServiceManager.Instance.Get<IManagedTempFileService>().CreateCollectionFrom( Directory, Pattern, new string[] { "*.nd" } );
    }

    public ExecuteTaskDelegate CreateBackupTask( string name, bool keepforever, bool automatic )
    {
      // FirstTime is true only on the first read. The first task reuses the collection made in the
      // constructor, and each later task acquires a new one.
      if ( !FirstTime )
      {
        RetryBackupRestoreLock();
      }
      BackupRestoreAction backup = new BackupRestoreAction( new BackupCommand( Folder, Collection as IManagedSaveCollection, name, keepforever, automatic ) );
      ExecuteTaskDelegate action = backup.Execute;
      Collection = null;
      return action;
    }
  }
}
