namespace PelvaVio.Client.BusinessObjects
{
  public enum ExtensionEnabled
  {
    False,
    True,
    Unknown,
    // names the import adapters (028, 037) use: NotSet is the default (never chosen)
    NotSet = Unknown,
    Enabled = True,
    Disabled = False,
    Good = 3,
    Quick = 4
  }
}
