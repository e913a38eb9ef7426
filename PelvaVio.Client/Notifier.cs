/*
 * Hosts a hidden form that never takes focus, listens on the event broker and drives two pieces of
 * client UI: taskbar popup messages and the login flow. Messages go through ShowNotifier, which
 * logs them, marshals onto this form's UI thread and, while a popup is visible, holds a new
 * message until that popup is disposed. Login requests first offer a sign-up dialog, then the
 * SignIn dialog, unless remembered credentials can be tried automatically, and report the outcome
 * through the event arguments. A shutdown event stops UI tasks, closes any popup and closes this
 * form, whose disposal unregisters it from the broker.
 */
namespace PelvaVio
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;    
    using Csla;
    using PelvaVio.Client.Artwork;
    using PelvaVio.Client.BusinessObjects;    
    using PelvaVio.Client.Common.Interfaces.Events;
    using PelvaVio.Client.Common.Interfaces.Tasks;
    using PelvaVio.Client.Common.UI;    
    using PelvaVio.Client.SignUp.Dialogs;    
    using PelvaVio.Client.TaskbarNotify.UI;
    using PelvaVio.Core.EventBroker;
    using PelvaVio.Core.Log;
    

    public class Notifier : Form
    {
        /// <summary>
        /// Static and shared with the nested ShowNotifier, which logs each accepted message and any
        /// failure while showing it.
        /// </summary>
        private static ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Gets whether or not the form is shown with activation.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            // Returning true lets the form be shown without taking focus from the window the user
            // is working in.
            get { return true; }
        }

        /// <summary>
        /// Each instance carries one message; constructing it is enough to log and display it, so
        /// callers need not keep a reference.
        /// </summary>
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

                // A missing or disposed owner or empty text drops the message without logging or
                // display.
                if (owner == null || owner.IsDisposed || string.IsNullOrEmpty(content))
                {
                    return; // throw away
                }

                // Normal messages are logged as warnings, Error as errors and any other style as
                // info.
                switch (style)
                {
                    case Style.Normal:
                        Logger.Warn(content);
                        break;

                    case Style.Error:
                        Logger.Error(content);
                        break;

                    default:
                        Logger.Info(content);
                        break;
                }
                
                Show();
            }

            /// <summary>
            /// Runs on the owner's UI thread, re-posting itself with BeginInvoke when called from
            /// another thread.
            /// </summary>
            private void Show()
            {
                try
                {
                    if (_owner.InvokeRequired)
                    {
                        _owner.BeginInvoke(new MethodInvoker(Show));
                        return;
                    }

                    if (null != _owner._notifier)
                    {
                        // Hooking ShowOnClose before the visibility check means a held message is
                        // retried once the current popup is disposed.
                        _owner._notifier.Disposed += ShowOnClose;
                        if (!_owner._notifier.IsDisposed && _owner._notifier.Visible)
                        {
                            return; // wait to show next message
                        }                        
                    }

                    // Display time by style: 3000 by default, 10000 for Normal with the warning
                    // title, 30000 for Error with the error title.
                    int timespan = 3000;
                    String title = ResourceStrings.BallonTipTitle;

                    if (Style == Style.Normal)
                    {
                        title = ResourceStrings.BallonTipTitleWarning;
                        timespan = 10000;
                    }
                    else if (Style == Style.Error)
                    {
                        title = ResourceStrings.BallonTipTitleError;
                        timespan = 30000;
                    }

                    _owner._notifier = new TaskbarNotifier(Style);
                    // When this popup is disposed, notifier_FormClosed clears the owner's
                    // reference so the next Show does not wait on it.
                    _owner._notifier.Disposed += notifier_FormClosed;

                    _owner._notifier.Show(title, Content, 350, timespan, 350);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    // Clearing the reference keeps a popup that failed to show from holding back
                    // later messages.
                    _owner._notifier = null;
                }
            }

            /// <summary>
            /// Unhooks itself so it fires once per popup, then posts Show again; if another popup
            /// became visible meanwhile, Show waits on that one in turn.
            /// </summary>
            private void ShowOnClose(object sender, EventArgs arg)
            {
                if (sender is Control)
                {
                    ((Control)sender).Disposed -= ShowOnClose;
                }

                _owner.BeginInvoke(new MethodInvoker(Show));
            }

            private void notifier_FormClosed(object sender, EventArgs e)
            {
                if (null != _owner && null != _owner._notifier)
                {
                    _owner._notifier.Disposed -= notifier_FormClosed;
                    _owner._notifier = null;
                }
            }
        }

        /// <summary>
        /// The popup currently shown, or null when none is showing.
        /// </summary>
        private TaskbarNotifier _notifier;
        /// <summary>
        /// Static so CloseSignUp can reach the sign-in dialog from another thread; it keeps
        /// pointing at the last dialog after disposal.
        /// </summary>
        private static SignIn _signIn = null;
        /// <summary>
        /// Set only after a successful login, to whether that login used remembered credentials;
        /// this prevents two automatic attempts in a row.
        /// </summary>
        private static bool HasTriedRememberedCreds = false;

        public Notifier()
        {
            // Registration makes the EventSubscription methods below receive broker events;
            // Notifier_Disposed undoes it.
            ServiceManager.Instance.Get<PelvaVio.Core.EventBroker.IEventBroker>().RegisterSubscriber(this);
            Disposed += Notifier_Disposed;

            WindowState = FormWindowState.Minimized;
            InitializeComponent();
            
            VisibleChanged += Notifier_VisibleChanged;
        }

        private void Notifier_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // The form serves as a hidden owner for marshalled calls, so any attempt to show
                // it is reverted.
                Visible = false; // cannot allow to be visible
            }
        }

        private void Notifier_Disposed(object sender, EventArgs e)
        {
            ServiceManager.Instance.Get<PelvaVio.Core.EventBroker.IEventBroker>().UnregisterSubscriber(this);
        }

        [EventSubscription("event://PelvaVio/Shutdown")]
        public void OnShutdownEvent(object sender, ShutdownEventArgs args)
        {
            // UI tasks stop and the popup closes before UIManager.Complete and the form's own
            // Close.
            ServiceManager.Instance.Get<IUITaskFactory>().Shutdown();
            if (null != _notifier)
            {
                _notifier.Close();
                _notifier = null;
            }

            UIManager.Complete();
            Close();
        }

        [EventSubscription("event://PelvaVio/LoginRequest")]
        public void OnLoginRequest(object sender, VaultLoginEventArgs args)
        {
            try
            {
                // An open popup is closed so it does not sit over the login dialogs.
                if (null != _notifier)
                {
                    _notifier.Close();
                    _notifier = null;
                }

                OptionsConfig opt = OptionsConfig.Fetch();

                bool rememberMe = opt.RememberMe;
                bool triedRememberedCreds = false;

                string email = args.Data.Username; 
                string password = args.Data.Password;

                // With remember-me on, the stored logon email replaces the one in the request,
                // while the password still comes from the request.
                if (rememberMe)
                {
                    email = opt.LogonEmail;
                }

                if (!HasTriedRememberedCreds)
                {
                    // Example: remember-me on, a stored email and a request password present, and
                    // no earlier automatic attempt: both dialogs are skipped, result stays OK and
                    // the request gets those credentials; the flag then becomes true, so the next
                    // request shows the dialog, and a login through the dialog sets it back to
                    // false.
                    if (rememberMe && !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(password))
                    {
                        triedRememberedCreds = true;
                    }
                }

                DialogResult result = DialogResult.OK;
                DialogResult w = DialogResult.OK;

                if (!triedRememberedCreds)
                {
                    _signIn = new SignIn();
                    _signIn.Email = email;
                    _signIn.Password = password;
                    _signIn.RememberMe = rememberMe;

                    try
                    {

                        // Any failure creating or showing sign-up is swallowed, leaving w at OK so
                        // sign-in still appears.
                        Signup s = Signup.New();

                        if (s.ShowSignUp)
                        {
                            PelvaVio.Client.SignUp.Dialogs.SignUp sup = new PelvaVio.Client.SignUp.Dialogs.SignUp(s);

                            // bring up the signup dialog
                            w = sup.ShowDialog();
                        }
                    }
                    catch
                    {
                        // ignore any error here.
                    }

                    // if the result is not cancel set the result
                    if (w != DialogResult.Cancel)
                    {

                        // Only an OK from sign-in updates the credentials and stored options; the
                        // email is stored only when remember-me is checked, otherwise it is
                        // blanked.
                        if (DialogResult.OK == (result = _signIn.ShowDialog()))
                        {
                            email = _signIn.Email;
                            password = _signIn.Password;
                            rememberMe = _signIn.RememberMe;

                            opt = OptionsConfig.Fetch();

                            opt.LogonEmail = (_signIn.RememberMe ? _signIn.Email : string.Empty);
                            opt.RememberMe = _signIn.RememberMe;

                            try
                            {
                                opt.Save();
                            }
                            catch (Exception e)
                            {
                                // A failed save is logged and the login still proceeds with the
                                // entered credentials.
                                Logger.Error("Unable to save logon information.", e);
                            }
                        }
                    }                    
                    else
                    {
                        // Cancelling sign-up skips sign-in and is reported as SystemSpecified
                        // below.
                        result = w;
                    }

                    // The closed popup stays subscribed to the broker (ExitRequest) until it is disposed.
                    _signIn.Dispose();
                }

                // OK sets UserSpecified with the credentials, Abort sets WantExit and Cancel sets
                // SystemSpecified; any other result leaves args.Cancel as it was.
                if (DialogResult.OK == result)
                {
                    args.Data.Username = email;
                    args.Data.Password = password;
                    HasTriedRememberedCreds = triedRememberedCreds;
                    args.Cancel = ReasonForCancel.UserSpecified;
                }
                else if (DialogResult.Abort == result)
                {
                    args.Cancel = ReasonForCancel.WantExit; // user clicked exit button
                }
                else if (DialogResult.Cancel == result)
                {
                    args.Cancel = ReasonForCancel.SystemSpecified;
                }                
            }
            catch (System.OperationCanceledException)
            {
                // login canceled
            }
        }

        /// <summary>
        /// Acts only when called from a thread other than the dialog's, closing it with Abort so
        /// the pending OnLoginRequest reports WantExit; a call on the dialog's own thread, or with
        /// no dialog, does nothing.
        /// </summary>
        public static void CloseSignUp()
        {
            if(_signIn != null && _signIn.InvokeRequired)
            {
                _signIn.Invoke(new MethodInvoker(() => _signIn.Close(DialogResult.Abort)));
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Notifier
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "Notifier";
            this.ShowInTaskbar = false;
            this.Text = "Notifier";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion
    }
}
