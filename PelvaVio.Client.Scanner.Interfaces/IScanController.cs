/*
 * Defines the scanner controller, which lists the available scan devices.
 */
using System.Collections.Generic;

namespace PelvaVio.Client.Scanner.Interfaces
{
    public interface IScanController
    {
        IEnumerable<IScanSource> Devices { get; }
    }
}
