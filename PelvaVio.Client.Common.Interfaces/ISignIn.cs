/*
 * Receives combined network and sign-in status; the method matches SetNetworkStatusDelegate.
 */
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.Common.Interfaces
{
	public interface ISignIn
	{
		void SetNetworkStatus(NetworkStatus status, SignInStatus signIn);
	}
}
