using System;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.AutomaticSave
{
  /// <summary>
  /// Backs up one company to the vault: packs the acquired company files into one zip and uploads
  /// it as a new document of the company's backup folder.
  /// </summary>
  internal class BackupCommand : ICommandWithStatus
  {
    private string _folder;
    private IManagedSaveCollection _collection;
    private string _name;
    private bool _keepForever;
    private bool _automatic;
    private IManagedTempFile _file;

    private static ILog Logger = LogManager.GetLogger();

    public BackupCommand( string folder, IManagedSaveCollection collection, string name, bool keepforever, bool automatic )
    {
      _folder = folder;
      _collection = collection;
      _name = name;
      _keepForever = keepforever;
      _automatic = automatic;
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
      // The company files stay acquired until the zip holds them.
      _collection.AssureAcquisition();
      _file = _collection.Finish( control.Status );

      DocUpload upload = DocUpload.New();
      upload.ParentId = _folder;
      upload.Name = _name;
      upload.FileExtension = ".zip";
      upload.KeepForever = _keepForever;
      upload.DocAttachments.Add( DocAttachment.New( _file ) );
      // The zip now belongs to the upload, which may still be sending it after this command is
      // disposed.
      _file = null;

      StatusControlSpawned spawnedStatus = new StatusControlSpawned( control );
      ServiceManager.Instance.Get<IQueueManager>().Upload( spawnedStatus, new ImmediateQueue().MakeSilent(), upload );
      spawnedStatus.Wait();
      if ( control.Cancelled || spawnedStatus.Details.Success == CompleteStatus.Cancelled )
      {
        throw new OperationCanceledException();
      }
      if ( spawnedStatus.Details.Success == CompleteStatus.Fail )
      {
        throw new BelnoRen.Client.CreateUploadFailedException( _name, spawnedStatus.Details.Error );
      }
    }

    public void Execute( IStatusAndControl control )
    {
      try
      {
        Common.Interfaces.FeatureTracking.CreateBackup( delegate() { InternalExecute( control ); }, _automatic );
      }
      catch ( System.Threading.ThreadAbortException )
      {
        throw;
      }
      catch ( OperationCanceledException )
      {
        throw;
      }
      catch ( Exception e )
      {
        // As RestoreCommand does: the error is logged and reported to the status, then rethrown.
        Logger.Error( e );
        control.Status.ReportError( new ErrorDetail( e ) );
        throw;
      }
    }
  }
}
