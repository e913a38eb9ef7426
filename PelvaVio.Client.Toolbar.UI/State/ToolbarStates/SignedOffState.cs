/*
 * Signed-off state with the toolbar disabled by the no-connection bar but the connection link
 * enabled. Lost network moves to NetworkUnavailableState before sign-in is looked at; SignedIn
 * goes through MakeSignInTransition(true).
 */
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.State.ToolbarStates
{
	internal sealed class SignedOffState : ToolbarState
	{
		internal SignedOffState(IToolbarWindow toolbar, IApplicationContext database) : base(toolbar, database)
		{
			DisableToolbar(DisabledBar.NoConnection);
			EnabledConnectionLink(true);
        }
		public override ToolbarState SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
		{
			if (status == NetworkStatus.NotAccessible)
			{
				return ForwardDetails(new NetworkUnavailableState(Toolbar, Database));
			}
			if (signIn == SignInStatus.SignedIn)
			{
				return MakeSignInTransition(true);
			}

			return this;
		}
	}
}
