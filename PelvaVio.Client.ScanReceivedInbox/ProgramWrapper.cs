/*
 * Runs ScanReceived's Main with "-attachinbox" placed before the caller's arguments, and returns
 * its exit code unchanged.
 */
using System.Collections.Generic;

namespace PelvaVio.Client.ScanReceivedInbox {
    static class ProgramWrapper {
        static int Main(string[] args) {
            List<string> lstArgs = new List<string>();
            // Added first, so the flag comes before every argument passed on the command line.
            lstArgs.Add("-attachinbox");
            lstArgs.AddRange(args);

            return PelvaVio.Client.ScanReceived.Program.Main(lstArgs.ToArray());
        }
    }
}
