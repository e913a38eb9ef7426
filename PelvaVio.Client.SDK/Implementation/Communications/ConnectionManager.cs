/*
 * Connects the SDK to the BelnoRen service process and is registered with the service manager as
 * the IConnectionManager. Construction makes this object the shared Instance, reads the web
 * services URL and starts an IPC signal monitor. It also subscribes to the loader so that sign-in
 * starts on a background call once loading completes. Each operation opens its own short-lived
 * BelnoRenServices through Connect, sends one request and disposes it. Connect registers this SDK
 * client with the service only once. Monitor signals are republished as events, and the user,
 * token, client id, version and URL are written onto web service proxies on request.
 */
using System;
using System.Threading;
using Google.ProtocolBuffers;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Communications;
using PelvaVio.Client.Communications.IpcSignals;
using PelvaVio.Client.Communications.Proto;
using PelvaVio.Client.SDK.UI.Events;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading;

namespace PelvaVio.Client.SDK.Implementation.Communications
{
    [ServiceImplementation(ServiceLocation.Remote, ServiceConfiguration.SingleInstance, typeof(IConnectionManager))]
    internal class ConnectionManager : IConnectionManager, IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// Computed once when the type initializes and sent as ClientVersion by
        /// ConfigureServiceProxy.
        /// </summary>
        private static readonly string Version = new CurrentVersion().ToString();
        /// <summary>
        /// Set by the constructor, so Instance returns the most recently constructed manager.
        /// </summary>
        private static ConnectionManager _instance;

        private readonly IpcSignalMonitor _monitor;
        private string _domainPrefix;
        private string _servicesUrl;
        /// <summary>
        /// Fixed by the first valid SetClientId and null until then; ConfigureServiceProxy sends
        /// whatever it holds.
        /// </summary>
        private string _clientId;
        /// <summary>
        /// Becomes true only after Connect registers successfully; a failed attempt leaves it
        /// false, so the next call tries again.
        /// </summary>
        private bool _registered;

        public ConnectionManager()
        {
            _instance = this;
            _servicesUrl = ServiceManager.Get<IConfigurationManager>().GetAppProperty("WebServicesUrl");
            _monitor = new IpcSignalMonitor(OnSignal);
            Loader.Instance.LoadComplete += LoadComplete;
        }

        public void Dispose()
        {
            try
            {
                // Exceptions from disposing the monitor are swallowed so that Dispose itself never
                // throws.
                _monitor.Dispose();
            }
            catch
            { }
        }

        void LoadComplete(object sender, EventArgs args)
        {
            Logger.Debug("SDK Load Complete, Starting BelnoRen...");
            // SignIn sets WaitForSignIn on its request, so it runs as an asynchronous delegate
            // call and the load-complete handler does not wait on it.
            new ThreadStart(SignIn).BeginInvoke(null, null);
        }

        /// <summary>
        /// Returns a new BelnoRenServices that the caller must dispose. Registration is guarded by
        /// a check, a lock and a second check, so it happens at most once. When start is false and
        /// the server is not running, Connect is never called on the returned instance.
        /// </summary>
        private BelnoRenServices Connect(bool start)
        {
            var belnoRenServices = new BelnoRenServices();
            if (!_registered)
            {
                lock (this)
                {
                    if (!_registered)
                    {
                        if(start || belnoRenServices.IsServerRunning)
                        {
                            try
                            {
                                belnoRenServices.Connect(
                                    new RegisterSdkClient.Builder().
                                        SetClientId(BelnoRenServices.InstanceKey).Build());
                            }
                            catch
                            {
                                // The caller never receives this instance, so it is disposed here
                                // before the exception is rethrown.
                                belnoRenServices.Dispose();
                                throw;
                            }
                            _registered = true;
                        }
                    }
                }
            }
            return belnoRenServices;
        }

        private void OnSignal(IpcSignalType type)
        {
            switch (type)
            {
            case IpcSignalType.DocUploadComplete:
                DocUploadCompleteEventArgs.Publish(this);
                break;
            // InteractiveMode signals are ignored, as is any signal type not listed here.
            case IpcSignalType.InteractiveMode:
                break;
            case IpcSignalType.Connectivity:
                // Reading ConnectionDetails queries the service, so each connectivity signal costs
                // one status request.
                ConnectionChangedEventArgs.Publish(this, ConnectionDetails);
                break;
            }
        }

        public static ConnectionManager Instance
        {
            // Throws ArgumentNullException if no ConnectionManager has been constructed yet.
            get { return Check.NotNull(_instance); }
        }

        public static string WebServicesUrl
        {
            get { return Instance._servicesUrl; }
        }
        
