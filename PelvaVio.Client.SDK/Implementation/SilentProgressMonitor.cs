using System;
using System.Diagnostics;
using Interop.PelvaVio.Client.SDK;
using BelnoRen;
using PelvaVio.Core;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.SDK.Implementation
{
    /// <summary>
    /// Simple progress implementation for long operations invoked by library code that has no UI Progress dialog.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerStepThrough]
    public sealed class SilentProgressMonitor : IProgressMonitor
    {
        /// <summary>
        /// Complete the operation
        /// </summary>
        /// <param name="status">Complete status</param>
        /// <param name="errorMessage">If status is
        /// <see cref="OperationStatus.OperationError"/> then the error message is returned; otherwise it is EMPTY_STRING</param>
        public void Complete(OperationStatus status, string errorMessage)
        {
            // Only an error with a non-null message is reported; success and null messages pass
            // silently.
            if (status == OperationStatus.OperationError && errorMessage != null)
            {
                LogManager.GetLogger().Warn(errorMessage);
                // The throw and catch turn the message into a real exception, with a stack trace,
                // so the shared error handler receives an exception object instead of a bare
                // string.
                try
                {
                    throw new UnknownException(errorMessage);
                }
                catch (UnknownException e)
                {
                    ExceptionHandling.Instance.OnError(e);
                }
            }
        }

        /// <summary>
        /// Set the current progress to the indicated values
        /// </summary>
        /// <param name="percentComplete">Current progress in terms of a percentage complete value</param>
        /// <param name="statusMessage">Current progress in terms of a short status text value</param>
        public void SetProgress(int percentComplete, string statusMessage)
        {
            // Does Nothing
        }
    }
}
