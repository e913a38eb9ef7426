/*
 * Signed-out state: it reports SignedOut as the connection state, ignores repeated sign-out events
 * by returning itself, and on sign-in starts over from a new StartState.
 */
using Interop.PelvaVio.Client.SDK;

namespace PelvaVio.Client.SDK.UI.States
{
    sealed internal class SignOutState : BaseState
    {
        public override BaseState OnSignOut()
        {
            return this;
        }

        public override BaseState OnSignIn()
        {
            return new StartState();
        }

        public override Interop.PelvaVio.Client.SDK.ClientConnectionState ConnectionState
        {
            get
            {
                return ClientConnectionState.SignedOut;
            }
        }
    }
}
