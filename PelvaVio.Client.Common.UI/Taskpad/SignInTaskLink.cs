using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Controls;

namespace PelvaVio.Client.Common.UI.Taskpad
{
    /// <summary>The "Sign in" link of the launch pad's top message; it follows the sign-in menu.</summary>
    internal class SignInTaskLink : HighlightLink
    {
        public SignInTaskLink()
        {
            Text = "You are not signed in. Sign in";
            Dock = DockStyle.Fill;
            BackColor = Color.Transparent;
            LinkColor = HighlightColor = Color.White;
            TextAlign = ContentAlignment.MiddleRight;
            Cursor = Cursors.Hand;
        }
    }
}
