/*
 * Contract for transfer work that is advanced by Process calls and reports when it is complete.
 */
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	public interface ITransfer
	{
		bool Process(IStatusAndControl control);
		bool Complete { get; }
	}
}
