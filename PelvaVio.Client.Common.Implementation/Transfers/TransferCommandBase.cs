/*
 * Abstract base for transfer commands. Subclasses supply sizes, paths and one unit of work
 * (ProcessInternal). The base drives that work and maps the outcome onto a shared State. Execute
 * loops until the transfer is complete or paused. Process runs one step per call and returns
 * whether the transfer finished. Both paths turn user cancellation, sign-out and other errors into
 * state changes, status reports and specific exceptions. Status goes both to the global
 * ITransferStatus service and to the caller's IStatus.
 */
using System;
using System.Threading;
using PelvaVio;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Constants;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
  public abstract class TransferCommandBase : ITransferInfo, ICommandWithStatus, IDisposable, ITransfer
  {
    private static readonly ILog Logger = LogManager.GetLogger();
    /// <summary>
    /// Creation time; the State setter logs total lifetime from here next to _workingTime.
    /// </summary>
    private readonly DateTime _created = DateTime.Now;
    /// <summary>
    /// Sums only the time spent inside ProcessInternal, so the log can compare active work with
    /// total lifetime.
    /// </summary>
    private TimeSpan _workingTime = new TimeSpan(0);
    private TransferStatusStates _state;
    /// <summary>
    /// Set only when the Complete state is reached; Dispose hands it to PerformDisposeOnComplete.
    /// </summary>
    private bool _success;
    /// <summary>
    /// When true, completion skips NotifyComplete but still sets the Complete state.
    /// </summary>
    private bool _silent;

    //constructor
    internal TransferCommandBase(bool silent)
    {
	    _silent = silent;
    }

    private ITransferStatus TransferStatus
    {
      get { return ServiceManager.Instance.Get<ITransferStatus>(); }
    }

    public abstract bool CanPauseResume { get; }
    public abstract string CurrentPath { get; }
    public abstract string TransferId { get; }
    public abstract string Name { get; }
    public abstract string Path { get; }
    public abstract string UserId { get; }
    public abstract long AmountTransfered { get; }
    public abstract long Length { get; }
    public abstract string Description { get; }
    public abstract TransferType TransferType { get; }
    protected abstract bool CheckComplete { get; }

    /// <summary>
    /// Cancelled and Paused win over any byte counts. A count of zero or less reads as started even
    /// when Length is also zero. Sizes are shown in units of 1,000,000 bytes, so 2,500,000 of
    /// 10,000,000 gives "2.5" and "10.0".
    /// </summary>
    public string StatusDescription
    {
      get
      {
        if (State == TransferStatusStates.Cancelled)
          return Resources.TransferCancelled(TransferType);
        if (State == TransferStatusStates.Paused)
          return Resources.PausedTransferChunckComplete(TransferType, string.Format("{0:0.0}", AmountTransfered / 1000000.0), string.Format("{0:0.0}", Length / 1000000.0));
        if (AmountTransfered <= 0)
          return Resources.TransferStarted(TransferType);
        if (AmountTransfered >= Length)
          return Resources.TransferComplete(TransferType);
        return Resources.TransferChunckComplete(TransferType, string.Format("{0:0.0}", AmountTransfered / 1000000.0), string.Format("{0:0.0}", Length / 1000000.0));
      }
    }

    /// <summary>
    /// Files under the temp or resume locations are shown by Name alone; any other file shows its
    /// full Path.
    /// </summary>
    public string DisplayName
    {
      get
      {
        if (ServiceManager.Get<IManagedTempFileService>().IsTempPath(Path))
          return Name;
        if (ServiceManager.Get<IManagedTempFileService>().IsResumePath(Path))
          return Name;
        return Path;
      }
    }

    protected abstract void Clear();
    protected abstract void ProcessInternal();
    protected abstract void NotifyComplete();
    protected abstract bool PerformDisposeOnComplete(bool success);
    protected abstract void Dispose(bool disposing);

    /// <summary>
    /// A cancelled transfer reports 1 of 1 so its bar reads full. Otherwise sizes are in units of
    /// 1024 bytes, so a 5,242,880-byte file gives a maximum of 5120.
    /// </summary>
    public PelvaVio.Core.Threading.Interfaces.ProgressDetail Progress
    {
      get
      {
        if (State == TransferStatusStates.Cancelled)
          return new PelvaVio.Core.Threading.Interfaces.ProgressDetail(0, 1, 1);

        return new PelvaVio.Core.Threading.Interfaces.ProgressDetail(0, (int)(Length / 1024L), (int)(AmountTransfered / 1024L));
      }
    }

    public TransferStatusStates State
    {
      get { return _state; }
      internal set
      {
        // Logs only real changes, and never a change to Reserved. Any logging failure is
        // swallowed, and the assignment below happens in every case.
        if (value != TransferStatusStates.Reserved && _state != value)
        {
          try
          {
            if (Logger != null)
            {
              Logger.DebugFormat("{0} {1} for {2} using {3:0.000} of {4:0.000} seconds.", TransferType, value, Name, _workingTime.TotalSeconds, (DateTime.Now - _created).TotalSeconds);
            }
          }
          catch { }
        }
        _state = value;
      }
    }

    /// <summary>
    /// Only sets the state. A running Execute or Process sees it at its next check and ends through
    /// the user-cancel path.
    /// </summary>
    public virtual void Cancel()
    {
      State = TransferStatusStates.Cancelled;
    }

    public abstract void Pause();

    /// <summary>
    /// Returning false makes a non-user cancellation end as a sign-out. Sign-outs keep their state,
    /// report no error and are rethrown.
    /// </summary>
    protected virtual bool FailOnSignout()
    {
      return true;
    }

    /// <summary>
    /// When true, a paused Execute ends with OperationCanceledException instead of returning
    /// normally, and the state stays Paused.
    /// </summary>
    protected virtual bool PauseAsCancel
    {
      get { return false; }
    }

    protected virtual void OnError(Exception error)
    {
    }

    /// <summary>
    /// Before each step the loop checks, in order: Paused, then the Cancelled state, then control
    /// cancellation by reason. A pause returns early, yet the finally block still runs.
    /// </summary>
    public void Execute(IStatusAndControl control)
    {
      try
      {
        try
        {
          UpdateStatus(control.Status);

          while (!CheckComplete)
          {
            if (State == TransferStatusStates.Paused)
            {
              UpdateStatus(control.Status);

              if (PauseAsCancel)
              {
                throw new BelnoRen.Client.PauseAsCancelException();
              }
              else
              {
                return;
              }
            }
            else if (State == TransferStatusStates.Cancelled)
              throw new BelnoRen.Client.UserCancelException();
            else if (control.Cancelled)
            {
              if (control.CancelReason == CancelReason.UserCancel)
                throw new BelnoRen.Client.UserCancelException();

              throw new OperationCanceledException();
            }

            // Only the ProcessInternal call is timed, not the status updates around it.
            DateTime start = DateTime.Now;
            ProcessInternal();
            _workingTime += DateTime.Now - start;
            UpdateStatus(control.Status);
          }

          UpdateStatus(control.Status);
          if (!_silent)
            NotifyComplete();
          // State becomes Complete before _success is set. NotifyComplete runs first, so if it
          // throws, the transfer ends as Stopped.
          State = TransferStatusStates.Complete;
          _success = true;
        }
        catch (OperationCanceledException)
        {
          // Any OperationCanceledException is rethrown under the user-cancel or sign-out
          // exception, including one thrown from inside ProcessInternal.
          if (FailOnSignout())
          {
            throw new BelnoRen.Client.UserCancelException();
          }
          else
          {
            throw new BelnoRen.Client.OperationSignOutException();
          }
        }
      }
      catch (BelnoRen.Client.UserCancelException ene)
      {
        State = TransferStatusStates.Cancelled;
        // Sets the control's cancel handle when it is a ManualResetEvent and the control is not
        // yet cancelled. The cancellation then also shows on the control.
        if (!control.Cancelled)
          if (control.CancelHandle is ManualResetEvent)
            ((ManualResetEvent)control.CancelHandle).Set();
        try
        {
          UpdateStatus(control.Status);
        }
        catch
        {
        }
        OnError(ene);
        Clear();
        // Every cancellation reaches the caller as OperationCanceledException, after OnError and
        // Clear have run.
        throw new OperationCanceledException();
      }
      catch (BelnoRen.Client.PauseAsCancelException )
      {
        Clear();
        throw new OperationCanceledException();
      }
      catch (Exception e)
      {
        // Errors other than sign-out set Stopped, are reported and are then swallowed, so Execute
        // returns normally. Sign-outs are rethrown.
        if (!(e is BelnoRen.Client.OperationSignOutException))
          State = TransferStatusStates.Stopped;
        OnError(e);
        if (!(e is BelnoRen.Client.OperationSignOutException))
          control.Status.ReportError(new PelvaVio.Core.Threading.Interfaces.ErrorDetail(e));
        Clear();
        if (e is BelnoRen.Client.OperationSignOutException)
          throw;
      }
      finally
      {
        // Runs on every exit path, so the final state always reaches the status service.
        ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);

        TransferStatus.UpdateStatus(this);
      }
    }

    /// <summary>
    /// Updates the state of the transfer
    /// </summary>
    public void UpdateStatus( IStatus status )
    {
        TransferStatus.UpdateStatus(this);
        status.ReportProgress(this.Progress);

      status.ReportStatus(new PelvaVio.Core.Threading.Interfaces.StatusDetail(this.StatusDescription));
    }

    public void Dispose()
    {
      // The subclass decides from _success whether resources are released. When it returns false,
      // Dispose(true) is not called.
      if (PerformDisposeOnComplete(_success))
        Dispose(true);
    }

    /// <summary>
    /// Does one step, then checks for cancellation, with no pause check. It returns true only when
    /// the transfer is complete after that step. Unlike Execute, it rethrows all errors and never
    /// unregisters from the event broker.
    /// </summary>
    public bool Process(IStatusAndControl control)
    {
      bool result = false;

      try
      {
        try
        {
          UpdateStatus(control.Status);

          //act
          DateTime start = DateTime.Now;
          ProcessInternal();
          _workingTime += DateTime.Now - start;

          //check for user cancel as state
          if (State == TransferStatusStates.Cancelled)
            throw new BelnoRen.Client.UserCancelException();
          else if (control.Cancelled)
          {
            if (control.CancelReason == CancelReason.UserCancel)
              throw new BelnoRen.Client.UserCancelException();

            throw new OperationCanceledException();
          }

          //check for complete actually finished
          if (Complete)
          {
            if (!_silent)
              NotifyComplete();
            State = TransferStatusStates.Complete;

            _success = true;
            result = true;
          }
        }
        catch (OperationCanceledException)
        {
          if (FailOnSignout())
          {
            throw new BelnoRen.Client.UserCancelException();
          }
          else
          {
            throw new BelnoRen.Client.OperationSignOutException();
          }
        }
      }
      catch (BelnoRen.Client.UserCancelException ene)
      {
        State = TransferStatusStates.Cancelled;
        if (!control.Cancelled)
          if (control.CancelHandle is ManualResetEvent)
            ((ManualResetEvent)control.CancelHandle).Set();
        try
        {
          UpdateStatus(control.Status);
        }
        catch
        {
        }
        OnError(ene);
        Clear();
        throw new OperationCanceledException();
      }
      catch (Exception e)
      {
        if (!(e is BelnoRen.Client.OperationSignOutException))
          State = TransferStatusStates.Stopped;
        OnError(e);
        if (!(e is BelnoRen.Client.OperationSignOutException))
          control.Status.ReportError(new PelvaVio.Core.Threading.Interfaces.ErrorDetail(e));
        Clear();
        throw;
      }
      finally
      {
        try
        {
          // Errors here are ignored so they cannot replace the exception already being thrown.
          UpdateStatus(control.Status);
        }
        catch
        {
        }
      }
      return result;
    }

    public bool Complete
    {
      get { return CheckComplete; }
    } 
  }
}
