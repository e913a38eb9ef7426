/*
 * Loads and unloads the program's services through the shared Instance. Each public load path
 * builds a LoadOperation for the profile assembly and fills it with profiles from arguments or
 * from the loader config section. It then hands the operation to the private Load, which runs it
 * with an optional filter and raises LoadComplete. While an operation is held, IsLoaded is true
 * and another load throws until Unload runs the operation's unload and clears it.
 */
namespace PelvaVio.Core.Services
{
    using System;
    using System.Net;
    using PelvaVio.Core.Configuration;
    using PelvaVio.Core.Log;
    using ServiceLocation=PelvaVio.ServiceLocation;
    using ServiceConfiguration = PelvaVio.ServiceConfiguration;

    internal class ServiceLoader : ILoader
    {
        private static ILog Logger = LogManager.GetLogger();

        private static ServiceLoader __instance = new ServiceLoader();

        private const string PROFILE_ASSEMBLY = "PelvaVio.LoadProfiles";

        IConfigurationManager _configuration = ConfigManager.Instance;
        private LoaderConfigSection _section;
        private LoadOperation _operation;

        public static ServiceLoader Instance
        {
            get { return __instance; }
        }
        private ServiceLoader()
        {
            LoadComplete += ServiceLoader_LoadComplete;
            UnloadStarted += ServiceLoader_UnloadStarted;
            _section = _configuration.GetLoaderConfigSection();
            try
            {
                // Restricts connections made through ServicePointManager to TLS 1.1 and 1.2. If
                // the platform rejects the setting, the error is only logged and construction
                // continues.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                Logger.Info("Security Protocol set to TLS 1.2 + TLS 1.1");
            }
            catch (Exception e)
            {
                Logger.Error("Failed to set Security Protocol to TLS 1.2 + TLS 1.1", e);
            }
        }

        ~ServiceLoader()
        {
            Unload();
        }

        public event EventHandler LoadComplete;

        private void ServiceLoader_UnloadStarted(object sender, EventArgs e)
        {
            Logger.Info("ServiceLoader.Unload() - Started");
        }

        private void ServiceLoader_LoadComplete(object sender, EventArgs e)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.DebugFormat("ServiceLoader.Load({0}) - Completed!", _operation);
            }
        }

        public event EventHandler UnloadStarted;

        private void Load(LoadOperation operation, LoadFilterDelegate filter)
        {
            try
            {
                Logger.Info("ServiceLoader.Load() - Started");
                if (IsLoaded) throw new InvalidOperationException();
                _operation = operation;
                operation.Load(filter);
                // LoadComplete stays non-null here because the constructor subscribes the loader's
                // own handler and the finally block puts it back.
                LoadComplete(this, new EventArgs());
            }
            finally
            {
                // Assigning the event drops all outside subscribers, whether or not the load
                // succeeded, so each subscription covers a single load attempt.
                LoadComplete = ServiceLoader_LoadComplete;
            }
        }

        public bool IsLoaded
        {
            get { return _operation != null; }
        }

        public void LoadFromConfig()
        {
            Load(ServiceLocation.None, ServiceConfiguration.None, null);
        }

        public void Load(ServiceLocation clientType, ServiceConfiguration clientConfig)
        {
            Load(clientType, clientConfig, null);
        }

        public void Load(ServiceLocation clientType, ServiceConfiguration clientConfig, LoadFilterDelegate filter)
        {
            if (IsLoaded)
                throw new InvalidOperationException();
            LoadOperation operation = new LoadOperation(PROFILE_ASSEMBLY);
            // The arguments add a profile only when no config section exists and both are set.
            // When a section exists, its commands alone shape the operation. LoadFromConfig passes
            // None for both, so without a section the operation gets no profile.
            if (_section == null && clientType != ServiceLocation.None && clientConfig != ServiceConfiguration.None)
            {
                operation.AddProfile(clientType, clientConfig);
            }
            if (_section != null)
            {
                foreach (ILoadCommand command in _section.Commands)
                {
                    command.Execute(operation);
                }
            }
            Load(operation, filter);
        }

        public void LoadProfile(ServiceLocation location, ServiceConfiguration configuration, LoadFilterDelegate filter)
        {
            try
            {
                if (IsLoaded)
                    throw new InvalidOperationException();
                LoadOperation operation = new LoadOperation(PROFILE_ASSEMBLY);
                // Splits combined location flags: every member whose bits all lie within location
                // gets its own profile with the same configuration. For example, 0b011 yields
                // profiles for members 0b001, 0b010 and 0b011 where those are defined.
                foreach (ServiceLocation item in Interrogator.EnumEnumeration<ServiceLocation>())
                {
                    if ((location & item) == item)
                    {
                        operation.AddProfile(item, configuration);
                    }
                }
                Load(operation, filter);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        public void LoadBothProfiles(ServiceConfiguration clientConfig, ServiceConfiguration serverConfig)
        {
            try
            {
                if (IsLoaded)
                    throw new InvalidOperationException();
                LoadOperation operation = new LoadOperation(PROFILE_ASSEMBLY);
                // Client and server get separate configurations here, which the
                // single-configuration LoadProfile cannot express.
                operation.AddProfile(ServiceLocation.Client, clientConfig);
                operation.AddProfile(ServiceLocation.Server, serverConfig);
                Load(operation, null);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        public void LoadProfile(ServiceLocation location, ServiceConfiguration configuration)
        {
            try
            {
                LoadProfile(location, configuration, null);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        public void Unload()
        {
            if (!IsLoaded) return;

            try
            {
                // Subscriber failures are logged so that the operation is still unloaded.
                UnloadStarted(this, new EventArgs());
            }
            catch (Exception e)
            {
                Logger.Error("event ServiceLoader.UnloadStarted() Error", e);
            }
            finally
            {
                UnloadStarted = ServiceLoader_UnloadStarted;
                LoadComplete = ServiceLoader_LoadComplete;
            }
            try
            {
                _operation.Unload();
                _operation = null;
                // Every service must be gone once the operation unloads. A leftover count raises
                // an exception that is caught below, so Unload logs it instead of throwing.
                if (ServiceManager.Instance.Count != 0)
                {
                    throw new InvalidOperationException("Service unloading failed to clear all services");
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error ServiceLoader.Unload()", e);
            }
        }
    }
}
