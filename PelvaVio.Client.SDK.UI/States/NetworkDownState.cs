/*
 * Network-down state: ConnectionState reports NetworkDown, and repeated network-down and sign-out
 * events keep this instance. Network-up starts over from StartState.
 */
using Interop.PelvaVio.Client.SDK;

namespace PelvaVio.Client.SDK.UI.States
{
  /// <summary>
  /// Toolbar in State 'NetworkDown'
  /// </summary>
  internal sealed class NetworkDownState : BaseState
  {
    public override ClientConnectionState ConnectionState
    {
      get { return ClientConnectionState.NetworkDown; }
    }

    public override BaseState OnNetworkDown()
    {
      return this;
    }

    public override BaseState OnNetworkUp()
    {
      return new StartState();
    }

    /// <summary>
    /// Sign-out is ignored while the network is down, rather than moving to SignOutState.
    /// </summary>
    public override BaseState OnSignOut()
    {
      return this;
    }
  }
}
