/*
 * Connect payload with a null drive; only the user name and password are supplied.
 */
namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class ReconnectWebDriveEventArgs : ConnectWebDriveEventArgs
	{
		public ReconnectWebDriveEventArgs(string user, string password) : base(null, user, password)
		{
		}
	}
}
