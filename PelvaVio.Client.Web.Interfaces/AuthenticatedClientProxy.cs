using System;

namespace PelvaVio.Client.Web.Interfaces
{
    /// <summary>
    /// A SOAP proxy that sends the given sign-in token with its calls, for code that calls the
    /// service directly rather than through the connection manager's queues.
    /// </summary>
    public class AuthenticatedClientProxy : VaultApplicationClient
    {
        public AuthenticatedClientProxy(AuthenticationToken token)
        {
            AuthenticationTokenValue = token;
        }
    }
}
