namespace PelvaVio.Client.Common.Interfaces
{
    /// <summary>
    /// A receiver of messages pumped in from a host application (QuickBooks' event callback extends it).
    /// </summary>
    public interface IApplicationPump
    {
    }
}
