using System;

namespace PelvaVio {
  /// <summary>
  /// The configuration a service is loaded in. An application profile is either Production or
  /// Test; Both holds the two. The loader tests each value for containment, so every other name
  /// is its own flag; All and Any contain every configuration. None (no configuration) is a flag
  /// of its own, so it is contained in no configuration.
  /// </summary>
  [Flags]
  public enum ServiceConfiguration : long {
    None = 1L << 36,
    Production = 1L << 0,
    Test = 1L << 1,
    Both = Production | Test,
    Client = 1L << 2,
    Local = 1L << 3,
    Default = 1L << 4,
    Singleton = 1L << 5,
    Normal = 1L << 6,
    Shared = 1L << 7,
    Manual = 1L << 8,
    Instantiate = 1L << 9,
    ClientAndServer = 1L << 10,
    SingleInstance = 1L << 11,
    Single = 1L << 12,
    Unique = 1L << 13,
    SingleGlobalInstance = 1L << 14,
    DoNotReplaceExisting = 1L << 15,
    AutoRegister = 1L << 16,
    Web = 1L << 17,
    TestMock = 1L << 18,
    SystemAssertionsPass = 1L << 19,
    Startup = 1L << 20,
    Standard = 1L << 21,
    Release = 1L << 22,
    ReadOnly = 1L << 23,
    PerUserSession = 1L << 24,
    PerProcess = 1L << 25,
    Operational = 1L << 26,
    NotPartitionSensitive = 1L << 27,
    LocalhostSingleton = 1L << 28,
    Live = 1L << 29,
    InterfaceBoundary = 1L << 30,
    Instance = 1L << 31,
    EventWatcher = 1L << 32,
    DataDependant = 1L << 33,
    ClientDependent = 1L << 34,
    AutoStart = 1L << 35,
    All = (1L << 36) - 1,
    Any = ~None,
  }
}