        public ConnectionDetails ConnectionDetails
        {
            get
            {
                try
                {
                    // Uses Connect(false) so that reading the status never starts the server.
                    using (var belnoRenServices = Connect(false))
                    {
                        if (belnoRenServices.IsServerRunning)
                        {
                            var reply = belnoRenServices.GetNetworkStatus(NetworkStatusRequest.DefaultInstance);
                            return
                                new ConnectionDetails(
                                    reply.IsNetworkAvailable ? NetworkStatus.Online : NetworkStatus.Offline,
                                    (SignInStatus) reply.IsUserSignedIn,
                                    WebServicesUrl);
                        }
                        // no service means you're not signed in
                        return
                            new ConnectionDetails(NetworkStatus.Online,
                                                  SignInStatus.NotSignedIn,
                                                  WebServicesUrl);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including a registration error, is reported as offline with
                    // nobody signed in instead of being thrown.
                    Logger.Error(ex);
                    return
                        new ConnectionDetails(NetworkStatus.Offline,
                                              SignInStatus.NobodySignedIn,
                                              WebServicesUrl);
                }
            }
        }

        public ReadOnlyStatus ReadOnly
        {
            get { return ReadOnlyStatus.ReadWrite; }
        }

        /// <summary>
        /// Opens a connection, starting the server if needed, and reads the logon token. When the
        /// token carries a domain prefix that differs from the cached one, the prefix is stored as
        /// a transient app property. WebServicesUrl is then read again, so _servicesUrl reflects
        /// the configuration after that change.
        /// </summary>
        private void FetchUserInfo(out string user, out string token)
        {
            using (var belnoRenServices = Connect(true))
            {
                var logonToken = belnoRenServices.GetLogonToken(LogonToken.DefaultInstance);
                user = logonToken.Email;
                token = logonToken.Token;
                if (logonToken.HasDomainPrefix && (_domainPrefix != logonToken.DomainPrefix))
                {
                    _domainPrefix = logonToken.DomainPrefix;
                    ConfigManager.Instance.SetTransientAppProperty("PelvaVioDomainPrefix", logonToken.DomainPrefix);
                    _servicesUrl = ServiceManager.Get<IConfigurationManager>().GetAppProperty("WebServicesUrl");
                }
            }
        }

        public string CurrentUser
        {
            // Each read sends its own token request, so reading both CurrentUser and CurrentToken
            // costs two requests.
            get { string _; string user; FetchUserInfo(out user, out _); return user; }
        }

        public string CurrentToken
        {
            get { string _; string token; FetchUserInfo(out _, out token); return token; }
        }

        public void ConfigureServiceProxy(VaultApplicationClient service)
        {
            string user;
            string token;
            // Fetched before Url is assigned below, so a domain prefix change picked up by this
            // fetch already applies to this proxy's Url.
            FetchUserInfo(out user, out token);

            service.AuthenticationTokenValue = new AuthenticationToken
            {
                Username = user,
                Token = token,
                ClientId = _clientId,
                ClientVersion = Version,
            };
            service.Url = _servicesUrl;
        }

        public object InvokeWebMethod(string name, params object[] args)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// SignIn, SignOff and InvalidateSession each send a network status request carrying a
        /// different flag, and each logs failures instead of throwing.
        /// </summary>
        public void SignIn()
        {
            try
            {
                Logger.Debug("ConnectionManager.SignIn()");
                using (var belnoRenServices = Connect(true))
                {
                    belnoRenServices.GetNetworkStatus(
                        new NetworkStatusRequest.Builder().SetRequestSignIn(true).SetWaitForSignIn(true).Build());
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void SignOff()
        {
            try
            {
                Logger.Debug("ConnectionManager.SignOff()");
                using (var belnoRenServices = Connect(true))
                {
                    belnoRenServices.GetNetworkStatus(new NetworkStatusRequest.Builder().SetSignOff(true).Build());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void InvalidateSession()
        {
            try
            {
                Logger.Debug("ConnectionManager.InvalidateSession()");
                using (var belnoRenServices = Connect(true))
                {
                    belnoRenServices.GetNetworkStatus(new NetworkStatusRequest.Builder().SetInvalidateSession(true).Build());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void RequestSignIn(bool force)
        {
            try
            {
                // With force false the server is not started and the request does not ask for
                // sign-in; any failure is only logged.
                using (var belnoRenServices = Connect(force))
                {
                    belnoRenServices.GetNetworkStatus(
                        new NetworkStatusRequest.Builder().SetRequestSignIn(force).Build());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        internal void ResumeTransfer(string docid, bool silent)
        {
            // Unlike the sign-in calls, errors here propagate to the caller.
            using (var belnoRenServices = Connect(true))
            {
                belnoRenServices.ResumeTransfer(new ResumeTransferRequest.Builder().
                    SetUploadId(docid).SetSilent(silent).Build());
            }
        }

        public void SetClientId(string clientId)
        {
            // Null or empty ids are rejected. The first valid id is kept for the manager's
            // lifetime: SetClientId("a") followed by SetClientId("a") succeeds, but a later
            // SetClientId("b") throws the mismatch exception.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new BelnoRen.InvalidSdkClientIdException(PelvaVio.Client.SDK.Implementation.Resources.InvalidSDKClientId);
            }

            if (_clientId == null)
            {
                _clientId = clientId;
            }
            else if (_clientId != clientId)
            {
                throw new BelnoRen.InvalidSdkClientIdException(PelvaVio.Client.SDK.Implementation.Resources.MissmatchedSDKClientId(clientId, _clientId));
            }
        }
    }
}
