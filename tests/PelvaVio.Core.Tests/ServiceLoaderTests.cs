/*
 * Tests the process-wide Loader and ServiceManager against test profiles embedded in this
 * assembly, using small services whose attributes place them at the Client location, the Server
 * location or both. LoggedService appends to a shared log when built and when disposed, so a test
 * can check the order in which the loader creates and tears down services. Because Loader.Instance
 * and that log are shared, the tests run in a non-parallel collection and the constructor unloads
 * and clears both before each test. Each test that loads directly also unloads in a finally block,
 * so a failed assertion does not leave services registered for the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Services;
using Xunit;

namespace PelvaVio.Core.Tests
{
    #region services named by the test profiles (Load.Profile.Client.Test, Load.Profile.Server.Test)

    /// <summary>Records when the test services are built and torn down.</summary>
    internal static class ServiceLog
    {
        /// <summary>
        /// Shared by all test services; usable only because the collection runs tests one at a time
        /// and the constructor clears it.
        /// </summary>
        public static readonly List<string> Entries = new List<string>();
    }

    public abstract class LoggedService : IDisposable
    {
        protected LoggedService()
        {
            // GetType() gives the concrete subclass, so the entry names the service actually
            // built, e.g. "create FirstService".
            ServiceLog.Entries.Add("create " + GetType().Name);
        }

        public void Dispose()
        {
            ServiceLog.Entries.Add("dispose " + GetType().Name);
        }
    }

    public interface IFirstService { }

    public interface IThirdService { }

    public interface IServerService { }

    /// <summary>
    /// No class here implements this interface, so asking for it shows how the manager reports an
    /// unregistered service.
    /// </summary>
    public interface IMissingService { }

    [ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Test, typeof(IFirstService))]
    public class FirstService : LoggedService, IFirstService { }

    /// <summary>
    /// Registered as a singleton with no interface, yet it still takes part in the create and
    /// dispose order checked below.
    /// </summary>
    [Singleton(ServiceLocation.Client, ServiceConfiguration.Test)]
    public class SecondSingleton : LoggedService { }

    [ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Test, typeof(IThirdService))]
    public class ThirdService : LoggedService, IThirdService { }

    /// <summary>
    /// Both location flags are set, so this one attribute yields a profile line for each location,
    /// as the attribute test checks.
    /// </summary>
    [ServiceImplementation(ServiceLocation.Client | ServiceLocation.Server, ServiceConfiguration.Test, typeof(IServerService))]
    public class ServerService : LoggedService, IServerService { }

    #endregion

    /// <summary>
    /// The loader is one per process, so every test that loads services runs in this collection.
    /// </summary>
    [CollectionDefinition("Services", DisableParallelization = true)]
    public class ServicesCollection { }

    /// <summary>
    /// The service loader (065) reads the profiles embedded in this test assembly, as the program's
    /// loader reads them from PelvaVio.LoadProfiles, and the service manager hands the services out.
    /// </summary>
    [Collection("Services")]
    public class ServiceLoaderTests
    {
        public ServiceLoaderTests()
        {
            // Starts every test from an unloaded loader and an empty log, whatever an earlier test
            // left behind.
            Loader.Instance.Unload();
            ServiceLog.Entries.Clear();
        }

        [Fact]
        public void ApplicationRunsWithTheProfileServicesAndUnloadsThemInReverseOrder()
        {
            object first = null, broker = null, configuration = null, tempFiles = null;
            bool loadedDuringRun = false;
            // With LoadServices the execution loads the Client Test profile before calling the
            // delegate, so IsLoaded read inside it shows the services were present while it ran.
            var execution = new ApplicationExecution(args =>
            {
                loadedDuringRun = Loader.Instance.IsLoaded;
                first = ServiceManager.Get<IFirstService>();
                broker = ServiceManager.Instance.Get<IEventBroker>();
                configuration = ServiceManager.Get<IConfigurationManager>();
                tempFiles = ServiceManager.Get<IManagedTempFileService>();
                // The delegate's result becomes Execute's result: two arguments give 2.
                return args.Length;
            }, ServiceLocation.Client, ServiceConfiguration.Test, ApplicationExecution.Options.LoadServices);

            Assert.Equal(2, execution.Execute(new[] { "a", "b" }));

            Assert.True(loadedDuringRun);
            Assert.IsType<FirstService>(first);
            Assert.NotNull(broker);
            Assert.NotNull(tempFiles);
            // ConfigManager is registered as a factory: its product is handed out, not the factory.
            Assert.Same(ConfigManager.Instance, configuration);
            // Disposal runs in the exact reverse of creation, so each service is torn down before
            // the services built ahead of it.
            Assert.Equal(new[]
            {
                "create FirstService", "create SecondSingleton", "create ThirdService",
                "dispose ThirdService", "dispose SecondSingleton", "dispose FirstService",
            }, ServiceLog.Entries);
            Assert.False(Loader.Instance.IsLoaded);
            Assert.Equal(0, ServiceManager.Instance.Count);
        }

        [Fact]
        public void ALoadOnlyReadsTheProfileOfItsLocationAndSkipsStatementsThatCannotBeBuilt()
        {
            try
            {
                // Loading only the Server profile leaves the client-only FirstService
                // unregistered, so it fails like a service that does not exist.
                Loader.Instance.Load(ServiceLocation.Server, ServiceConfiguration.Test);

                Assert.IsType<ServerService>(ServiceManager.Get<IServerService>());
                Assert.Throws<BelnoRen.ServiceDoesNotExistException>(() => ServiceManager.Get<IMissingService>());
                Assert.Throws<BelnoRen.ServiceDoesNotExistException>(() => ServiceManager.Get<IFirstService>());
                // The loader is not reentrant.
                Assert.Throws<InvalidOperationException>(() => Loader.Instance.Load(ServiceLocation.Client, ServiceConfiguration.Test));
            }
            finally
            {
                Loader.Instance.Unload();
            }
        }

        [Fact]
        public void LoadProfileReadsTheProfileOfEveryLocationFlagAndLoadsAServiceListedTwiceOnce()
        {
            try
            {
                // Both flags make the manager read both profiles; ServerService is named in each,
                // and the load must still hand out one ServerService.
                ServiceManager.LoadProfile(ServiceLocation.Client | ServiceLocation.Server, ServiceConfiguration.Test);

                Assert.IsType<FirstService>(ServiceManager.Get<IFirstService>());
                Assert.IsType<ServerService>(ServiceManager.Get<IServerService>());
                Assert.Same(ConfigManager.Instance, ServiceManager.Get<IConfigurationManager>());
            }
            finally
            {
                ServiceManager.Unload();
            }
            // Checked after the finally, so the count shows that ServiceManager.Unload emptied the
            // manager.
            Assert.Equal(0, ServiceManager.Instance.Count);
        }

        [Fact]
        public void AProfileMustExistAndBeAProductionOrTestProfile()
        {
            try
            {
                // This assembly embeds no profile for the Local location, so the load fails with
                // LoadException.
                Assert.Throws<BelnoRen.LoadException>(() => Loader.Instance.Load(ServiceLocation.Local, ServiceConfiguration.Test));
            }
            finally
            {
                Loader.Instance.Unload();
            }
            try
            {
                // Singleton is a ServiceConfiguration value but neither Production nor Test, so it
                // is rejected as out of range before anything is registered.
                Assert.Throws<ArgumentOutOfRangeException>(() => Loader.Instance.Load(ServiceLocation.Client, ServiceConfiguration.Singleton));
                Assert.Equal(0, ServiceManager.Instance.Count);
            }
            finally
            {
                Loader.Instance.Unload();
            }
        }

        [Fact]
        public void AttributesYieldOneProfileLinePerLocationAndConfigurationTheyNameAndTheLinesReadBack()
        {
            // Interrogator turns the assembly's attributes into load strategies; the filter keeps
            // only those built for ServerService.
            List<ILoadStrategy> entries = new Interrogator(typeof(ServerService).Assembly)
                .GetLoaders<ServiceImplementationAttribute>()
                .Where(e => ((ServiceConfigurationEntry)e).Type == typeof(ServerService))
                .ToList();

            // Sorted so the check does not depend on the order the interrogator yields entries in;
            // there is one entry per location flag.
            Assert.Equal(new[] { "Client", "Server" }, entries.Select(e => e.Location.ToString()).OrderBy(l => l));
            Assert.All(entries, e => Assert.Equal(ServiceConfiguration.Test, e.Configuration));
            foreach (ILoadStrategy entry in entries)
            {
                // Each strategy's text is a profile line; parsing it back must give the same
                // location, priority and key, so a profile written from the attributes reads back
                // as it was.
                var statement = new LoadStatement(entry.ToString());
                Assert.Equal(entry.Location, statement.Location);
                Assert.Equal(entry.Priority, statement.Priority);
                Assert.Equal(entry.Key, statement.Create().Key);
            }
        }
    }
}
