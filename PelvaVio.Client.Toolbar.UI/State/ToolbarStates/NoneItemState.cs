/*
 * Signed-in state with no current item and document attaching off. New details are stored, the
 * document view is dispatched, and then HandleDetails picks the next state.
 */
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.State.ToolbarStates
{
	internal sealed class NoneItemState : BaseSignedInState
	{
		internal NoneItemState(IToolbarWindow toolbar,IApplicationContext database) : base(toolbar,database)
		{
			SetAttachDocuments(false);
		}

		#region Overrides of ToolbarState

		public override ToolbarState SetDetails(IItemDataDetails details)
		{
			base.SetDetails(details);
			DispatchDocView();

			return  HandleDetails(details);
		}

		#endregion
	}
}
