using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core.Status;

namespace PelvaVio.Client.Toolbar.UI.Backup
{
  /// <summary>
  /// Completion of an automatic backup: a successful backup restarts the company's countdown, any
  /// other end postpones the backup to the next close; the record is saved and another automatic
  /// update is requested.
  /// </summary>
  internal class AutomaticBackupComplete
  {
    private IApplicationContext _database;

    internal AutomaticBackupComplete( IApplicationContext database )
    {
      _database = database;
    }

    public void OnComplete( object sender, TaskCompletedEventArgs args )
    {
      if ( args.Success )
      {
        _database.OnSuccessfulBackup();
      }
      else
      {
        _database.Postpone();
      }
      ServiceManager.Instance.Get<IContextManager>().UpdateDatabase( _database );
      RequestAutomaticUpdateEventArgs.Publish( this );
    }
  }
}
