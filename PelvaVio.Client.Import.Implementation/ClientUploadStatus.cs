/*
 * Holds the upload state of one client for event consumers. Progress text arrives through
 * SetProgress, and the final state through SetComplete, SetSkipped or SetFailure. Message,
 * StatusText and the flags are computed on each read from the stored exception, failure message
 * and completion flag.
 */
using System;
using System.ComponentModel;
using PelvaVio.Client.DataModel.Objects;

namespace PelvaVio.Client.Import.Implementation
{
    public class ClientUploadStatus : EventArgs
    {
        private ProgressChangedEventArgs _lastProgress;

        public ClientUploadStatus(ClientInfo client)
        {
            this.Client = client;
            this.LastProgressMessage = string.Empty;
        }

        public ClientInfo Client { get; private set; }

        public bool Skipped { get; private set; }

        public bool IsComplete { get; private set; }

        public bool IsSuccess
        {
            get { return IsComplete && string.IsNullOrEmpty(this.FailureMessage); }
        }

        public bool IsFailure
        {
            get { return IsComplete && !string.IsNullOrEmpty(this.FailureMessage); }
        }

        public string FailureMessage { get; private set; }

        public Exception Exception { get; private set; }

        public ProgressChangedEventArgs LastProgress
        {
            // Never returns null; before any progress is set it gives a new 0 percent value with
            // an empty state.
            get { return _lastProgress ?? new ProgressChangedEventArgs(0, string.Empty); }
            set { _lastProgress = value; }
        }

        public bool NeedsPassword
        {
            get { return this.Exception is UnauthorizedAccessException; }
        }

        public bool IsCanceled
        {
            get { return this.Exception is OperationCanceledException; }
        }

        /// <summary>
        /// Order of precedence: a cancellation gives an empty message, then an unauthorized
        /// exception gives the password text, then the last progress message unless the status
        /// failed, and otherwise the failure text.
        /// </summary>
        public string Message
        {
            get
            {
                if (!this.IsCanceled)
                {
                    if (this.NeedsPassword)
                    {
                        return "Password Protected.  Remove password to import.";
                    }

                    if (!this.IsFailure)
                    {
                        return this.LastProgressMessage ?? string.Empty;
                    }

                    return this.FailureMessage;
                }
                return string.Empty;
            }
        }

        public string LastProgressMessage { get; private set; }

        public string FullExceptionText
        {
            get { return this.Exception == null ? string.Empty : this.Exception.ToString(); }
        }

        /// <summary>
        /// Skipped counts as complete with no failure message, so IsSuccess is true.
        /// </summary>
        public void SetSkipped()
        {
            this.SetComplete();
            this.Skipped = true;
        }

        public void SetComplete()
        {
            this.IsComplete = true;
            this.LastProgressMessage = string.Empty;
        }

        /// <summary>
        /// Cancellations and password errors also come through here; the exception type then drives
        /// IsCanceled and NeedsPassword.
        /// </summary>
        public void SetFailure(Exception exception)
        {
            this.SetComplete();
            this.FailureMessage = exception.Message;
            this.Exception = exception;
        }

        public string StatusText
        {
            get
            {
                // Canceled is tested before Failed because a cancellation stored by SetFailure
                // also has a failure message.
                if (!IsComplete) return "Working...";
                if (Skipped) return "Unchanged";
                if (IsCanceled) return "Canceled";
                if (IsFailure) return "Failed";
                return "Completed";
            }
        }

        /// <summary>
        /// Accepts only a string UserState. It returns true when the text changed under ordinal
        /// comparison, e.g. two calls with "Uploading" return true, then false.
        /// </summary>
        public bool SetProgress(ProgressChangedEventArgs progress)
        {
            if (progress == null || !(progress.UserState is string))
            {
                return false;
            }

            var oldMessage = this.LastProgressMessage;
            this.LastProgress = progress;
            this.LastProgressMessage = string.Format("{0}", progress.UserState);

            return !StringComparer.Ordinal.Equals(oldMessage, this.LastProgressMessage);
        }
    }
}
