/*
 * Restores a database from a chosen backup image. The file collection is acquired first. The image
 * is then downloaded into a temporary zip through the queue manager, and the code waits for it to
 * finish. BackupBefore writes a copy of the current files under the application data folder. The
 * zip is unpacked through a filter and handed to the collection's Finish, and only after all of
 * that succeeds is the database updated in the context manager. Dispose releases the collection
 * and any temporary zip still held.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Log;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Toolbar.UI.Backup
{
  using FeatureTracking = PelvaVio.Client.Common.Interfaces.FeatureTracking;
  internal class RestoreCommand : ICommandWithStatus
  {
    private BackupImage _item;
    private IManagedTempFile _file;
    private IManagedRestoreCollection _collection;
    private IApplicationContext _database;

    private static ILog Logger = LogManager.GetLogger();

    public RestoreCommand( BackupImage item, IApplicationContext database, IManagedRestoreCollection collection )
    {
      _item = item;
      _collection = collection;
      _database = database;
    }

    public void Dispose()
    {
      if ( _collection != null )
      {
        _collection.Dispose();
        _collection = null;
      }
      if ( _file != null )
      {
        _file.Dispose();
        _file = null;
      }
    }

    private void InternalExecute( IStatusAndControl control )
    {
      _collection.AssureAcquisition();

      IManagedTempFileService service = ServiceManager.Instance.Get<IManagedTempFileService>();
      _file = service.CreateWithExtension( ".zip" );

      StatusControlSpawned spawnedStatus = new StatusControlSpawned( control );
      ServiceManager.Instance.Get<IQueueManager>().Download( spawnedStatus, new ImmediateQueue().MakeSilent(), _item.Doc, _file );
      // Blocks until the download reports completion. Cancellation by the user or by the download
      // ends the restore as OperationCanceledException.
      spawnedStatus.Wait();
      if ( control.Cancelled || spawnedStatus.Details.Success == CompleteStatus.Cancelled )
      {
        throw new OperationCanceledException();
      }
      // A download that left no file counts as a failure, carrying the download error when one
      // exists.
      if ( spawnedStatus.Details.Success == CompleteStatus.Fail || !System.IO.File.Exists( _file.Path ) )
      {
        if ( spawnedStatus.Details.Error != null )
        {
          throw new BelnoRen.Client.RestoreFailedDownloadException( spawnedStatus.Details.Error );
        }
        else
        {
          throw new BelnoRen.Client.RestoreFailedDownloadException();
        }
      }

      string backupDir = Path.Combine( ClientConstants.AppDataDirectory, "QuickBooksBackup" );
      backupDir = Path.Combine( backupDir, _database.Name );
      if ( !Directory.Exists( backupDir ) )
      {
        Directory.CreateDirectory( backupDir );
      }

      DateTime backupTime = DateTime.Now;
      // The time text follows the current culture and can contain characters not allowed in file
      // names. The loop below replaces each such character with '_', so a ':' or '/' in the time
      // becomes '_'. The millisecond part keeps two copies made within the same second apart.
      string name = string.Format( "{0}.backup.{1}.{2}.zip", _database.Name, backupTime.ToString(), backupTime.Millisecond );
      StringBuilder sb = new StringBuilder( name.Length );
      char[] chars = Path.GetInvalidFileNameChars();
      for ( int i = 0; i < name.Length; i++ )
      {
        bool good = false;
        for ( int j = 0; j < chars.Length; j++ )
        {
          if ( chars[ j ] == name[ i ] )
          {
            good = true;
            break;
          }
        }
        if (good)
        {
          sb.Append( '_' );
        }
        else
        {
          sb.Append( name[ i ] );
        }
      }
      string local = Path.Combine( backupDir, sb.ToString() );
      try
      {
        _collection.BackupBefore( control.Status, local );
        int tries = 0;
        IManagedTempDirectory unpacked = null;
          // Unpacking is tried up to four times. Failures with tries at 0, 1 and 2 retry, and the
          // fourth failure is rethrown.
          while ( true )
          {
            try
            {
              unpacked = service.Unpack(_file, new FilterExtension( new QbExtensionFilter().Filter ) );
              break;
            }
            catch
            {
              if ( tries++ < 3 )
                continue;
              throw;
            }
          }
        using ( unpacked )
        {
          _collection.Finish( control.Status, unpacked );
        }

        _file.Dispose();
        _file = null;

        try
        {
          string[] qbFiles = Directory.GetFiles( backupDir, _database.CreateRestore().FilePattern );
          List<FileInfo> sortedList = new List<FileInfo>();
          foreach ( string filePath in qbFiles )
          {
            sortedList.Add( new FileInfo( filePath ) );
          }
          sortedList.Sort( new FileCreateTimeComparer() );
          sortedList.Reverse();
        }
        catch { }
      }
      catch
      {
        // Any failure after the local copy was started deletes that copy, ignoring errors from the
        // delete. The original exception is then rethrown, so UpdateDatabase is skipped.
        if ( File.Exists( local ) )
        {
          try
          {
            File.Delete( local );
          }
          catch
          {
          }
        }
        throw;
      }
      ServiceManager.Instance.Get<IContextManager>().UpdateDatabase( _database );
    }

    /// <summary>
    /// Thread abort, cancellation and download failures pass through untouched. Any other exception
    /// is logged and reported to the status before being rethrown.
    /// </summary>
    public void Execute( IStatusAndControl control )
    {
      FeatureTracking.Handler action = null;
      try
      {
        if (action == null)
        {
          action = delegate() { InternalExecute( control ); };
        }
        FeatureTracking.CreateRestore( action );
      }
      catch ( System.Threading.ThreadAbortException )
      {
        throw;
      }
      catch ( OperationCanceledException )
      {
        throw;
      }
      catch ( BelnoRen.Client.RestoreFailedDownloadException )
      {
        throw;
      }
      catch ( Exception e )
      {
        Logger.Error( e );
        control.Status.ReportError( new ErrorDetail( e ) );
        throw;
      }
    }

    /// <summary>
    /// Unpack filter that admits only .nd and .DSN entries, compared without case. Once it has been
    /// asked about a .QBW entry, its next call waits one second before answering. A new instance is
    /// made for each unpack attempt.
    /// </summary>
    private class QbExtensionFilter
    {
      private bool _wasLastQbw = false;
      public bool Filter( string ext )
      {
        if ( _wasLastQbw )
        {
          System.Threading.Thread.Sleep( 1000 );
        }

        _wasLastQbw = StringComparer.OrdinalIgnoreCase.Equals( ext, ".QBW" );
        return StringComparer.OrdinalIgnoreCase.Equals( ext, ".nd" )
          || StringComparer.OrdinalIgnoreCase.Equals( ext, ".DSN" );
      }
    }
  }
}
