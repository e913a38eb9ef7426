namespace PelvaVio.Client.Communications
{
    /// <summary>
    /// Gives the runner of the service behind an RPC endpoint; instanceKey identifies the calling
    /// process.
    /// </summary>
    public interface IServiceRunnerFactory
    {
        IServiceRunner Create(string endpoint, string instanceKey);
    }
}
