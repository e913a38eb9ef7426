/*
 * Interface for starting a process from a file name or URL and returning it.
 */
using System.Windows.Forms;
using System.Diagnostics;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    public interface IProcess
    {
        Process Start(string fileName);
    }
}
