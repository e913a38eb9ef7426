/*
 * Per-client export status that ExportDataJob stores by client id and that display code reads. It
 * moves from working to complete through SetComplete, SetSkipped or SetFailure. Success, failure,
 * cancellation and the password case are derived from the stored exception and failure message
 * rather than kept as separate flags. Message and StatusText choose the text to show by checking
 * those states in a fixed priority.
 */
using System;
using System.ComponentModel;
using PelvaVio.Client.DataModel.Accounting;

namespace PelvaVio.Client.DataModel.Controllers
{
    public class ExportItemStatusEventArgs : EventArgs
    {
        ProgressChangedEventArgs _lastProgress;
        
        public ExportItemStatusEventArgs(ClientEntity client)
        {
            this.Client = client;
            // Starts empty, so Message shows nothing before the first progress report.
            LastProgressMessage = String.Empty;
        }
        
        public ClientEntity Client
        { get; private set; }
        
        public string UploadSha1Hash
        { get; private set; }
        
        public bool Skipped
        { get; private set; }
        
        public bool IsComplete
        { get; private set; }
        
        /// <summary>
        /// Once complete, success and failure depend only on whether FailureMessage is empty.
        /// </summary>
        public bool IsSuccess
        { get { return IsComplete && String.IsNullOrEmpty(FailureMessage); } }

        public bool IsFailure
        { get { return IsComplete && !String.IsNullOrEmpty(FailureMessage); } } 

        public string FailureMessage
        { get; private set; }
        
        public Exception Exception
        { get; private set; }
        
        public ProgressChangedEventArgs LastProgress
        {
            // This getter never returns null; with no progress stored it reports 0 percent and an
            // empty state.
            get { return _lastProgress ?? new ProgressChangedEventArgs(0, String.Empty); }
            set { _lastProgress = value; }
        }
        
        public bool NeedsPassword
        { 
            // The password case is inferred only from the exception type.
            get { return (Exception is UnauthorizedAccessException); }
        }
        
        public bool IsCanceled
        { 
            get { return (Exception is OperationCanceledException); }
        }

        public string Message
        {get
            {
                // Priority order: a cancel shows nothing, then the password notice, then the
                // failure text, then the latest progress text.
                if (IsCanceled) return String.Empty;
                if (NeedsPassword) return "Password Protected.  Remove password to export.";
                if (IsFailure) return FailureMessage;
                return LastProgressMessage ?? String.Empty;
            }
        }
        
        public string LastProgressMessage
        {
            get; private set;
        }
        
        public string FullExceptionText
        {get
            {
                if (Exception == null)
                    return String.Empty;
                return Exception.ToString();
            }
        }
        
        public void SetSkipped()
        {
            SetComplete();
            // SetComplete also clears the progress message, so a skipped item shows no stale
            // progress.
            Skipped = true;
        }
        
        public void SetComplete()
        {
            IsComplete = true;
            LastProgressMessage = String.Empty;
        }
        
        public void SetFailure(Exception exception)
        {
            SetComplete();
            // The exception must not be null, because reading its Message would throw
            // NullReferenceException.
            FailureMessage = exception.Message;
            Exception = exception;
        }
        
        public string StatusText
        { get {
            // Skipped is checked before cancel and failure, so a skipped status shows Unchanged
            // even if it also carries an exception.
            if (!IsComplete)
                return "Working...";
            if (Skipped)
                return "Unchanged";
            if (IsCanceled)
                return "Canceled";
            if (IsFailure)
                return "Failed";
            return "Completed";
        } }
        
        public bool SetProgress(ProgressChangedEventArgs progress)
        {
            // Only progress whose UserState is a string is accepted; anything else returns false
            // and leaves the state unchanged.
            if (progress == null || !(progress.UserState is string))
                return false;
            
            string oldMessage = LastProgressMessage;
            
            LastProgress = progress;
            LastProgressMessage = String.Format("{0}", progress.UserState);

            // Returns true only when the text changed. Reporting "Saved a" twice returns false the
            // second time, although LastProgress is still replaced.
            return !StringComparer.Ordinal.Equals(oldMessage, LastProgressMessage);
        }
    }
}
