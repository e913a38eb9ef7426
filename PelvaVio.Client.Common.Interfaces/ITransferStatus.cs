/*
 * Lists current transfers and takes status updates from ITransferInfo reports.
 */
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.Common.Interfaces
{
	public interface ITransferStatus
	{
		TransferDetails[] CurrentTransfers { get; }

		void UpdateStatus(ITransferInfo transferInfo);
	}
}
