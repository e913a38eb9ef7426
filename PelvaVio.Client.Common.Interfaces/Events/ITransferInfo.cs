/*
 * Describes transfers: their direction, why one was cancelled, and a read-only snapshot of one
 * transfer's state. ReasonForCancel aliases share values with User, Shutdown and None, so a switch
 * cannot use both an alias and its target as case labels.
 */
using PelvaVio.Core.Threading.Interfaces;
using BelnoRen;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public enum TransferType
	{
		Upload=0,
		Download=1,
		Update=2
	}

	public enum ReasonForCancel
	{
		User=0,
		Shutdown=1,
		None=2,
		// Names the sign-in dialogs and the connection manager use.
		UserSpecified=None,
		UserReject=User,
		SignInCanceled=User,
		SystemSpecified=User,
		WantExit=Shutdown,
		AdministratorReject=Shutdown,
		OperationCanceled=Shutdown
	}

	/// <summary>
	/// Read-only snapshot of one transfer; State uses TransferStatusStates, where Inline,
	/// Transferring and Active all equal Running.
	/// </summary>
	public interface ITransferInfo
	{
		bool CanPauseResume { get; }
		TransferStatusStates State { get; }
		string DocumentId { get; }
		string TransferId { get; }
		string Name { get; }
		string Path { get; }
		string UserId { get; }
		string DocumentMd5 { get; }
		string CurrentPath { get; }
		ProgressDetail Progress { get; }
		string StatusDescription { get; }
		long AmountTransfered { get; }
		long Length { get; }
		TransferType TransferType { get; }
		string DisplayName { get; }
		object NodeInfo { get; }
		string ViewUrl { get; }
		StorageLocation StorageLocation { get; }
	}
}
