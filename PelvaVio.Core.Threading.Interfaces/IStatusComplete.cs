namespace PelvaVio.Core.Threading.Interfaces
{
    using System.Threading;

    /// <summary>
    ///   Status of a task that also hears its completion and tells it when to cancel.
    /// </summary>
    public interface IStatusComplete : IStatus
    {
        /// <summary>
        ///   Task is complete, successful or not.
        /// </summary>
        void ReportComplete(CompleteDetail details);

        /// <summary>
        ///   Signalled when a cancel is requested.
        /// </summary>
        WaitHandle CancelHandle { get; }

        /// <summary>
        ///   Reason for the cancel.
        /// </summary>
        CancelReason CancelReason { get; }
    }
}
