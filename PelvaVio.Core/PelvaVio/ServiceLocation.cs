using System;

namespace PelvaVio {
  /// <summary>
  /// Where a service runs. The loader tests each value for containment, so every name is its own
  /// flag: a profile load adds one profile per flag it names, and All contains every location.
  /// None (no location) is a flag of its own, so it is contained in no location.
  /// </summary>
  [Flags]
  public enum ServiceLocation {
    None = 1 << 30,
    Client = 1 << 0,
    Server = 1 << 1,
    Shared = 1 << 2,
    Local = 1 << 3,
    Global = 1 << 4,
    Remote = 1 << 5,
    Private = 1 << 6,
    Internal = 1 << 7,
    InProcess = 1 << 8,
    ProcessLocal = 1 << 9,
    OutOfProcess = 1 << 10,
    OnSite = 1 << 11,
    LocalClient = 1 << 12,
    InProc = 1 << 13,
    Default = 1 << 14,
    ClientOnly = 1 << 15,
    Unknown = 1 << 16,
    Service = 1 << 17,
    Public = 1 << 18,
    Prod = 1 << 19,
    OutOfProc = 1 << 20,
    LocalFileSystem = 1 << 21,
    Installed = 1 << 22,
    Group = 1 << 23,
    FirstAppDomain = 1 << 24,
    Firm = 1 << 25,
    ClientServices = 1 << 26,
    ClientLocal = 1 << 27,
    ClientInstance = 1 << 28,
    BusinessService = 1 << 29,
    All = (1 << 30) - 1,
  }
}
