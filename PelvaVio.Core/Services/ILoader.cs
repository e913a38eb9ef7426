namespace PelvaVio.Core.Services
{
    using System;

    /// <summary>
    /// Loads and unloads the services of the process as one operation.
    /// </summary>
    public interface ILoader
    {
        /// <summary>
        /// Raised after a load; handlers are dropped after each load.
        /// </summary>
        event EventHandler LoadComplete;

        /// <summary>
        /// Raised before the services are torn down; handlers are dropped after each unload.
        /// </summary>
        event EventHandler UnloadStarted;

        bool IsLoaded { get; }

        /// <summary>
        /// Loads what the "loading" configuration section names.
        /// </summary>
        void LoadFromConfig();

        /// <summary>
        /// Loads the profile of this location and configuration, unless a "loading" section
        /// decides the profiles.
        /// </summary>
        void Load(ServiceLocation clientType, ServiceConfiguration clientConfig);

        /// <summary>
        /// Loads the profile of every flag contained in location.
        /// </summary>
        void LoadProfile(ServiceLocation location, ServiceConfiguration configuration);

        void Unload();
    }
}
