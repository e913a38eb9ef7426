/*
 * Defines a named scan device with its options, which scans either through a task built by
 * CreateScan or directly through Scan, cancelled by a wait handle.
 */
using System.Threading;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Scanner.Interfaces
{
    public interface IScanSource
    {
        string Name { get; }

        IScanOptions Options { get; }

        ExecuteTaskDelegate CreateScan(ImageScannedEventHandler scanReceived);

        void Scan(WaitHandle cancelled, ImageScanStatusEventHandler status, ImageScannedEventHandler scanReceived);
    }
}
