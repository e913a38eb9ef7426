/*
 * Starts a process from a file name or address and returns it.
 */
using System.Diagnostics;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    public interface IProcess
    {
        Process Start(string fileName);
    }
}
