/*
 * Adapts a status-reporting command to the queue's ICommand. Execute runs the wrapped command with
 * its status-and-control view, then reports completion: Success if the command returns, or the
 * caught exception if it throws.
 */
namespace PelvaVio.Core.Threading.Implementation
{
    using System;

    using PelvaVio.Core.Queues;
    using PelvaVio.Core.Threading.Interfaces;
    internal class CommandWraper : ICommand, IDisposable
    {
        private ICommandWithStatus _command;
        private IStatusAndControlComplete _status;

        internal CommandWraper(IStatusAndControlComplete status,
                               ICommandWithStatus command)
        {
            _status = status;
            _command = command;
        }

        #region ICommand Members

        public void Execute(IShutdownState state)
        {
            try
            {
                // The IShutdownState argument is not passed on; the command sees shutdown only
                // through the StatusAndControl built when it was enqueued.
                _command.Execute( _status.StatusAndControl);
                _status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
            }
            catch (Exception error)
            {
                // Any exception becomes a completion report instead of propagating out of Execute.
                _status.ReportComplete(new CompleteDetail(error));
            }
        }

        #endregion ICommand Members

        #region Object overrides

        public override string ToString()
        {
            return string.Format("CommandWraper({0})", _command);
        }

        #endregion Object overrides

        #region IDisposable Members

        public void Dispose()
        {
            // Only the wrapped command is disposed; the status object is left alone.
            _command.Dispose();
        }

        #endregion IDisposable Members
    }
}
