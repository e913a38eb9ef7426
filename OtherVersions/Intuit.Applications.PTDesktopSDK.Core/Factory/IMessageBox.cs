/*
 * Shows a message with a caption and returns the user's dialog result.
 */
using System.Windows.Forms;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    public interface IMessageBox
    {
        DialogResult Show(string text, string caption);
    }
}
