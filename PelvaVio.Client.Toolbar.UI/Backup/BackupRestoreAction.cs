using System;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.Backup
{
  /// <summary>
  /// Runs one backup or restore command as a task delegate: the command gets the task's status and
  /// cancel handle, its outcome is reported as the task's completion, and it is disposed after it ran.
  /// </summary>
  internal class BackupRestoreAction
  {
    private ICommandWithStatus _command;

    internal BackupRestoreAction( ICommandWithStatus command )
    {
      _command = command;
    }

    public void Execute( IStatusComplete status )
    {
      try
      {
        using ( _command )
        {
          _command.Execute( new StatusAndControl( status, NoShutdown.Instance ) );
        }
        status.ReportComplete( new CompleteDetail( CompleteStatus.Success ) );
      }
      catch ( OperationCanceledException )
      {
        status.ReportComplete( new CompleteDetail( CompleteStatus.Cancelled ) );
      }
      catch ( Exception error )
      {
        status.ReportComplete( new CompleteDetail( error ) );
      }
    }

    /// <summary>
    /// The command runs on the caller's own thread, which no queue shuts down.
    /// </summary>
    private class NoShutdown : IShutdownState
    {
      internal static readonly NoShutdown Instance = new NoShutdown();
      private readonly System.Threading.ManualResetEvent _event = new System.Threading.ManualResetEvent( false );

      public System.Threading.WaitHandle ShutdownSignal { get { return _event; } }
      public bool ShutdownState { get { return false; } }
    }
  }
}
