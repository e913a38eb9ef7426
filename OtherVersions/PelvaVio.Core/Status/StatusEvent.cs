#region Using Directives

using System;
using PelvaVio.Core.EventBroker;

#endregion

namespace PelvaVio.Core.Status
{
    #region StatusMessageEventArgs Definition

    /// <summary>
    /// Event Arguments for a StatusMessageEvent with as string Taskname.
    /// </summary>
    [Serializable]
    public sealed class StatusMessageEventArgs : DataEventArgs<String>
    {
        /// <summary>
        /// Constructor for a StatusMessageEventArgs.
        /// </summary>
        public StatusMessageEventArgs(string message) : base(message)
        {
        }
    }

    #endregion

    #region ProgressChangeEventArgs Definition

    /// <summary>
    /// Event Arguments for a ProgressChangeEvent, with a IProgressAmount: the number out of 100.
    /// </summary>
    [Serializable]
    public sealed class ProgressChangeEventArgs : DataEventArgs<IProgressAmount>
    {
        /// <summary>
        /// Constructor for a ProgressChangeEventArgs IProgressAmount.
        /// </summary>
        /// <param name="progress">The progress amount.</param>
        public ProgressChangeEventArgs(IProgressAmount progress) : base(progress)
        {
        }
    }

    #endregion

    #region ErrorDetailEventArgs Definition

    /// <summary>
    /// Event Arguments for an ErrorDetailEvent, with IErrorDetails: description of error.
    /// </summary>
    [Serializable]
    public sealed class ErrorDetailEventArgs : DataEventArgs<IErrorDetails>
    {
        /// <summary>
        /// Constructor for an ErrorDetailEventArgs, IErrorDetails.
        /// </summary>
        public ErrorDetailEventArgs(IErrorDetails error) : base(error)
        {
        }
    }

    #endregion

    #region IStatusFactory Definition

    /// <summary>
    /// Creates Status Providers for a given context object.
    /// </summary>
    public interface IStatusFactory
    {
        /// <summary>
        /// Makes a Status Provider for the context object.
        /// </summary>
        /// <param name="contextObject">Object the status is reported for.</param>
        IStatusProvider Make(object contextObject);
    }

    #endregion

    #region IStatusProvider Definition

    /// <summary>
    /// This interface defines all of the properties for the Status Provider.  Allows access to the properties 
    /// outside of the class.
    /// </summary>
    public interface IStatusProvider : IStatusEvents
    {
        /// <summary>
        /// Sets the StatusMessage when needed.
        /// </summary>
        /// <param name="text">Message text.</param>
        void SetStatusMessage(string text);

        /// <summary>
        /// Sets the progress of the Task at a certain stage.
        /// </summary>
        /// <param name="current">Current progress value.</param>
        /// <param name="max">Maximum progress value.</param>
        void SetProgress(int current, int max);

        /// <summary>
        /// Clears the Status of the Task.
        /// </summary>
        void Clear();

        /// <summary>
        /// Handle an error message.
        /// </summary>
        /// <param name="message">Error message.</param>
        void HandleError(string message);


        /// <summary>
        /// Handle an error formatted exception.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="error">Exception that occurred.</param>
        void HandleError(string message, Exception error);

        /// <summary>
        /// Aggregates the Events together to allow one centralized Event for all Tasks.
        /// </summary>
        /// <param name="events">Events to aggregate.</param>
        void AggregateEvents(IStatusEvents events);
    }

    #endregion

    #region IStatusEvents Definition

    /// <summary>
    /// This interface defines the available events for status notification.
    /// </summary>
    public interface IStatusEvents
    {
        /// <summary>
        /// Notifies when a StatusMessage is populated.  Ex: "Starting..."
        /// </summary>
        event StatusMessageEventHandler OnStatusMessage;


        /// <summary>
        /// Notifies that a Status has been cleared.
        /// </summary>
        event EventHandler OnClearStatus;

        /// <summary>
        /// Used to notify progress for a background task.
        /// </summary>
        event ProgressChangeEventHandler OnProgress;

        /// <summary>
        /// Used to notify errors for a background task.
        /// </summary>
        event ErrorDetailEventHandler OnError;
    }

    #endregion

    #region IProgressAmount Definition

    /// <summary>
    /// This interface is for the Progress bar, tracking the % of a Task that is completed.
    /// </summary>
    public interface IProgressAmount
    {
        /// <summary>
        /// Minimum value for the progress.
        /// </summary>
        int Minimum { get; }

        /// <summary>
        /// Max value for the progress.
        /// </summary>
        int Maximum { get; }

        /// <summary>
        /// Current % of the progress.
        /// </summary>
        int Current { get; }

        /// <summary>
        /// Returns % of progress as an int from 0-100.
        /// </summary>
        int Percentage { get; }
    }

    #endregion

    #region IErrorDetails Definition

    /// <summary>
    /// This interface is for the Errors for Status notification, creates a detailed explanation.
    /// </summary>
    public interface IErrorDetails
    {
        /// <summary>
        /// A friendly error message.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// The stack trace that was collected before the message was dispatched.
        /// </summary>
        string StackTrace { get; }

        /// <summary>
        /// An exception object containing the details about what happened.
        /// </summary>
        bool GetException(out Exception details);
    }

    #endregion

    #region Qeueu

    #region Queue Events

    /// <summary>
    /// Function to be called after StatusMessage Event
    /// </summary>
    public delegate void StatusMessageEventHandler(object sender, StatusMessageEventArgs args);

    /// <summary>
    /// Function to be called after Progress Change Event
    /// </summary>
    public delegate void ProgressChangeEventHandler(object sender, ProgressChangeEventArgs args);

    /// <summary>
    /// Function to be called after ErrorDetail Event.
    /// </summary>
    public delegate void ErrorDetailEventHandler(object sender, ErrorDetailEventArgs args);

    #endregion

    #endregion
}
