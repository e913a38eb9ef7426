/*
 * Ends the sign-up wizard with a page that shows the account-created message for the sign-up's
 * e-mail and a link that opens the activation help page through the client's browser service.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.SignUp.Controls
{
    /// <summary>
    /// The end of the sign-up: the account was created for the e-mail; the activation mail and
    /// the help page on activating it.
    /// </summary>
    public class Confirmation : UserControl
    {
        private readonly ISignup _signUp;

        public Confirmation(ISignup signUp)
        {
            _signUp = signUp;
            // With UseMnemonic off, an ampersand in the e-mail is shown as written and does not
            // mark an access key.
            Label text = new Label { Location = new Point(16, 16), Size = new Size(360, 160), Font = new Font("Microsoft Sans Serif", 10F), UseMnemonic = false };
            text.Text = UI.Resources.Strings.AccountCreated(signUp.Email);
            LinkLabel help = new LinkLabel { Location = new Point(16, 184), Size = new Size(360, 20), Text = UI.Resources.Strings.ActivationHelp };
            help.LinkClicked += Help_LinkClicked;
            Controls.Add(text);
            Controls.Add(help);
            Dock = DockStyle.Fill;
        }

        private void Help_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The URL is read again on each click; a null or malformed URL makes the Uri
                // constructor throw, which the catch below handles.
                ServiceManager.Get<IClientBrowser>().Launch(new Uri(_signUp.ActivationHelpURL));
            }
            catch (Exception ex)
            {
                // The error goes to the shared handler rather than escaping the click handler.
                ExceptionHandling.Instance.OnError(ex);
            }
        }
    }
}
