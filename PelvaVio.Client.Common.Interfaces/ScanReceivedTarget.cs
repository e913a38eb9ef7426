/*
 * Exposes a static scan-received event, and a getter that returns its current delegate, which is
 * null when nothing has subscribed.
 */
using System;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces
{
	public static class ScanReceivedTarget
	{
		public static event EventHandler<Events.ScanFileReceivedEventArgs> ScanRecievedIntetrrupt;

		public static EventHandler<Events.ScanFileReceivedEventArgs> GetInterruptEvent()
		{
			return ScanRecievedIntetrrupt;
		}
	}
}
