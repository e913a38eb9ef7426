/*
 * State for a host without network access. The toolbar is disabled with the no-connection bar, the
 * label reads Disconnected, the connection link is off, and incoming details are ignored.
 */
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.State.ToolbarStates
{
	internal sealed class NetworkUnavailableState : ToolbarState
	{
		internal NetworkUnavailableState(IToolbarWindow toolbar, IApplicationContext database) : base(toolbar, database)
		{
			DisableToolbar(DisabledBar.NoConnection);
			Toolbar.ConnectionLabel.Text = Resources.Disconnected;
			EnabledConnectionLink(false);
		}

	    public override ToolbarState SetDetails(IItemDataDetails details)
		{
			return this;
		}

	    /// <summary>
	    /// Any Accessible report first posts details. Then SignedIn goes through the sign-in
	    /// transition, NeedSignIn and SignedOff go to SignedOffState, and everything else,
	    /// including NotAccessible, stays here.
	    /// </summary>
	    public override ToolbarState SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
		{
			if (status == NetworkStatus.Accessible)
				Toolbar.PostDetails();

			if (status == NetworkStatus.Accessible && signIn == SignInStatus.SignedIn)
			{
				return MakeSignInTransition(false);
			}
			if (status == NetworkStatus.Accessible && signIn == SignInStatus.NeedSignIn)
			{
				return ForwardDetails(new SignedOffState(Toolbar, Database));
			}
			if (status == NetworkStatus.Accessible && signIn == SignInStatus.SignedOff)
			{
				return ForwardDetails(new SignedOffState(Toolbar, Database));
			}

			return this;
		}
	}
}
