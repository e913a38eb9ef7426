/*
 * Wraps every web method call of the vault application client. Before each call it has the
 * connection manager load the user, token, client id, version and URL onto this proxy, and then it
 * forwards the call to the base Invoke.
 */
using System.Web.Services.Protocols;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.SDK.Implementation.Communications;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.ErrorHandling;

namespace PelvaVio.Client.SDK.Implementation.Communications
{
    [ServiceImplementation(ServiceLocation.Remote, ServiceConfiguration.SingleInstance, typeof(IVaultApplicationClient))]
    internal class VaultApplicationClientProxy : VaultApplicationClient
    {
        protected override object[] Invoke(string method, object[] args)
        {
            ConnectionManager.Instance.ConfigureServiceProxy(this);
            try
            {
                return base.Invoke(method, args);
            }
            catch (SoapException ex)
            {
                // Only an invalid-credentials fault invalidates the session; it is rethrown
                // wrapped with a session-expired message. Any other fault rethrows the original
                // SoapException unchanged.
                var nex = WSHandler.GenerateInboundException(ex);
                if (nex is BelnoRen.InvalidUsernameOrPassword)
                {
                    ServiceManager.Instance.Get<IConnectionManager>().InvalidateSession();
                    throw new BelnoRen.InvalidUsernameOrPassword("Your session has expired. Sign in again.", nex);
                }
                throw;
            }
        }
    }
}
