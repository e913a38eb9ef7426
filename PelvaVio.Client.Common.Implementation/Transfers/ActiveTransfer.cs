/*
 * Wraps one transfer command with the completion sink and shutdown state it runs under, and drives
 * it through cancel, pause and processing. The constructor builds a
 * TransferStatusAndControlComplete over the same complete sink, so completions reported directly
 * here and through _control reach one place. Process runs the command against the control's status
 * object and turns its outcome, or any exception, into a single completion report.
 */
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    public class ActiveTransfer
    {
        public ActiveTransfer(TransferCommandBase command, IStatusComplete complete, IShutdownState state)
        {
            _command = command;
            _complete = complete;
            _control = new TransferStatusAndControlComplete(complete, state);
        }

        private ITransferStatus TransferStatus
        {
            get { return ServiceManager.Instance.Get<ITransferStatus>(); }
        }

        private void UpdateStatus()
        {
            // Hands the command the status object of _control after Cancel or Pause has changed
            // its state.
            _command.UpdateStatus(_control.StatusAndControl.Status);
        }

        public ITransferInfo TransferInfo
        {
            get { return _command; }
        }

        public void Cancel()
        {
            // Only a waiting or paused transfer can be cancelled here; in any other state the call
            // does nothing and reports no completion.
            if (_command.State != TransferStatusStates.Queued &&
                _command.State != TransferStatusStates.Paused)
                return;

            _command.Cancel();
            UpdateStatus();
            _complete.ReportComplete(new CompleteDetail(CompleteStatus.UserCancel));
        }

        public void Pause()
        {
            // Pause applies only to a queued transfer, and its completion is reported as Success
            // rather than as a cancel or an error.
            if (!(_command.State == TransferStatusStates.Queued))
                return;

            _command.Pause();
            UpdateStatus();
            _complete.ReportComplete(new CompleteDetail(CompleteStatus.Success));
        }

        public bool Process()
        {
            try
            {
                bool ret = _command.Process(_control.StatusAndControl);

                // A false result reports nothing yet.
                if (ret)
                    _control.ReportComplete(new CompleteDetail(CompleteStatus.Success));

                return ret;
            }
            catch (System.Exception ex)
            {
                // Any exception from the command becomes an error completion carrying it, and true
                // is returned as on the success path, so the exception does not reach the caller.
                _control.ReportComplete(new CompleteDetail(ex));
                return true;
            }
        }

        #region  Private Fields
        private TransferCommandBase _command;
        private IStatusComplete _complete;
        private TransferStatusAndControlComplete _control;

        #endregion  //Private Fields

    }
}
