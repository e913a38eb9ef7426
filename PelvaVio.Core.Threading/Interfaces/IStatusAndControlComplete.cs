namespace PelvaVio.Core.Threading.Interfaces
{
    /// <summary>
    /// Interface for running an asynchronous task
    /// </summary>
    public interface IStatusAndControlComplete
    {
        /// <summary>
        /// Status and control interface
        /// </summary>
        IStatusAndControl StatusAndControl { get; }

        /// <summary>
        /// Task is complete ReportStatus error or successful
        /// </summary>
        /// <param name="details">Status of the task being reported</param>
        void ReportComplete(CompleteDetail details);
    }
}
