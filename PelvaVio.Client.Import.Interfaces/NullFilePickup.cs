/*
 * Empty file pickup singleton. It never has files, and its wait handle is an auto-reset event that
 * starts unsignalled and is never set here, so waiting on it alone blocks.
 */
using System.Collections.Generic;
using System.Threading;

namespace PelvaVio.Client.Import.Interfaces {
	public sealed class NullFilePickup: IFilePickup {
		private readonly AutoResetEvent _signal = new AutoResetEvent(false);

		private NullFilePickup() {
		}

		public IEnumerable<FilePickupInfo> Files {
			get { yield break; }
		}

		public bool HasFiles {
			get { return false; }
		}

		public WaitHandle WakeHandle {
			get { return _signal; }
		}

		static public readonly IFilePickup Instance = new NullFilePickup();
	}
}
