namespace PelvaVio.Client.BusinessObjects
{
  public enum ExtensionEnabled
  {
    False,
    True,
    Unknown
  }
}
