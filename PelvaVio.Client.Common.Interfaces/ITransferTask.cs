namespace PelvaVio.Client.Common.Interfaces
{
	/// <summary>
	/// Marks a transfer task; the transfers window passes its type as the filter of its TransferStatusTask.
	/// </summary>
	public interface ITransferTask
	{
	}
}
