/*
 * Source of picked-up files, with a wait handle that callers can block on and a flag for pending
 * files.
 */
using System.Collections.Generic;
using System.Threading;

namespace PelvaVio.Client.Import.Interfaces {
	public interface IFilePickup {
		WaitHandle WakeHandle { get; }

		bool HasFiles { get; }

		IEnumerable<FilePickupInfo> Files { get; }
	}
}
