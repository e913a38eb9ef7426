/*
 * Gathers an operation's outcome for a dialog: Complete records success and appends the message,
 * while progress updates are ignored.
 */
using System;
using Interop.PelvaVio.Client.SDK;
using System.Text;

namespace PelvaVio.Client.SDK.Dialogs
{
    /// <summary>
    /// A progress monitor for use in dialog boxes.
    /// </summary>
    internal class ProgressMonitor : IProgressMonitor
    {
        private readonly StringBuilder _messages = new StringBuilder();
        private bool _wasSuccessful;

        #region IProgressMonitor Members
        public void Complete(OperationStatus status, string errorMessage)
        {
            // Each call overwrites the flag, so the last Complete decides success while messages
            // accumulate.
            _wasSuccessful = status == OperationStatus.OperationComplete;
            _messages.AppendLine(errorMessage);
        }

        public void SetProgress(int percentComplete, string statusMessage)
        {
        }
        #endregion

        public bool Succeeded
        {
            get { return _wasSuccessful; }
        }

        public string Message
        {
            // Trim drops the trailing line break that AppendLine adds.
            get { return _messages.ToString().Trim(); }
        }
    }
}
