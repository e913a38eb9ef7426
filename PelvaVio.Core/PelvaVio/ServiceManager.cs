using System;

namespace PelvaVio {
  /// <summary>
  /// Process-wide access to the services the loader registered.
  /// </summary>
  public static class ServiceManager {
    public static IServiceManager Instance
    {
      get {
        return PelvaVio.Core.Services.ServiceManagerImpl.Instance;
      }
    }
    public static T Get<T>()
    {
      return Instance.Get<T>();
    }
    /// <summary>
    /// Loads the profile of every flag in location, all in the given configuration.
    /// </summary>
    public static void LoadProfile(ServiceLocation location, ServiceConfiguration configuration)
    {
      PelvaVio.Core.Loader.Instance.LoadProfile(location,configuration);
    }
    public static void Unload()
    {
      PelvaVio.Core.Loader.Instance.Unload();
    }
  }
}
