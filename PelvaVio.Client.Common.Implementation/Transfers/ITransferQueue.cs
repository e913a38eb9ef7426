/*
 * Internal contract for queuing a transfer command with its completion status, as two methods that
 * take the same parameters in swapped order.
 */
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	internal interface ITransferQueue
	{
		void EnqueueTask(TransferCommandBase command, IStatusComplete status);
		void Enqueue(IStatusComplete status, TransferCommandBase command);
	}
}
