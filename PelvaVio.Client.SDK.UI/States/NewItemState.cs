/*
 * Behaves exactly like ItemState except that IsNewItem reports true. BaseItemState.OnNew creates
 * it.
 */
using PelvaVio.Client.SDK.UI.Implementation;

namespace PelvaVio.Client.SDK.UI.States
{
  internal sealed class NewItemState : ItemState
  {
    public NewItemState(ApplicationContext context, SDKItemDetails details) : base(context, details) 
    { }

    public override bool IsNewItem
    {
      get { return true; }
    }
  }
}
