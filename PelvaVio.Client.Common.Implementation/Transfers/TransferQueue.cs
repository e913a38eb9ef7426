/*
 * Transfer queue that only fixes both PCQueueBase constructor arguments to 2.
 */
using PelvaVio.Core.Threading.Implementation;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	internal class TransferQueue : PCQueueBase
	{
		internal TransferQueue()
			: base(2, 2)
		{
		}
	}
}
