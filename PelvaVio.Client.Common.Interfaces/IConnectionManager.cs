/*
 * Connection to the server: signing in and off, invalidating the session, and the current user and
 * token. ReadOnly uses ReadOnlyStatus, where Enabled equals Normal.
 */
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.Common.Interfaces
{
	public interface IConnectionManager
	{
		object InvokeWebMethod(string name, params object[] args);

		void SignIn();

		void SignOff();

		void InvalidateSession();

		void RequestSignIn(bool force);

		string CurrentUser { get; }

		string CurrentToken { get; }

		ConnectionDetails ConnectionDetails { get; }

		ReadOnlyStatus ReadOnly { get; }
	}
}
