using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using BelnoRen;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using Update = PelvaVio.Client.BusinessObjects.Update;
using PelvaVio.Client.Communications.Proto;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;
using StandIn.Vault;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The service loader and the service manager are one per process, so every test class that
    /// loads a profile runs in this collection, one at a time.
    /// </summary>
    [CollectionDefinition("Services", DisableParallelization = true)]
    public class ServicesCollection { }

    /// <summary>
    /// 062's connection manager as the program joins it (the services of the test profile
    /// Load.Profile.InProc.Test) against the stand-in vault server run in this process: sign-in
    /// through the login request event, the states published on the event broker, the keep-alive
    /// call, sign-out, and the local RPC service that the SDK calls.
    /// </summary>
    [Collection("Services")]
    public class ConnectionTests : IDisposable
    {
        private const string User = "ann@firm.example";
        private const string Password = "Pa55word";
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        private readonly VaultServer _server;
        private readonly Listener _events = new Listener();

        public ConnectionTests()
        {
            // The connection manager reads its URL when it is loaded, so the port is chosen first.
            int port = VaultServer.FreePort();
            ConfigManager.Instance.SetTransientAppProperty("WebServicesUrl", "http://127.0.0.1:" + port + "/WebService.asmx");
            ConfigManager.Instance.SetTransientAppProperty("DetectNetwork", "false");
            Loader.Instance.LoadProfile(ServiceLocation.InProc, ServiceConfiguration.Test);
            int httpsPort = VaultServer.FreePort();
            _server = VaultServer.Start(new ServerSettings { Port = port, UserName = User, Password = Password, UpdateMajorVersion = 7, UpdateMinorVersion = 2,
                HttpsPort = httpsPort, UpdateLocation = "https://127.0.0.1:" + httpsPort + "/updates/clients.xml" });
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(_events);
        }

        public void Dispose()
        {
            // The keep-alive thread ends on the exit request only.
            ServiceManager.Get<IEventBroker>().Publish<ExitRequestEventArgs.EventDelegate>(ExitRequestEventArgs.EventTopic, this, new ExitRequestEventArgs(), false);
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(_events);
            _server.Dispose();
            Loader.Instance.Unload();
        }

        private static IConnectionManager Manager
        {
            get { return ServiceManager.Get<IConnectionManager>(); }
        }

        private void SignIn(params string[] passwords)
        {
            foreach (string password in passwords)
                _events.Passwords.Enqueue(password);
            Manager.SignIn();
            _events.WaitFor(SignInStatus.SigningIn, SignInStatus.SignedIn);
        }

        [Fact]
        public void WrongPasswordIsRefusedAndAskedAgainThenSignInAndSignOffArePublished()
        {
            SignIn("wrong", Password);

            // The refused password leads to a second prompt.
            Assert.Equal(2, _events.Prompts);
            Assert.Equal(SignInStatus.SignedIn, Manager.ConnectionDetails.SignInStatus);
            Assert.Equal(NetworkStatus.Connected, Manager.ConnectionDetails.NetworkStatus);
            Assert.Equal(User, Manager.CurrentUser);
            Assert.True(_server.IsSession(Manager.CurrentToken));

            Manager.SignOff();

            _events.WaitFor(SignInStatus.SignedOff);
            Assert.True(string.IsNullOrEmpty(Manager.CurrentToken));
            // Signed off, web calls are cancelled rather than sent.
            Assert.Throws<OperationCanceledException>(() => Manager.InvokeWebMethod("GetToken"));
        }

        [Fact]
        public void CancelledPromptLeavesTheClientSignedOff()
        {
            // No password queued: the listener cancels the prompt.
            Manager.SignIn();

            _events.WaitFor(SignInStatus.SigningIn, SignInStatus.SignedOff);
            Assert.Equal(1, _events.Prompts);
            Assert.Equal(SignInStatus.SignedOff, Manager.ConnectionDetails.SignInStatus);
            Assert.True(string.IsNullOrEmpty(Manager.CurrentToken));
        }

        [Fact]
        public void KeepAliveCallRunsOnTheSessionTokenAndAnEndedSessionAsksForSignInAgain()
        {
            SignIn(Password);
            string token = Manager.CurrentToken;

            // What KeepAliveDaemon calls every ten minutes: the password is gone, the token carries it.
            var reply = (TokenInfoReply)Manager.InvokeWebMethod("GetToken");

            // The reply carries the session token as the REST side reads it (a DelegationTokenResponse in JSON).
            Assert.Equal(token, BelnoRen.Proto.ProtoSerializer.TransformJsonStringToMessage<BelnoRen.Proto.DelegationTokenResponse>(reply.Token).Message.Token);
            Assert.Equal(SignInStatus.SignedIn, Manager.ConnectionDetails.SignInStatus);

            _server.EndSession(token);
            var expired = Assert.Throws<InvalidUsernameOrPassword>(() => Manager.InvokeWebMethod("GetToken"));

            Assert.Equal("Your session has expired. Sign in again.", expired.Message);
            Assert.IsType<InvalidUsernameOrPassword>(expired.InnerException);
            Assert.True(_events.SessionInvalidated);
        }

        [Fact]
        public void UpdateCheckAsksTheServerAndReportsWhetherAnUpdateExists()
        {
            SignIn(Password);

            UpdateInfoReply update = ServiceManager.Get<IVaultApplicationClient>().GetUpdateInfo();

            Assert.Equal(7, update.MajorVersion);
            Assert.Equal(2, update.MinorVersion);

            // 017's Update reads the manifest from the https location GetUpdateUrl hands out; this
            // process trusts the stand-in's self-signed certificate alone.
            string thumbprint = new X509Certificate2(_server.CertificateFile).Thumbprint;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => new X509Certificate2(certificate).Thumbprint == thumbprint;
            try
            {
                Update offered = Update.Get();
                Assert.Equal(7, offered.MajorVersion);
                Assert.True(offered.UpdateRequired);

                _server.Settings.UpdateMajorVersion = _server.Settings.UpdateMinorVersion = 0;
                Assert.False(Update.Get().UpdateRequired);
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback = null;
            }
        }

        [Fact]
        public void SdkReachesTheSignedInClientThroughTheLocalRpcService()
        {
            using (var services = new BelnoRenServices())
            {
                // Before sign-in there is no token to hand out.
                Assert.Throws<OperationCanceledException>(() => services.GetLogonToken(LogonToken.DefaultInstance));

                SignIn(Password);
                NetworkStatusReply status = services.Connect(new RegisterSdkClient.Builder().SetClientId(BelnoRenServices.InstanceKey).Build());
                LogonToken logon = services.GetLogonToken(LogonToken.DefaultInstance);
                var info = services.GetServerInfo(ServerInfoRequest.DefaultInstance);

                Assert.True(status.IsNetworkAvailable);
                Assert.Equal((int)SignInStatus.SignedIn, status.IsUserSignedIn);
                Assert.Equal(User, logon.Email);
                Assert.Equal(Manager.CurrentToken, logon.Token);
                Assert.Equal("4.0", info.ServerVersion);
                Assert.Equal(User, info.UserInfo.Email);

                // The SDK's sign-off request reaches the client.
                services.GetNetworkStatus(new NetworkStatusRequest.Builder().SetSignOff(true).Build());
                _events.WaitFor(SignInStatus.SignedOff);
            }
        }

        [Fact]
        public void SignupOfANewEmailMakesAUserWhoSignsInAndTheKnownEmailAlreadyExists()
        {
            const string email = "new@firm.example", password = "N3w-Passw0rd!";
            // As 055's wizard does: 017's Signup filled in and saved, sent through the loaded proxy.
            var signup = PelvaVio.Client.BusinessObjects.Signup.New();
            signup.Email = email;
            signup.Password = password;
            signup.ConfirmPassword = password;
            signup.FirstName = "New";
            signup.LastName = "User";
            signup.Company = "Firm";
            signup.Save();

            var proxy = new AuthenticatedClientProxy(new AuthenticationToken { Username = email, Password = password }) { Url = _server.WebServicesUrl };
            Assert.Equal(email, proxy.GetMyInfo().Email);

            var known = PelvaVio.Client.BusinessObjects.Signup.New();
            known.Email = User;
            known.Password = password;
            known.ConfirmPassword = password;
            known.FirstName = known.LastName = known.Company = "Ann";
            Assert.Throws<ObjectAlreadyExists>(() => known.Save());
        }

        /// <summary>
        /// Plays the login dialog (event://PelvaVio/LoginRequest) and records the connection states
        /// and session invalidations published on the broker.
        /// </summary>
        private sealed class Listener
        {
            public readonly ConcurrentQueue<string> Passwords = new ConcurrentQueue<string>();
            private readonly List<SignInStatus> Seen = new List<SignInStatus>();
            private readonly BlockingCollection<SignInStatus> _states = new BlockingCollection<SignInStatus>();
            public int Prompts;
            public bool SessionInvalidated;

            [EventSubscription("event://PelvaVio/LoginRequest")]
            public void OnLoginRequest(object sender, VaultLoginEventArgs args)
            {
                Interlocked.Increment(ref Prompts);
                string password;
                if (!Passwords.TryDequeue(out password))
                {
                    args.Cancel = ReasonForCancel.SignInCanceled;
                    return;
                }
                args.Data.Username = User;
                args.Data.Password = password;
            }

            [EventSubscription("event://PelvaVio/ConnectionChanged")]
            public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
            {
                _states.Add(args.Data.SignInStatus);
            }

            [EventSubscription("event://PelvaVio/InvalidateSession")]
            public void OnInvalidateSession(object sender, InvalidateSessionEventArgs args)
            {
                SessionInvalidated = true;
            }

            /// <summary>
            /// States are published from background threads, in no fixed order: waits until each
            /// wanted state has come since the last wait.
            /// </summary>
            public void WaitFor(params SignInStatus[] wanted)
            {
                Seen.Clear();
                while (!wanted.All(Seen.Contains))
                {
                    SignInStatus state;
                    Assert.True(_states.TryTake(out state, Timeout), "waiting for " + string.Join(", ", wanted) + "; seen " + string.Join(", ", Seen));
                    Seen.Add(state);
                }
            }
        }
    }
}
