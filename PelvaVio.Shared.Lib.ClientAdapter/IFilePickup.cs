/*
 * Exposes picked-up files, whether any are pending, and a wait handle for blocking until woken.
 */
using System.Collections.Generic;
using System.Threading;

namespace PelvaVio.Shared.Lib.ClientAdapter
{
    public interface IFilePickup
    {
        WaitHandle WakeHandle { get; }

        bool HasFiles { get; }

        IEnumerable<FilePickupInfo> Files { get; }
    }
}
