using System;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	/// <summary>
	/// Contains detail about an event indicating that a connection
	/// is available to the server.
	/// </summary>
	public class ConnectionDetails
	{
		/// <summary>
		/// These fields are set only in the constructors, so an instance never changes after it is
		/// created.
		/// </summary>
		private NetworkStatus _networkStatus;
		private SignInStatus _signInStatus;
		private string _url;
		private Exception _error;

		/// <summary>
		/// Simple property to indicate if connection is even possible.
		/// </summary>
		/// <remarks>
		/// Using SignedOff instead of Authenticated because this is a rough
		/// indicator of whether communication is possible with VelvoRa.
		/// If we can reach the server, we should be able to obtain the short
		/// access token necessary to communicate.
		/// </remarks>
		public bool CanConnect
		{
			// True whenever the network is Available and the sign-in status is anything other than
			// SignedOff. For example, Available with any other status gives true, and any other
			// network status gives false.
			get{return this._networkStatus == NetworkStatus.Available && this._signInStatus != SignInStatus.SignedOff;}
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="network">Indicates what network capabilies exist.</param>
		/// <param name="status">Indicates the communication status with the server.</param>
		/// <param name="url">Indicates the url of the server.</param>
		public ConnectionDetails(NetworkStatus network, SignInStatus status, string url)
		{
			_networkStatus = network;
			_signInStatus = status;
			_url = url;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="network">Indicates what network capabilies exist.</param>
		/// <param name="status">Indicates the communication status with the server.</param>
		/// <param name="url">Indicates the url of the server.</param>
		/// <param name="error">Any error that occurred when communicating with
		/// the server.</param>
		public ConnectionDetails(NetworkStatus network, SignInStatus status, string url, Exception error)
		{
			_networkStatus = network;
			_signInStatus = status;
			_url = url;
			// Error stays null when the three-argument constructor is used. Callers must treat
			// null as no error recorded.
			_error = error;
		}

		/// <summary>
		/// Indicates the networking capabilities of the client.
		/// </summary>
		public NetworkStatus NetworkStatus
		{
			get {return _networkStatus;}
		}

		/// <summary>
		/// Indicates the communication status with the server.
		/// </summary>
		public SignInStatus SignInStatus
		{
			get {return _signInStatus;}
		}

		/// <summary>
		/// The Url being used to communicate with the file exchange server.
		/// </summary>
		public string Url
		{
			get {return _url;}
		}

		/// <summary>
		/// Contains any errors that occurred when communicating with the server.
		/// </summary>
		public Exception Error
		{
			get {return _error;}
		}
	}
}
