/*
 * Declares the handler signature for scan-file-received events.
 */
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Threading;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public delegate void ScanFileReceivedEventHandler(object sender, ScanFileReceivedEventArgs args);
}
