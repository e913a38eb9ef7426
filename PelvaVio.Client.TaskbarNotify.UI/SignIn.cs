/*
 * Gray prompt-style popup that collects an email, a password and a remember-email choice. The
 * constructor registers the form with DialogBox and subscribes it to the event broker, and the
 * Disposed handler unsubscribes it, so exit requests stop arriving once the form is gone. On load
 * it slides in over 500 ms and, with a stay time of -1, stays until it is closed.
 */
using System;

using PelvaVio.Client.Common.UI.Dialogs;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Events;
using System.Drawing;
using PelvaVio.Core.Utils;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.TaskbarNotify.UI
{
	public partial class SignIn : TaskbarNotifier
	{
		public SignIn()
			: base (Style.Prompt)
		{
			DialogBox.RegisterForm(this);

			Disposed += new EventHandler(SignIn_Disposed);
			InitializeComponent();

			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
		}

		private void SignIn_Disposed(object sender, EventArgs e)
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
		}

		public string Email
		{
			get {return this.email.Text;}
			// Setting a non-empty email moves the caret to the password box.
			set {this.email.Text = value; if (!string.IsNullOrEmpty(this.email.Text)) ActiveControl = this.password;}
		}

		public string Password
		{
			get { return this.password.Text; }
			set { this.password.Text = value; }
		}

		public bool RememberMe
		{
			get { return this._rememberMe.Checked; }
			set { this._rememberMe.Checked = value; }
		}

		/// <summary>
		/// An application-wide exit request closes the prompt with Cancel.
		/// </summary>
		[EventSubscription("event://PelvaVio/ExitRequest")]
		private void OnExitRequest(object sender, ExitRequestEventArgs args)
        {
           Exit(DialogResult.Cancel);
        } 

		private void singInLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The first empty field, email before password, gets focus and the sign-in stops
			// there.
			if (string.IsNullOrEmpty(this.Email))
			{
				this.email.Focus();
				return;
			}

            if (string.IsNullOrEmpty(this.Password))
			{
				this.password.Focus();
				return;
			}
			this.DialogResult = DialogResult.OK;

			// No timer runs while a -1 stay lasts, so starting it here makes the next tick leave
			// the visible state and begin the slide-out.
			this.timer.Interval = nHideEvents;
			this.timer.Start();
		}

		private void SignIn_Load(object sender, EventArgs e)
		{
			this.emailLabel.BackColor     = Color.Transparent;
			this.passwordLabel.BackColor  = Color.Transparent;
			this.cancelLink.BackColor     = Color.Transparent;
			this.signInLink.BackColor     = Color.Transparent;
			// With both off, the popup hides even while the mouse is over it.
			this.KeepVisibleOnMousOver    = false;
			this.ReShowOnMouseOver        = false;
			Show("", "", 500, -1, 500);
			Activate();
		}

		private void cancelLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Uri uri = new Uri("https://my.belnoren.com/secure/Reset.aspx");
			ServiceManager.Get<IClientBrowser>().Launch(uri);
		}

        private void Exit(DialogResult result)
        {
            this.DialogResult = result;
            this.timer.Stop();
            this.Close();
        }

        public void Close(DialogResult result)
        {
            Exit (result);
        }

	}
}
