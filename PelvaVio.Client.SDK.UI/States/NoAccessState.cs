/*
 * No-access state reporting NoAccess. OnNoAccess, OnNone, OnNew and OnItem all keep this instance,
 * so it is left only through the BaseState defaults for close, sign-out or network-down.
 */
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.SDK.UI.Implementation;

namespace PelvaVio.Client.SDK.UI.States
{
  internal sealed class NoAccessState : BaseState
  {
    public override ContextAssociationState AssociationState
    {
      get { return ContextAssociationState.NoAccess; }
    }

    public override BaseState OnNoAccess()
    {
      return this;
    }

    public override BaseState OnNone()
    {
      return this;
    }

    public override BaseState OnNew(SDKItemDetails details)
    {
      return this;
    }

    public override BaseState OnItem(SDKItemDetails details)
    {
      return this;
    }
  }
}
