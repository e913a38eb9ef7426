using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Services;
using BelnoRen.Proto;

namespace PelvaVio.Client.Common.Interfaces
{
	/// <summary>
	/// Numeric values are explicit, so keep them stable.
	/// </summary>
	public enum NetworkStatus
	{
		Unavailable = 0,
		Available = 1,
		// Names other parts use for the same two states.
		Connected = Available,
		Online = Available,
		Ok = Available,
		Up = Available,
		Accessible = Available,
		NetworkAvailable = Available,
		AvailableConnected = Available,
		ConnectionToServer = Available,
		Disconnected = Unavailable,
		Offline = Unavailable,
		NotAccessible = Unavailable,
		NoNetwork = Unavailable
	}

	public enum SignInStatus
	{
		None = 0,
		SignedOff = 1,
		SigningIn = 2,
		SignedIn = 3,
		SignInRequired = 4,
		FailedSignIn = 5,
		Canceled = 6,
		WorkgroupRequired = 7,
		SigningOut = 8,
		// Names other parts use for the same states.
		NobodySignedIn = None,
		Anonymous = None,
		SignedOut = SignedOff,
		NotSignedIn = SignedOff,
		InProgress = SigningIn,
		Success = SignedIn,
		Valid = SignedIn,
		Okay = SignedIn,
		Confirmed = SignedIn,
		Online = SignedIn,
		SignedInAndOnline = SignedIn,
		SignedInClientLicenseValid = SignedIn,
		NeedSignIn = SignInRequired,
		SignInFailed = FailedSignIn
	}

	/// <summary>
	/// Unknown is last (2), so ReadOnly = 0 is the default value.
	/// </summary>
	public enum ReadOnlyStatus
	{
		ReadOnly = 0,
		Normal = 1,
		Unknown = 2,
		// Names the connection manager uses: Enabled means writes are enabled.
		Enabled = Normal,
		ReadWrite = Normal,
		Disabled = ReadOnly
	}

	/// <summary>
	/// How to store the file - Local Only, Cloud Only, or Hybrid.
	/// </summary>
	public enum StorageLocation
	{
		Cloud = 0,
		Local = 1,
		/// <summary>
		/// Hybrid takes the next value, 2.
		/// </summary>
		Hybrid
	}

	public enum TransferStatusStates
	{
		Cancelled = 0,
		Paused = 1,
		Complete = 2,
		Failed = 3,
		/// <summary>
		/// Running is 4, so ordering by value does not follow how a transfer progresses.
		/// </summary>
		Running = 4,
		Queued = 5,
		Inline = Running,
		Stopped = 7,
		NotFound = 8,
		None = 9,
		Reserved = 10,
		// Names other parts use for the same states.
		Canceled = Cancelled,
		Completed = Complete,
		Error = Failed,
		Transferring = Running,
		Active = Running
	}

	public delegate void SetNetworkStatusDelegate(NetworkStatus status, SignInStatus signIn);
}
