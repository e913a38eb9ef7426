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
		Available = 1
	}

	public enum SignInStatus
	{
		None = 0,
		SignedOff = 1,
		SigningIn = 2,
		SignedIn = 3
	}

	/// <summary>
	/// Unknown is last (2), so ReadOnly = 0 is the default value.
	/// </summary>
	public enum ReadOnlyStatus
	{
		ReadOnly = 0,
		Normal = 1,
		Unknown = 2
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
		Running = 4
	}

	public delegate void SetNetworkStatusDelegate(NetworkStatus status, SignInStatus signIn);
}
