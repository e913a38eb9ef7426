namespace PelvaVio {
  /// <summary>
  /// Load order of a service: lower values load first (and unload last) when a load sorts its
  /// statements. Profiles write the number.
  /// </summary>
  public enum ServiceLoadPriority {
    Core = 0,
    PreEarly = 8,
    System = 16,
    Highest = 32,
    High = 48,
    Normal = 64,
    Default = Normal,
    Neutral = Normal,
    Middle = Normal,
    DefaultBusinessServiceLayer = Normal,
    BelowNormal = 80,
    UI = 96,
    AfterUIController = 104,
    Low = 112,
    Lowest = 128,
    Last = 144,
  }
}
