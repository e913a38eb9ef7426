/*
 * Default IProcess that hands the file name straight to Process.Start and returns its result.
 */
using System.Diagnostics;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    internal class ProcessWrapper : IProcess
    {
        #region IProcess Members

        public Process Start(string fileName)
        {
            return Process.Start(fileName);
        }

        #endregion
    }
}
