/*
 * Two-valued on/off flag for engagement, with False first as the default.
 */
namespace PelvaVio.Client.BusinessObjects
{
  public enum EngagementEnabled
  {
    False,
    True
  }
}
