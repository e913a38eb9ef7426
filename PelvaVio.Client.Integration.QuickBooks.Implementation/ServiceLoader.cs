/*
 * Loads the service configuration once per process from a config file next to this assembly, and
 * records success so later callers skip the work.
 */
using System;
using PelvaVio.Core.Configuration;
using PelvaVio.Client.Integration.BusinessObjects;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using System.Reflection;
using System.IO;
using BelnoRen.Client;

namespace PelvaVio.Client.Integration.QuickBooks.Implementation
{
    internal static class ServiceLoader
    {
        internal static bool IsLoaded = false;

        private static ILog Logger = LogManager.GetLogger();
        internal static void Load()
        {
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SVQBClientIntegration.config");
            ConfigManager.Instance.SetMappedConfigurationFile(path);
            try
            {
                Loader.Instance.LoadFromConfig();
                // Set only after loading succeeds, so a failure leaves it false and the next
                // caller retries. The error is wrapped in a loading exception.
                IsLoaded = true;
            }
            catch (Exception ex)
            {
                Logger.Error("Error loading services", ex);
                throw new ELTABEX_ErrorLoadingServicesException((ex));
            }
        }
    }
}
