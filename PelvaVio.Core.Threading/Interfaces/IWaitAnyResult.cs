namespace PelvaVio.Core.Threading.Interfaces
{
    /// <summary>
    /// Results of a versatile wait handles operation
    /// </summary>
    public interface IWaitAnyResult
    {
        /// <summary>
        /// Wait timed out
        /// </summary>
        bool WaitAbandonded { get; }

        /// <summary>
        /// A cancel was requested
        /// </summary>
        bool Cancel { get; }

        /// <summary>
        /// The queue was canceled
        /// </summary>
        bool CancelQueue { get; }

        /// <summary>
        /// The command was canceled
        /// </summary>
        bool CancelCommand { get; }

        /// <summary>
        /// Offset into array of wait handles
        /// </summary>
        int WaitOffset { get; }
    }
}
