/*
 * Closed toolbar state: IsOpen reports false, a repeated close keeps this instance, and an open
 * moves to StartState.
 */
using PelvaVio.Client.SDK.UI.Implementation;

namespace PelvaVio.Client.SDK.UI.States
{
  /// <summary>
  /// Toolbar in 'Closed' state
  /// </summary>
  internal sealed class ClosedState : BaseState
  {
    public override BaseState OnClosed()
    {
      return this;
    }

    public override BaseState OnOpen(string applicationId, string title)
    {
      return new StartState();
    }

    public override bool IsOpen
    {
      get { return false; }
    }
  }
}
