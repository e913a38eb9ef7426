/*
 * Publishes one configuration manager, built from the runtime environment when the class is first
 * used, both as a static field and as the object this service factory hands out.
 */
using System;

using PelvaVio.Core.Services;

namespace PelvaVio.Core.Configuration
{
    [ServiceImplementation(ServiceLocation.Shared, ServiceConfiguration.All, typeof(IConfigurationManager), Priority = ServiceLoadPriority.Core)]
    public class ConfigManager : IServiceFactory
    {
        static ConfigManager()
        {
            Instance = new DefaultConfigurationManager(Runtime.Environment);
        }

        public static readonly IConfigurationManager Instance;

        #region IServiceFactory Members

        /// <summary>
        /// Ignores the requested type, so every request gets the same shared instance.
        /// </summary>
        object IServiceFactory.Make(Type t)
        {
            return Instance;
        }

        #endregion
    }
}
