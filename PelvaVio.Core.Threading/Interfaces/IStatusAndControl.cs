namespace PelvaVio.Core.Threading.Interfaces
{
    using System.Threading;

    /// <summary>
    /// IStatusAndControl allows anyone running a task to report
    /// status and check for cancelation and shutdown AT THE SAME TIME.
    /// </summary>
    public interface IStatusAndControl
    {
        #region Methods

        /// <summary>
        /// Status interface - Allows a task to report status data.
        /// </summary>
        IStatus Status { get; }

        /// <summary>
        /// Wait for objects or cancellation or shutdown
        /// </summary>
        /// <param name="milliseconds"></param>
        /// <param name="handles"></param>
        /// <returns></returns>
        /// <remarks>
        /// To allow a long running task to check for the receipt of a cancel
        /// request AND wait for a handle to become signaled without
        /// adding to the number of handles waited on, this method was chosen.
        /// This method will wait on a new set of handles with a combined total of up to 64.
        /// The availabel number of handles is reduced by 2.  In addition to the
        /// incoming handles, it will add queue shutdown
        /// and command cancel.
        /// </remarks>
        IWaitAnyResult WaitAny(int milliseconds, params WaitHandle[] handles);

        /// <summary>
        /// Wait for objects or cancellation or shutdown
        /// </summary>
        /// <param name="handles"></param>
        /// <returns></returns>
        /// <remarks>
        /// To allow a long running task to check for the receipt of a cancel
        /// request AND wait for a handle to become signaled without
        /// adding to the number of handles waited on, this method was chosen.
        /// This method will wait on a new set of handles with a combined total of up to 64.
        /// The availabel number of handles is reduced by 2.  In addition to the
        /// incoming handles, it will add queue shutdown
        /// and command cancel.
        /// </remarks>
        IWaitAnyResult WaitAny(params WaitHandle[] handles);

        #endregion Methods

        /// <summary>
        /// Cancel handle is signaled when a cancel is requested
        /// </summary>
        WaitHandle CancelHandle { get; }

        /// <summary>
        /// Cancel property is true when a cancel is requested
        /// </summary>
        bool Cancelled { get; }

        /// <summary>
        /// Reason for the cancelation
        /// </summary>
        CancelReason CancelReason { get; }
    }
}
