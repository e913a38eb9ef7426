/*
 * A user's signup choice: create new, use existing, postpone or never ask.
 */
namespace PelvaVio.Client.BusinessObjects
{
  public enum SignupOptions
  {
    CreateNew,
    UseExisting,
    NotAtThisTime,
    NeverAgain
  }
}
