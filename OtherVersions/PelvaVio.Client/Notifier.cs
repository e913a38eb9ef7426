/*
 * Shows the client's taskbar pop-up messages and answers sign-in requests from the event broker on
 * a hidden form. A ShowNotifier instance logs its text, then shows it in a TaskbarNotifier kept in
 * the owner's _notifier field, waiting for any visible pop-up to be disposed first. OnLoginRequest
 * either returns stored credentials at once or runs the sign-up and sign-in dialogs.
 * OnShutdownEvent ends the UI tasks, closes the current pop-up, finishes the UIManager task and
 * closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using Csla;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.SignUp.Dialogs;
using PelvaVio.Client.TaskbarNotify.UI;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Resources;
using Style=PelvaVio.Client.TaskbarNotify.UI.Style;

namespace PelvaVio
{
	public class Notifier : Form
	{
		private static ILog Logger = LogManager.GetLogger();
		private TaskbarNotifier _notifier = null;
		private IContainer components = null;
		/// <summary>
		/// Static, so every Notifier shares it. It is set after a login that used stored
		/// credentials with no dialog, so the next request shows the sign-in dialog instead of
		/// reusing the same pair.
		/// </summary>
		private static bool HasTriedRememberedCreds = false;
		private class ShowNotifier
		{
			private readonly Notifier _owner;
			public readonly Style Style;
			public readonly string Content;

			public ShowNotifier(Notifier owner, Style style, string content)
			{
                _owner = owner;
				Style = style;
				Content = content;

				// A null or disposed owner or empty content stops here, so nothing is logged or
				// shown.
				if (owner == null || owner.IsDisposed || string.IsNullOrEmpty(content))
					return;

				
				switch (style)
				{
					case Style.Warning: Logger.Warn(content); break;
					case Style.Error: Logger.Error(content); break;
					default: Logger.Info(content); break;
				}

				Show();
			}

			private void Show()
			{
				try
				{
					// Show can be reached from other threads and from ShowOnClose, so it reruns
					// itself on the owner's UI thread before it touches the pop-up.
					if (_owner.InvokeRequired)
					{
						_owner.BeginInvoke(new MethodInvoker(Show));
						return;
					}

					// While another pop-up is visible, this message waits, and ShowOnClose runs
					// Show again once that pop-up is disposed.
					if (_owner._notifier != null)
					{
						_owner._notifier.Disposed += ShowOnClose;
						if (!_owner._notifier.IsDisposed && _owner._notifier.Visible)
							return;
					}


					// Display time in milliseconds by style, with a matching title: 3000 for
					// notifications, 10000 for warnings and 30000 for errors.
					int delay = 3000;
					string title = ResourceStrings.BallonTipTitle;
					if (Style == Style.Warning)
					{
						title = ResourceStrings.BallonTipTitleWarning;
						delay = 10000;
					}
					else if (Style == Style.Error)
					{
						title = ResourceStrings.BallonTipTitleError;
						delay = 30000;
					}

					_owner._notifier = new TaskbarNotifier(Style);
					// Clears _owner._notifier when this pop-up is disposed, so the next message
					// does not wait on it.
					_owner._notifier.Disposed += notifier_FormClosed;
	                _owner._notifier.Show(title, Content, 350, delay, 350);
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
					_owner._notifier = null;
				}
			}

			/// <summary>
			/// Unhooks itself so it fires only once, then queues Show on the owner's thread.
			/// </summary>
			private void ShowOnClose(object sender, EventArgs arg)
			{
				if (sender is Control)
					((Control)sender).Disposed -= ShowOnClose;

				_owner.BeginInvoke(new MethodInvoker(Show));
			}

			private void notifier_FormClosed(object sender, EventArgs e)
			{
				if (_owner != null && _owner._notifier != null)
				{
					_owner._notifier.Disposed -= notifier_FormClosed;
					_owner._notifier = null;
				}
			}
		}
		public Notifier()
		{
			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
			this.Disposed += new EventHandler(Notifier_Disposed);
			this.WindowState = FormWindowState.Minimized;
			InitializeComponent();
			this.VisibleChanged += new EventHandler(Notifier_VisibleChanged);
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		/// <summary>
		/// Keeps the form hidden, because any change to visible is turned straight back.
		/// </summary>
		void Notifier_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible) this.Visible = false;
		}

		void Notifier_Disposed(object sender, EventArgs e)
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
		}


		/// <summary>
		/// Called when the service has raised the <see cref="ShutdownEventArgs"/>.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">A ShutdownEventArgs handle.</param>
		[EventSubscription("event://PelvaVio/Shutdown")]
		public void OnShutdownEvent(object sender, ShutdownEventArgs args)
		{
            // close all UI tasks.
			ServiceManager.Instance.Get<IUITaskFactory>().Shutdown();

			if (_notifier != null)
			{
                _notifier.Close();
				_notifier = null;
			}

			// Marks the Notifier task held by UIManager as complete before this form closes.
			UIManager.Complete();

            // close this form.
            Close();
		}

		/// <summary>
		/// Called when the user needs to sign in.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">A VaultLoginEventArgs containing the sign in.</param>
		[EventSubscription("event://PelvaVio/LoginRequest")]
		public void OnLoginRequest(object sender, VaultLoginEventArgs args)
		{

			try
			{
				if (_notifier != null)
				{
					_notifier.Close();
					_notifier = null;
				}

				OptionsConfig opts = OptionsConfig.Fetch();
				bool remember = opts.RememberMe;
				bool hasRemembered = false;

				string username = args.Data.Username;
				string password = args.Data.Password;

				if (remember)
				{
					username = opts.LogonEmail;
					password = opts.LogonPassword;
				}

				// For example, with stored credentials present and HasTriedRememberedCreds false,
				// hasRemembered is true, so no dialog is shown and the stored pair is returned. A
				// second request then finds the flag true and shows the dialog filled in with that
				// pair.
				if (!HasTriedRememberedCreds && remember != false && !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
					hasRemembered = true;

				DialogResult signInResult = DialogResult.OK;

				DialogResult signUpResult = DialogResult.OK;

				if (!hasRemembered)
				{
	                SignIn signIn = new SignIn();
					signIn.Email = username;
					signIn.Password = password;
					signIn.RememberMe = remember;
					
					try
					{
						Signup signUp = Signup.New();
						if (signUp.ShowSignUp)
						{
							SignUp dlg = new SignUp(signUp);
							signUpResult = dlg.ShowDialog();
						}
					}
					catch
					{
					}

					// Cancelling sign-up skips sign-in and returns Cancel. An exception in sign-up
					// leaves signUpResult at OK, so sign-in is still shown.
					if (signUpResult != DialogResult.Cancel)
						signInResult = signIn.ShowDialog();
					else
						signInResult = signUpResult;

					if (signInResult == DialogResult.OK)
					{
						username = signIn.Email;
						password = signIn.Password;
						remember = signIn.RememberMe;

						opts = OptionsConfig.Fetch();
						// With RememberMe off, the stored email and password are cleared. A failed
						// save is only logged, and the login still goes ahead.
						opts.LogonEmail = signIn.RememberMe ? signIn.Email : string.Empty;
						opts.LogonPassword = signIn.RememberMe ? signIn.Password : string.Empty;
						opts.RememberMe = signIn.RememberMe;

						try
						{
							opts.Save();
						}
						catch (Exception ex)
						{
							Logger.Error("Unable to save logon information.", ex);
						}
					}
				}

				if (signInResult == DialogResult.OK)
				{
					args.Data.Username = username;
					args.Data.Password = password;
					// Sets the flag after an automatic login and resets it to false after a login
					// through the dialog.
					HasTriedRememberedCreds = hasRemembered;
					args.Cancel = ReasonForCancel.None;
				}
				else if (signInResult == DialogResult.Abort)
				{
					// Abort maps to AdministratorReject and Cancel to UserReject. Any other dialog
					// result leaves args.Cancel unchanged.
					args.Cancel = ReasonForCancel.AdministratorReject;
				}
				else if (signInResult == DialogResult.Cancel)
				{
					args.Cancel = ReasonForCancel.UserReject;
				}
			}
			catch (OperationCanceledException)
			{					
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Notifier
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(292, 266);
			this.Name = "Notifier";
			this.ShowInTaskbar = false;
			this.Text = "Notifier";
			this.WindowState = FormWindowState.Minimized;
			this.ResumeLayout(false);
		}
	}
}
