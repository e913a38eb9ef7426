using System;

namespace PelvaVio.Client.Web.Interfaces
{
    /// <summary>
    /// The service operations as the client's code calls them, whatever carries them: the SOAP
    /// proxy itself, or a facade that queues each call through the connection manager. Code holding
    /// one may use it as IVaultApplication.
    /// </summary>
    public interface IVaultApplicationClient : IVaultApplication
    {
    }
}
