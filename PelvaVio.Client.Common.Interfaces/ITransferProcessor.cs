/*
 * Drives one transfer in steps through ProcessStep, exposing its info, running state and
 * cancellation.
 */
using System;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.Common.Interfaces
{
	public interface ITransferProcessor : IDisposable
	{
		ITransferInfo TransferInfo { get; }
		bool IsRunning { get; }
		bool Cancel();
		bool ProcessStep();
	}
}
