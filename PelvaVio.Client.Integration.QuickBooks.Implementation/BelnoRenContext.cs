/*
 * Holds one authenticated session for the COM integration. The constructor builds a token from the
 * credentials and fetches server settings with it. InitializeApplicationContext then opens a
 * QuickBooks company context that receives this object as its session, and that context is
 * disposed along with this object.
 */
using System;
using System.Web;
using PelvaVio.Client.Integration.BusinessObjects;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Log;
using System.Runtime.InteropServices;
using Interop.SVClientIntegration;

namespace PelvaVio.Client.Integration.QuickBooks.Implementation
{
    [Guid("31d189b8-b709-4224-9a8a-6ac3a4c68d3c")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class BelnoRenContext : Interop.SVClientIntegration.ISVAuthenticationToken, IDisposable
    {
        private IAuthenticationToken _token;
        private ServerInfo _serverInfo;
        private static ILog Logger = LogManager.GetLogger();
        private SVQBApplicationContext _qbContext;

        private BelnoRenContext()
        {

        }
        /// <summary>
        /// ServerInfo.Get takes the token by reference, so _token is stored only after it returns.
        /// If it throws, the error is logged and rethrown and no session object exists.
        /// </summary>
        internal BelnoRenContext(string userEmail, string userPassword)
        {
            AuthenticationToken token = new AuthenticationToken();
            token.Username = userEmail;
            token.Password = userPassword;
            try
            {
                _serverInfo = ServerInfo.Get(ref token);
            }
            catch (Exception ex)
            {
                Logger.Error("Error fetching server info", ex);
                throw;
            }
            _token = token;
        }

        internal IAuthenticationToken Token { get { return _token; } }
        internal ServerInfo ServerInfo { get { return _serverInfo; } }

        public ISVQBApplicationContext InitializeApplicationContext(string companyFilePath)
        {
            try
            {
                _qbContext = new SVQBApplicationContext(companyFilePath, this);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while initializing QBApplicationContext", ex);
                throw;
            }
            return _qbContext;
        }

        /// <summary>
        /// _qbContext holds only the context from the latest InitializeApplicationContext call, so
        /// that is the one disposed here.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_qbContext != null)
            {
                ((IDisposable)_qbContext).Dispose();
            }
        }

    }
}
