/*
 * Owns the client's web-service session: the credential token, a state object that reacts to
 * sign-in, network and enqueue events, and four work queues keyed by type. Public calls and the
 * network detector feed events to the current state under one lock, and each state method yields
 * the next state through Transition. InvokeWebMethod hands a WebInvocation to the state and blocks
 * on a WebCommandStatus until a result is reported. Sign-in prompts through RequestCredentials and
 * verifies the account with GetMyInfo. It then stores the returned token, whose maintenance mode
 * drives read-only switching on a separate thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Threading;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Web.Implementation.Commands;
using PelvaVio.Client.Web.Implementation.StateManagement;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Threading.Interfaces;
using BelnoRen;
using BelnoRen.Exceptions;

namespace PelvaVio.Client.Web.Implementation
{
    [ServiceImplementation(ServiceLocation.InProc, ServiceConfiguration.Singleton, typeof(IConnectionManager))]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There really is work to do here")]
    internal class ConnectionManager : IConnectionManager, IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// This is the minimum gap since the last web call before the idle hook does any work: one
        /// minute.
        /// </summary>
        private static readonly TimeSpan IDLE_TIMESPAN = new TimeSpan(0, 1, 0);
        private static readonly string ClientVersion = typeof(ConnectionManager).Assembly.GetName().Version.ToString();
        private static readonly string ClientId = "BelnoRenClient";

        /// <summary>
        /// This lock guards _aTtoken and every state transition. It is exposed as TransitionSync so
        /// DetectConnection can hold it across its reports, which works because a thread may
        /// re-enter a C# lock.
        /// </summary>
        private readonly object _lock = new object();
        private readonly RpcService.RpcServiceHost _rpcHost;

        private readonly string _url;
        private readonly Dictionary<WorkQueue.Type, WorkQueue> _queues;
        private DateTime _lastActivity = DateTime.Now;
        private AuthenticationToken _aTtoken = new AuthenticationToken();
        private StateManagement.State _state;

        private ConnectionManager()
        {
            // The RPC host gets its credentials from GetVerifiedCredentials, so it receives a
            // token only while the network is Ok and the user is signed in.
            _rpcHost = new RpcService.RpcServiceHost(GetVerifiedCredentials);

            _queues = new Dictionary<WorkQueue.Type, WorkQueue>();
            // The session starts in StartState, and every later state comes from a Transition
            // call.
            _state = new StartState(this);
            // This default endpoint is replaced below when the WebServicesUrl app property holds a
            // non-empty value.
            _url = @"http://my.docservice.example/WebService.asmx";

            var config = ServiceManager.Instance.Get<IConfigurationManager>();
            var configured = config.GetAppProperty("WebServicesUrl");
            if (!String.IsNullOrEmpty(configured))
            {
                _url = configured;
            }

            IWorkQueueFactory factory = null;

            // A non-empty WebXferServiceUrl setting selects the production queue factory; a
            // missing or empty one selects the test factory.
            var xferUrls = config.GetAppProperty("WebXferServiceUrl");
            if (!String.IsNullOrEmpty(xferUrls))
                factory = new WorkQueues.ProductionQueueFactory();
            else
                factory = new WorkQueues.TestQueueFactory();
            
            // Each queue is built with this manager, and RunNow looks queues up by these four
            // keys.
            _queues[WorkQueue.Type.NetworkStatus] = factory.MakeNetworkStatusQueue(this);
            _queues[WorkQueue.Type.Normal] = factory.MakeNormalWorkQueue(this);
            _queues[WorkQueue.Type.Download] = factory.MakeWorkQueueDownload(this);
            _queues[WorkQueue.Type.Upload] = factory.MakeWorkQueueUpload(this);

            // Registers this instance with the event broker, which publishes RequestCredentials;
            // Dispose unregisters it.
            ServiceManager.Instance.Get<IEventBroker>().RegisterPublisher(this);
        }

        public ReadOnlyStatus ReadOnly
        {
            get
            {
                // A maintenance mode of 1 or below maps to Enabled and anything above 1 maps to
                // Disabled. Unknown is returned only when no token is held.
                if (_aTtoken != null)
                {
                    if (_aTtoken.MaintenanceMode <= 1)
                        return ReadOnlyStatus.Enabled;
                    else
                        return ReadOnlyStatus.Disabled;
                }
                return ReadOnlyStatus.Unknown;
            }
        }

        public void Dispose()
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterPublisher(this);
            _rpcHost.Dispose();
            // Iterates over a copy of the keys so the dictionary is not being enumerated while
            // each queue is disposed, then empties it.
            foreach (WorkQueue.Type type in new List<WorkQueue.Type>(_queues.Keys))
            {
                _queues[type].Dispose();
            }
            _queues.Clear();
        }

        /// <summary>
        /// Rewrites the proxy's Url through DomainManager.ProcessUri. Proxies that are not a
        /// SoapHttpClientProtocol are left as they are.
        /// </summary>
        public static void ProcessThroughDomainManager(IVaultApplicationClientProxy client)
        {
            var service = client as System.Web.Services.Protocols.SoapHttpClientProtocol;
            if (service != null)
            {
                var original = new Uri(service.Url);
                var processed = DomainManager.ProcessUri(original);

                service.Url = processed.ToString();
            }
        }

        /// <summary>
        /// Returns null for proxies that are not a SoapHttpClientProtocol.
        /// </summary>
        public static Uri ExtractUri(IVaultApplicationClientProxy client)
        {
            var service = client as System.Web.Services.Protocols.SoapHttpClientProtocol;
            if (service != null)
            {
                return new Uri(service.Url);
            }
            return null;
        }

        /// <summary>
        /// Verifies the account with the server and stores the token the server hands back. With
        /// requestPassword set, GetCredentials(token) first prompts when the token lacks a username
        /// or lacks both password and token. It returns the password captured before that field is
        /// cleared, and HandleSignIn passes this on in its reconnect event.
        /// </summary>
        private string CheckServerInfo(AuthenticationToken token, bool requestPassword)
        {
            if (requestPassword)
            {
                GetCredentials(token);
            }

            UserReply info = null;
            var attempt = 0;
            string url;

            AuthenticatedClientProxy invocation = null;

            while (true)
            {
                try
                {
                    // A new proxy is built from token.Clone() on every attempt, so each retry goes
                    // through the domain manager again after any subdomain rotation.
                    invocation = new AuthenticatedClientProxy(token.Clone());

                    //Set found or load new url
                    ProcessThroughDomainManager(invocation);

                    info = invocation.GetMyInfo();
                    break;
                }
                catch (WebException ex)
                {
                    attempt++;
                    // After RETRY_LIMIT retries, the WebException is rethrown to the caller.
                    if (attempt <= RetryHelper.RETRY_LIMIT)
                    {
                        Logger.WarnFormat("Web invocation failed retrying. Attempt: {0}", attempt);
                        Logger.Warn(ex);

                        //Attempt to find a new subdomain suffix that hopefully works better.
                        DomainManager.RequestSubdomainSuffixRotation(ExtractUri(invocation));

                        // The back-off grows with the attempt number. Attempt 1 sleeps 1 × a
                        // random value from 100 to 499 ms. Attempt 2 sleeps 2 × a value from 200
                        // to 499, that is 400 to 998 ms.
                        Thread.Sleep(attempt * new Random().Next(100 * attempt, 500));
                        continue;
                    }
                    throw;
                }
            }

            // The server's account email must match the username, ignoring case. HandleSignIn
            // catches InvalidUsernameOrPassword, clears password and token, and prompts again.
            BelnoRen.InvalidUsernameOrPassword.Assert(StringComparer.OrdinalIgnoreCase.Equals(info.Email, token.Username));

            // Saving the last-logon details is best effort: failures are only logged, and sign-in
            // carries on.
            try
            {
                IConfigurationManager config = ServiceManager.Get<IConfigurationManager>();
                config.SetSecureUserProperty("LastLogon", new PropertyItem("email", info.Email));
                config.SetSecureUserProperty("LastLogon", new PropertyItem("user", info.Name));
                config.SetSecureUserProperty("LastLogon", new PropertyItem("userid", info.Id));
            }
            catch (Exception e)
            {
                Logger.Warn(e);
            }

            // From here on, the token read back from the proxy replaces the one passed in.
            token = invocation.AuthenticationTokenValue;
            // The password is captured before it is cleared. When the server issued a Token, the
            // stored credentials keep only the token, but the password is still returned.
            var pass = token.Password;
            if (!String.IsNullOrEmpty(token.Token))
                token.Password = null;
            // SetCredentials starts a read-only switch when the new maintenance mode crosses the
            // boundary.
            SetCredentials(token);
            return pass;
        }

        #region IConnectionManager Members

        #region StateTransitions

        public object TransitionSync { get { return _lock; } }

        #region Idle Hook

        /// <summary>
        /// DetectConnection calls this after each connected poll, and it acts only when more than
        /// IDLE_TIMESPAN has passed since _lastActivity. A last call 65 seconds ago passes and
        /// resets the stamp; one 40 seconds ago does nothing.
        /// </summary>
        internal void OnConnectionIdle()
        {
            TimeSpan delta = DateTime.Now - _lastActivity;
            if (delta > IDLE_TIMESPAN)
            {
                _lastActivity = DateTime.Now;
                if (Status.ReadOnly)
                {
                    // While read-only, this refreshes the token from the server without prompting.
                    // A changed maintenance mode in the reply reaches HandleReadOnlyTransition
                    // through SetCredentials.
                    CheckServerInfo(GetCredentials(), false);
                }
                // This is tested afresh rather than as an else branch, so whatever the refresh
                // above changed is seen before the state's idle hook is considered.
                if (!Status.ReadOnly)
                {
                    // _state is copied to a local so the null check and the call use the same
                    // object even if another thread transitions in between.
                    StateManagement.State current = _state;
                    if (current != null)
                        current.OnConnectionIdle();
                }
            }
        }

        #endregion

        /// <summary>
        /// Supplies credentials to the RPC host: a clone of the token while the network is Ok and
        /// the user is signed in. In any other state it throws OperationCanceledException to the
        /// host.
        /// </summary>
        private AuthenticationToken GetVerifiedCredentials()
        {
            ConnectionDetails status;
            AuthenticationToken authToken;
            lock (_lock)
            {
                status = ConnectionDetails;
                if (status.NetworkStatus == NetworkStatus.Ok && status.SignInStatus == SignInStatus.SignedIn)
                    authToken = _aTtoken.Clone();
                else
                    throw new OperationCanceledException();
            }
            return authToken;
        }

        /// <summary>
        /// Takes a duplicate of the token under the lock, then stamps the client id and assembly
        /// version on that duplicate outside the lock.
        /// </summary>
        internal AuthenticationToken GetCredentials()
        {
            AuthenticationToken authToken;
            lock (_lock)
            {
                authToken = _aTtoken.Duplicate();
            }
            authToken.ClientId = ClientId;
            authToken.ClientVersion = ClientVersion;
            return authToken;
        }

        internal void ClearCredentials()
        {
            _aTtoken = new AuthenticationToken();
        }

        /// <summary>
        /// Stores the new token and, when the maintenance mode crosses the read-only boundary,
        /// calls HandleReadOnlyTransition. A token equal to the stored one returns early, so no
        /// transition runs. The handler is called after the lock is released, and its thread takes
        /// the lock itself.
        /// </summary>
        internal void SetCredentials(AuthenticationToken token)
        {
            var old = 0;
            var mm = token.MaintenanceMode;
            lock (_lock)
            {
                if (token.Equals(_aTtoken))
                    return;

                // A missing current token counts as maintenance mode 0.
                old = _aTtoken == null ? 0 : _aTtoken.MaintenanceMode;
                _aTtoken = token.Duplicate();
            }

            HandleReadOnlyTransition(old, mm);
        }

        /// <summary>
        /// Only two crossings act. Old above 1 to new exactly 1 is leaving read-only, and old 1 or
        /// below to new above 1 is entering; any other pair returns. For example, 0→2 enters, 2→1
        /// leaves, and 2→0 or 1→1 do nothing.
        /// </summary>
        private void HandleReadOnlyTransition(int oldMaintnenaceMode, int newMaintenanceMode)
        {
            var entering = false;

            if (oldMaintnenaceMode > 1 && newMaintenanceMode == 1)
                entering = false;
            else if (oldMaintnenaceMode <= 1 && newMaintenanceMode > 1)
                entering = true;
            else
                return;

            // The work runs on a new thread so the caller of SetCredentials, including sign-in
            // code, does not wait for the state change.
            ThreadStart thunk = () =>
                                    {
                                        try
                                        {
                                            ConnectionDetails status;
                                            lock (_lock)
                                            {
                                                status = ConnectionDetails;
                                                // Nothing is done while the network is unavailable.
                                                if (status.NetworkStatus == NetworkStatus.Unavailable)
                                                    return;

                                                // The user is re-signed (SignOff, then SignIn) when
                                                // leaving read-only, or when entering from mode 1.
                                                // Entering from mode 0 only calls Enter. For
                                                // example, 1→2 re-signs and then enters, while 0→2
                                                // only enters.
                                                if (!entering || oldMaintnenaceMode == 1)
                                                {
                                                    if (status.SignInStatus == SignInStatus.SignedIn)
                                                    {
                                                        _state.Transition(ref _state, _state.SignOff());
                                                        _state.Transition(ref _state, _state.SignIn());
                                                    }
                                                }

                                                if (entering)
                                                {
                                                    ReadOnlyModeHandler.Instance.Enter();
                                                }
                                            }
                                        }
                                        catch (OperationCanceledException)
                                        { }
                                        catch (Exception ex)
                                        {
                                            // Anything other than OperationCanceledException,
                                            // which is dropped silently, goes to the global error
                                            // handler.
                                            ExceptionHandling.Instance.OnError(ex);
                                        }
                                    };

            Thread thread = new Thread(thunk);
            thread.Start();
        }

        public string Url
        {
            get { return _url; }
        }

        #region HandleSignIn

        /// <summary>
        /// This sign-in loop is reached through GenerateSignInRequest. On success, the state moves
        /// to signed-in and a reconnect event carries the username and the password returned by
        /// CheckServerInfo.
        /// </summary>
        private void HandleSignIn()
        {
            AuthenticationToken token = GetCredentials();

            while (true)
            {
                try
                {
                    string newPassword = CheckServerInfo(token, true);
                    SignInRequestComplete();
                    ConnectWebDriveEventArgs.Publish(null, new ReconnectWebDriveEventArgs(token.Username, newPassword));
                    break;
                }
                catch (InvalidUsernameOrPassword)
                {
                    // Clearing both fields makes the next CheckServerInfo prompt again, with the
                    // username kept as the prompt's default.
                    token.Password = null;
                    token.Token = null;
                    continue;
                }
                catch (OperationCanceledException)
                {
                    // SignInCancelled moves the state and then throws OperationCanceledException,
                    // so a cancelled prompt or an AccessDenied ends this method with that
                    // exception.
                    SignInCancelled();
                    continue;
                }
                catch (AccessDenied)
                {
                    SignInCancelled();
                    continue;
                }
                catch (WebException ex)
                {
                    // A network error is reported as a connection error rather than a failed
                    // sign-in.
                    ReportConnectionError(ex);
                    throw new OperationCanceledException(); //Retry later
                }
                catch (Exception ex)
                {
                    // Any other error moves the state to failed sign-in and is rethrown.
                    SignInFailed(ex);
                    throw;
                }
            }
        }

        #endregion HandleSignIn

        /// <summary>
        /// Should be invoked by the connection detector when network is unavailable.
        /// </summary>
        internal void ReportConnectionError(Exception error)
        {
            Logger.Error("Network failure", error);
            lock (_lock)
            {
                // The current state chooses the next state. DetectConnection calls this while
                // already holding this lock, which it re-enters.
                _state.Transition(ref _state, _state.ConnectionError(error));
            }
        }

        /// <summary>
        /// Should  be invoked by the connection detector when the network is available
        /// </summary>
        internal void ReportNetworkAvailable()
        {
            lock (_lock)
            {
                _state.Transition(ref _state, _state.NetworkAvailable());
            }
        }

        /// <summary>
        /// Toggles sign-in on a new thread: it signs in when not signed in and signs off when
        /// signed in. It does nothing while the network is unavailable.
        /// </summary>
        public void SignIn()
        {
            ThreadStart thunk = () =>
                                    {
                                        try
                                        {
                                            ConnectionDetails status;
                                            lock (_lock)
                                            {
                                                status = ConnectionDetails;
                                                if (status.NetworkStatus == NetworkStatus.Unavailable)
                                                    return;

                                                if (status.SignInStatus != SignInStatus.SignedIn)
                                                    _state.Transition(ref _state, _state.SignIn());
                                                else
                                                    _state.Transition(ref _state, _state.SignOff());
                                            }
                                        }
                                        catch (OperationCanceledException)
                                        { }
                                        catch (Exception ex)
                                        {
                                            ExceptionHandling.Instance.OnError(ex);
                                        }
                                    };
            Thread thread = new Thread(thunk);
            thread.Start();

        }

        /// <summary>
        /// Publishes a sign-in request only when the network is Ok and the user is signed out, or,
        /// with forced set, after a failed sign-in. Otherwise it does nothing.
        /// </summary>
        public void RequestSignIn(bool forced)
        {
            ConnectionDetails status = ConnectionDetails;
            if (status.NetworkStatus == NetworkStatus.Ok &&
                (status.SignInStatus == Common.Interfaces.SignInStatus.SignedOut ||
                 (forced && status.SignInStatus == Common.Interfaces.SignInStatus.FailedSignIn)))

            {
                //When this message hits the Domain a new Sign-in will be initiated
                RequestSignInEventArgs.Publish();
                return;
            }
        }

        /// <summary>
        /// Makes a synchronous web call. The invocation is enqueued through the current state, and
        /// the caller blocks in Wait, pumping UI messages, until a result or error is reported to
        /// the WebCommandStatus. _lastActivity is stamped before and after enqueueing so the idle
        /// hook treats this as recent traffic.
        /// </summary>
        public object InvokeWebMethod(string name, params object[] args)
        {
            _lastActivity = DateTime.Now;
            var command = new WebCommandStatus();
            lock (_lock)
            {
                _state.Transition(ref _state, _state.Enqueue(new WebInvocation(command, name, args, this)));
            }
            _lastActivity = DateTime.Now;
            return command.Wait();
        }

        /// <summary>
        /// Runs HandleSignIn on the calling thread, so its OperationCanceledException and other
        /// errors reach the caller.
        /// </summary>
        internal void GenerateSignInRequest()
        {
            HandleSignIn();
        }

        internal void SignInFailed(Exception error)
        {
            Logger.Error("Sign in failed", error);
            lock (_lock)
            {
                _state.Transition(ref _state, _state.SignInFailed(error));
            }
        }

        /// <summary>
        /// After the transition, this always throws OperationCanceledException, and the lock is
        /// released as the exception leaves.
        /// </summary>
        internal void SignInCancelled()
        {
            lock (_lock)
            {
                _state.Transition(ref _state, _state.SignInCancelled());
                throw new OperationCanceledException();
            }
        }

        internal void SignInRequestComplete()
        {
            lock (_lock)
            {
                _state.Transition(ref _state, _state.SignInComplete());
            }
        }

        internal void ClearOustandingRequests()
        {
        }

        internal void RunAll()
        {
        }

        internal void RunNow(WebInvocation invocation)
        {
            // Hands the invocation to the queue matching its QueueType. A type outside the four
            // registered keys makes the dictionary lookup throw KeyNotFoundException.
            _queues[invocation.QueueType].Enqueue(invocation.Status, invocation);
        }

        /// <summary>
        /// Signs off the currently logged in user or resets the signed in state
        /// </summary>
        public void SignOff()
        {
            lock (_lock)
            {
                _state.Transition(ref _state, _state.SignOff());
            }
        }

        /// <summary>
        /// Invalidates the session then requests a new sign-in after a small delay.
        /// Allows us to restart the client without actually having to restart anything.
        /// </summary>
        public void InvalidateSession()
        {
            SignOff();
            // The delayed request runs on a background thread, so it does not keep the process
            // alive. Passing forced lets a failed sign-in state also trigger a new request.
            new Thread(() =>
                            {
                                Thread.Sleep(5 * 1000);
                                RequestSignIn(true);
                            })
                { IsBackground = true }.Start();
        }

        #endregion //StateTransitions

        public ConnectionDetails ConnectionDetails
        {
            get
            {
                // _state is read once into a local so a concurrent transition cannot swap it
                // between the check and the use. With no state, the details report Unavailable and
                // SignedOut.
                var state = _state;
                return state != null ? state.ConnectionDetails : new ConnectionDetails(NetworkStatus.Unavailable, SignInStatus.SignedOut, string.Empty);
            }
        }

        /// <summary>
        /// CurrentUser and CurrentToken both read from GetCredentials, which takes the token under
        /// the lock.
        /// </summary>
        public string CurrentUser
        {
            get
            {
                AuthenticationToken auth = GetCredentials();
                if (auth == null)
                    return null;
                return auth.Username;
            }
        }

        public string CurrentToken
        {
            get
            {
                AuthenticationToken auth = GetCredentials();
                if (auth == null)
                    return null;
                return auth.Token;
            }
        }

        #region EventSource

        /// <summary>
        /// GetCredentials raises this prompt; a subscriber fills args.Data or sets args.Cancel.
        /// </summary>
        [EventPublication("event://PelvaVio/LoginRequest")]
        public event VaultLoginHandler RequestCredentials;

        /// <summary>
        /// Fills a token that lacks a username, or lacks both password and token, by raising
        /// RequestCredentials; a complete token returns at once. The event is raised under the
        /// lock, so only one prompt runs at a time.
        /// </summary>
        public void GetCredentials(IAuthenticationToken token)
        {
            if (String.IsNullOrEmpty(token.Username) || (String.IsNullOrEmpty(token.Password) && String.IsNullOrEmpty(token.Token)))
            {
                VaultLoginEventArgs args;
                lock (_lock)
                {
                    // The test is repeated under the lock so a token completed while this thread
                    // waited is not prompted again.
                    if (!(String.IsNullOrEmpty(token.Username) || (String.IsNullOrEmpty(token.Password) && String.IsNullOrEmpty(token.Token))))
                        return;
                    args = new VaultLoginEventArgs();
                    if (!String.IsNullOrEmpty(token.Username))
                    {
                        args.Data.Username = token.Username;
                    }
                    try
                    {
                        // With no subscriber the prompt cannot run, so access is denied.
                        if (RequestCredentials == null)
                            throw new AccessDenied();
                        // The password is cleared so a subscriber must supply one; a null Password
                        // afterwards means access is denied.
                        args.Data.Password = null;
                        RequestCredentials(this, args);
                        if (args.Cancel == ReasonForCancel.OperationCanceled)
                            throw new OperationCanceledException();
                        if (args.Cancel == ReasonForCancel.SignInCanceled)
                            throw new AccessDenied();
                        if (args.Data.Password == null)
                            throw new AccessDenied();
                        token.Username = args.Data.Username;
                        token.Password = args.Data.Password;
                        // Token is cleared, leaving the entered username and password as the
                        // credentials.
                        token.Token = null;
                    }
                    catch (Exception ex)
                    {
                        // Every exception other than OperationCanceledException, including the
                        // AccessDenied thrown above, is logged and replaced with a new
                        // AccessDenied.
                        if (!(ex is OperationCanceledException))
                        {
                            Logger.Error("Unexpected error in GetCredentials", ex);
                            throw new AccessDenied();
                        }
                        throw;
                    }
                }
                return;
            }
        }

        #endregion //EventSource

        #endregion //IConnectionManager Members
    }
}
