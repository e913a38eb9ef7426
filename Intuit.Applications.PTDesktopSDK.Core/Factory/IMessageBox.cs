/*
 * Interface for showing a message with a caption and returning the pressed button.
 */
using System.Windows.Forms;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    public interface IMessageBox
    {
        DialogResult Show(string text, string caption);
    }
}
