/*
 * Passes text and caption straight to the Windows Forms MessageBox and returns the button the user
 * pressed.
 */
using System.Windows.Forms;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    public class MessageBoxWrapper : IMessageBox
    {
        #region IMessageBox Members

        public DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        #endregion
    }
}
