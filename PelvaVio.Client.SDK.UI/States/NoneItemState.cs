/*
 * Item state for when no item is current; the parameterless constructor passes SDKItemDetails.None
 * to the base.
 */
using PelvaVio.Client.SDK.UI.Implementation;

namespace PelvaVio.Client.SDK.UI.States
{
	internal sealed class NoneItemState : BaseItemState
	{
        public NoneItemState()
            : this(SDKItemDetails.None)
        { }

        public NoneItemState(SDKItemDetails details)
            : base(details)
        { }
	}
}
