/*
 * Declares a factory whose four methods each build a WorkQueue (normal, network-status, download
 * or upload) from a given ConnectionManager.
 */
namespace PelvaVio.Client.Web.Implementation
{
	internal interface IWorkQueueFactory
	{
		WorkQueue MakeNormalWorkQueue(ConnectionManager manager);
		WorkQueue MakeNetworkStatusQueue(ConnectionManager manager);
		WorkQueue MakeWorkQueueDownload(ConnectionManager manager);
		WorkQueue MakeWorkQueueUpload(ConnectionManager manager);
	}
}
