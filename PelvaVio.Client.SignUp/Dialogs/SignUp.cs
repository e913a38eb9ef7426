using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Artwork;
using PelvaVio.SignUp.UI;

namespace PelvaVio.Client.SignUp.Dialogs
{
    /// <summary>
    /// The sign-up wizard: its pages (StepsController) create a BelnoRen account from the sign-up
    /// data. Closing it before the last page asks first and gives Cancel; the pages that end it
    /// set the result (OK, or Ignore: sign in with an existing account) and close
    /// through CloseWithOutPrompt.
    /// </summary>
    public class SignUp : Form
    {
        private readonly StepsController _controller;
        private bool _prompt = true;

        public SignUp(ISignup signUp)
        {
            Panel content = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            Controls.Add(content);
            Text = UI.Resources.Strings.SignUpTitle;
            Icon = ClientArtwork.ico_home;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(410, 320);
            _controller = new StepsController(content, signUp);
            _controller.Start();
        }

        /// <summary>Closes the wizard without asking, keeping the DialogResult the page set.</summary>
        public void CloseWithOutPrompt()
        {
            _prompt = false;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A page that ends the wizard sets OK (done) or Ignore (has an account) first; some
            // runtimes raise the closing already when that result is set.
            bool finished = !_prompt || DialogResult == DialogResult.OK || DialogResult == DialogResult.Ignore;
            if (!finished && e.CloseReason == CloseReason.UserClosing
                && MessageBox.Show(this, UI.Resources.Strings.CancelSignUp, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }
            if (!finished)
                DialogResult = DialogResult.Cancel;
            base.OnFormClosing(e);
        }
    }
}
