/*
 * Picks the first working state from the connection manager's current details: ProvisionState by
 * default, SignOutState when not signed in, NetworkDownState when there is no network.
 */
namespace PelvaVio.Client.SDK.UI.States
{
    sealed internal class StartState : BaseState
    {
        #region ContextState Members

        public override BaseState OnTransition(PelvaVio.Client.SDK.UI.Implementation.ApplicationContext context)
        {
            BaseState state = new ProvisionState();

            var details = ServiceManager.Get<PelvaVio.Client.Common.Interfaces.IConnectionManager>().ConnectionDetails;
            if (details.SignInStatus != PelvaVio.Client.Common.Interfaces.SignInStatus.SignedIn)
                state = new SignOutState();
            // Checked second so a missing network overrides the sign-in result; a user who is
            // signed out with no network gets NetworkDownState.
            if (details.NetworkStatus == PelvaVio.Client.Common.Interfaces.NetworkStatus.NoNetwork)
                state = new NetworkDownState();

            return state;
        }

        #endregion
    }
}
