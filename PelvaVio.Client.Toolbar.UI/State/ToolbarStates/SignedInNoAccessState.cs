/*
 * Signed-in state that enables the toolbar and shows the no-connection status, adding no behaviour
 * of its own.
 */
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.State.ToolbarStates
{
    internal sealed class SignedInNoAccessState : BaseSignedInState
	{
		internal SignedInNoAccessState(IToolbarWindow toolbar, IApplicationContext database) : base(toolbar, database)
		{
			EnableToolbar();
			SetNoConnectionStatus();
        }
	}
}
