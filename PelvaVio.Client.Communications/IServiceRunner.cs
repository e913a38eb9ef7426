namespace PelvaVio.Client.Communications
{
    /// <summary>
    /// The process that hosts the local RPC service for one endpoint.
    /// </summary>
    public interface IServiceRunner
    {
        bool IsRunning { get; }

        /// <summary>
        /// Starts the service and waits up to timeout milliseconds for it to run.
        /// </summary>
        void Start(int timeout);
    }
}
