namespace PelvaVio {
  /// <summary>
  /// The registry of loaded services.
  /// </summary>
  public interface IServiceManager {
    /// <summary>
    /// Number of registered services and singletons.
    /// </summary>
    int Count { get; }
    /// <summary>
    /// Returns the service registered for T; throws when there is none.
    /// </summary>
    T Get<T>();
    /// <summary>
    /// Returns the loader registered under the key a load statement starts with.
    /// </summary>
    PelvaVio.Core.Services.ILoaderLoader GetLoader(string key);
  }
}
