/*
 * Sets up a signed-in client for tests and tears it down again. The constructor gives the client a
 * configuration home of its own through XDG_CONFIG_HOME and points every service URL at a free
 * local port. It then loads the in-process test profile plus any extra ones, starts a VaultServer
 * on that port and signs in, waiting until a connection event reports SignedIn. The nested
 * Listener answers the login request with the fixed credentials and queues each sign-in status for
 * that wait. Dispose publishes an exit request, stops the server, unloads the services and
 * restores the environment, so the next test can load its own profile.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using StandIn.Vault;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The client as the program joins it (the services of Load.Profile.InProc.Test, plus any
    /// other test profiles named) signed in to a stand-in vault server run in this process, with
    /// the user's application data in a temporary folder of its own.
    /// </summary>
    public sealed class SignedInClient : IDisposable
    {
        public const string User = "ann@firm.example";
        public const string Password = "Pa55word";
        /// <summary>
        /// The upper bound for every wait in these tests, including Run and the sign-in loop.
        /// </summary>
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Captured so Dispose can restore it; restoring null removes the variable again.
        /// </summary>
        private readonly string _oldHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly Listener _events = new Listener();

        public VaultServer Server { get; private set; }
        public string Home { get; private set; }

        /// <summary>
        /// extraProfiles defaults to 0, no extra flags, so only the in-process profile is loaded.
        /// </summary>
        public SignedInClient(ServiceLocation extraProfiles = 0, string localStoragePath = "")
        {
            Home = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
            // The port is chosen first so the three URLs and the server started below all agree on
            // it.
            int port = VaultServer.FreePort();
            ConfigManager.Instance.SetTransientAppProperty("WebServicesUrl", "http://127.0.0.1:" + port + "/WebService.asmx");
            ConfigManager.Instance.SetTransientAppProperty("WebXferServiceUrl", "http://127.0.0.1:" + port + "/xfer/{0}?chunk={1}&id={2}");
            ConfigManager.Instance.SetTransientAppProperty("BelnoRenRestUri", "http://127.0.0.1:" + port + "/");
            // These transient properties are set before the profile loads, so the services see
            // them when they start.
            ConfigManager.Instance.SetTransientAppProperty("DetectNetwork", "false");
            Loader.Instance.LoadProfile(ServiceLocation.InProc | extraProfiles, ServiceConfiguration.Test);
            try
            {
                // Started inside the try, so a failure here also unloads the services already
                // loaded.
                Server = VaultServer.Start(new ServerSettings { Port = port, UserName = User, Password = Password, LocalStoragePath = localStoragePath });
                // Registered before SignIn, so neither the login request nor the first status
                // change is missed.
                ServiceManager.Get<IEventBroker>().RegisterSubscriber(_events);
                ServiceManager.Get<IConnectionManager>().SignIn();
                SignInStatus state;
                // Statuses other than SignedIn are skipped. Each take waits at most Timeout, and a
                // failed take fails the assertion, which the catch below turns into cleanup.
                do
                    Assert.True(_events.States.TryTake(out state, Timeout), "waiting for sign-in");
                while (state != SignInStatus.SignedIn);
            }
            catch
            {
                // xunit does not dispose a test class whose constructor failed: unload here, so
                // the next test can load its profile.
                Dispose();
                throw;
            }
        }

        /// <summary>Loads the services that the lines of the program's own profile (016 Load.Profile.Client.Production) taken by the filter register.</summary>
        public static List<ILoadStrategy> LoadProgramServices(Func<string, bool> lines)
        {
            using (var profile = new StreamReader(typeof(PelvaVio.IUpdater).Assembly.GetManifestResourceStream("PelvaVio.Client.Load.Profile.Client.Production.txt")))
            {
                // Each line the filter keeps is trimmed, which also drops a carriage return left
                // by splitting on '\n', then parsed and turned into a strategy; all are created
                // before any is loaded.
                List<ILoadStrategy> services = profile.ReadToEnd().Split('\n').Where(lines).Select(l => new LoadStatement(l.Trim()).Create()).ToList();
                services.ForEach(s => s.Load());
                return services;
            }
        }

        /// <summary>Runs a task with a status of its own and waits for the completion it reports.</summary>
        public static CompleteDetail Run(Action<IStatusComplete> action)
        {
            // The completion handler may run on another thread, and the BlockingCollection hands
            // its detail to this one.
            var done = new BlockingCollection<CompleteDetail>();
            var status = new StatusComplete();
            status.OnComplete += (sender, args) => done.Add(args.Data);
            // The action must complete the status, or the wait fails after Timeout.
            action(status);
            CompleteDetail detail;
            Assert.True(done.TryTake(out detail, Timeout), "waiting for completion");
            return detail;
        }

        public void Dispose()
        {
            // The exit request is published while the services are still loaded, before the server
            // is stopped and the services unloaded.
            ServiceManager.Get<IEventBroker>().Publish<ExitRequestEventArgs.EventDelegate>(ExitRequestEventArgs.EventTopic, this, new ExitRequestEventArgs(), false);
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(_events);
            // Server is null when the constructor failed before VaultServer.Start returned.
            if (Server != null)
                Server.Dispose();
            Loader.Instance.Unload();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldHome);
            // An IOException while deleting is ignored, which leaves the folder in the temp
            // directory.
            try { Directory.Delete(Home, true); }
            catch (IOException) { }
        }

        private sealed class Listener
        {
            public readonly BlockingCollection<SignInStatus> States = new BlockingCollection<SignInStatus>();

            [EventSubscription("event://PelvaVio/LoginRequest")]
            public void OnLoginRequest(object sender, VaultLoginEventArgs args)
            {
                // The credentials are written into the event's data for the client to use.
                args.Data.Username = User;
                args.Data.Password = Password;
            }

            [EventSubscription("event://PelvaVio/ConnectionChanged")]
            public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
            {
                // Every status is queued, not only SignedIn; the constructor's loop discards the
                // others.
                States.Add(args.Data.SignInStatus);
            }
        }
    }
}
