/*
 * Exposes Process.Start behind IProcess, returning the started process to the caller.
 */
namespace Intuit.Applications.PTDesktopSDK.Core.Factory {
    using System.Diagnostics;

    internal class ProcessWrapper : IProcess {
        public Process Start(string fileName) {
            return Process.Start(fileName);
        }
    }
}
