/*
 * Signed-in state with the toolbar enabled and document attaching off. Details go straight to
 * HandleDetails. Loss of network moves to NetworkUnavailableState and takes precedence over
 * sign-in; NeedSignIn or SignedOff moves to SignedOffState.
 */
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Toolbar.UI.State.ToolbarStates
{
	internal sealed class SignedInState : BaseSignedInState
	{
		internal SignedInState(IToolbarWindow toolbar, IApplicationContext database) : base(toolbar,database)
		{
			EnableToolbar();
			SetNoConnectionStatus();
			SetAttachDocuments(false);
        }

		public override ToolbarState SetDetails(IItemDataDetails details)
		{
			return HandleDetails(details);
		}

        public override ToolbarState SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
		{
			if (status == NetworkStatus.NotAccessible)
			{
				return ForwardDetails(new NetworkUnavailableState(Toolbar, Database));
			}
			if (signIn == SignInStatus.NeedSignIn || signIn == SignInStatus.SignedOff)
			{
				return ForwardDetails(new SignedOffState(Toolbar, Database));
			}

			return this;
		}
	}
}
