using System;
using System.IO;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using System.Configuration;
using System.Reflection;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Menus;
using PelvaVio.Client.SignUp.Dialogs;
using PelvaVio.Client.TaskbarNotify.UI;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Utils;
using PelvaVio.Resources;
using Csla;

namespace PelvaVio
{
	/// <summary>
	/// Main interface form for the BelnoRen sync client application.
	/// </summary>
	public class MainForm : Form, ISignIn
	{
		private static readonly ILog Logger = LogManager.GetLogger();

		private MenuHost _menuHost;

		private NotifyIcon notifyIcon;
		private IContainer components = null;

		[EventPublication("event://PelvaVio/ShutdownRequest")]
		public event EventHandler<ShutdownRequestEventArgs> RequestShutdown;

		[EventPublication("event://PelvaVio/Shutdown")]
		public event EventHandler<ShutdownEventArgs> Shutdown;

		private bool canClose = false;

		private string [] _args;
		private bool SignedInAndConnected = false;
		private int UnreadCount = 0;

		private NetworkStatus _lastStatus = NetworkStatus.Available;

		public MainForm(string[] args)
		{
			_args = args;
			InitializeComponent();
			notifyIcon.BalloonTipClicked += BalloonTipClicked;

			this.Disposed += new EventHandler(MainForm_Disposed);
			this.WindowState = FormWindowState.Minimized;
			IUITaskContext context = new IUITaskContext(CommonTasks.Notifier);
			ServiceManager.Instance.Get<IUITaskFactory>().SpawnTask(context);

			Shown += MainForm_Shown;
		}
		private EventHandler _balloonClick;
		private void BalloonTipClicked(object sender, EventArgs e)
		{
			// Copied to a local so a replacement between the null check and the call cannot run a
			// different handler.
			EventHandler handler = _balloonClick;
			if (handler != null) handler(sender, e);
		}

		/// <summary>
		/// Lets the hidden form appear without taking focus from the user's active window.
		/// </summary>
		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}


		private void MainForm_Shown(object sender, EventArgs e)
		{
			// OnStartupComplete in this form subscribes to this event and may raise a sign-in
			// request from it.
			StartupCompleteEventArgs.Publish(this);

			// The update check and notification poll run only when the client was started with no
			// arguments.
			if (_args != null && _args.Length == 0)
			{
				try
				{
					ServiceManager.Get<IUpdater>().CheckForUpdate();

					ServiceManager.Get<IEventBroker>().Publish<EventHandler<RequestAutomaticUpdateEventArgs>>(
							"event://PelvaVio/RequestAutomaticUpdates",
							this, new RequestAutomaticUpdateEventArgs(), true);

					IClientNotificationPoll poll = ServiceManager.Get<IClientNotificationPoll>();
					// The notifications window opens by itself only when something is unread.
					if (poll.CountUnread > 0)
					{
						RequestClientNotifyEventArgs.Publish(null);
					}
				}
				catch (Exception ex)
				{
					// A failure here is logged and does not stop startup.
					Logger.Warn(ex);
				}
			}
		}

		void MainForm_Disposed(object sender, EventArgs e)
		{
			this.notifyIcon = null;

			if (_menuHost != null)
			{
				_menuHost.Dispose();
				_menuHost = null;
			}

			// SystemEvents is static and would keep a reference to this form if the handler stayed
			// attached.
			SystemEvents.SessionEnding -= new SessionEndingEventHandler(SystemEvents_SessionEnding);
		}

		private void ShowNotifier(MainForm mainForm, Style status, string title, string text, EventHandler onClick)
		{
			try
			{
				// Only one click handler is kept. A newer balloon replaces it, and passing null
				// makes clicking a plain status balloon do nothing.
				_balloonClick = onClick;
				text = string.Format("{0}", text);
				switch (status)
				{
					case Style.Notification:
						notifyIcon.ShowBalloonTip(1000, title, text, ToolTipIcon.Info);
						break;
					case Style.Warning:
						notifyIcon.ShowBalloonTip(3000, title, text, ToolTipIcon.Warning);
						break;
					case Style.Error:
						notifyIcon.ShowBalloonTip(-1, title, text, ToolTipIcon.Error);
						break;
				}
			}
			catch (Exception ex)
			{
				Logger.Warn(ex);
			}
		}

		#region Event Handling

		/// <summary>
		/// Called when the connection to the internet is changed.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">A ConnectionChangedEventArgs containing connection data.</param>
		[EventSubscription("event://PelvaVio/ConnectionChanged")]
		public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
		{
			// Balloons appear only on a real change. Because _lastStatus starts as Available, a
			// first Available report shows nothing.
			if (args.Data.NetworkStatus != _lastStatus)
			{
				_lastStatus = args.Data.NetworkStatus;
				if (args.Data.NetworkStatus == NetworkStatus.Available)
					ShowNotifier(this, Style.Notification, ResourceStrings.NetworkStatusTitle, ResourceStrings.NetworkStatusAvailable, null);
				else
					ShowNotifier(this, Style.Warning, ResourceStrings.NetworkStatusTitle, ResourceStrings.NetworkStatusUnavailable, null);
			}
		}
		/// <summary>
		/// Called when a message is received from the service to be displayed to the user.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">A DisplayStatusMessageEventArgs containing the status message to be displayed.</param>
		[EventSubscription("event://PelvaVio/DisplayStatusMessage")]
		public void OnDisplayStatusMessage(object sender, DisplayStatusMessageEventArgs args)
		{
			ShowNotifier(this, args.Data.IsWarning ? Style.Warning : Style.Notification, ResourceStrings.StatusTitle, args.Data.Information, null);
		}

		/// <summary>
		/// Called when a file has finished being downloaded.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">A DownloadCompleteEventArgs containing the complete path to the downloaded file.</param>
		[EventSubscription("event://PelvaVio/DownloadComplete")]
		public void OnDownloadComplete(object sender, DownloadCompleteEventArgs args)
		{
			ShowNotifier(this, Style.Notification, ResourceStrings.DownloadStatusTitle, ResourceStrings.FileDownloadedFormat(Path.GetFileName(args.Data.LocalPath)), args.ViewDocument);
		}

		/// <summary>
		/// Called when startup has completed.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">An args handle.</param>
		[EventSubscription("event://PelvaVio/StartComplete")]
		private void OnStartupComplete(object sender, StartupCompleteEventArgs args)
		{
			OptionsConfig opts = OptionsConfig.Fetch();
			// Automatic sign-in is requested only when not yet signed in and RememberMe is set.
			if (ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus != SignInStatus.SignedIn && opts.RememberMe)
			{
				RequestSignInEventArgs.Publish();
			}
		}

		/// <summary>
		/// Called when the user clicks on the Exit menu option, or <see cref="ExitRequestEventArgs"/> is raised.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="exitArgs">An ExitRequestEventArgs handle.</param>
		[EventSubscription("event://PelvaVio/ExitRequest")]
		public void OnExitRequest(object sender, ExitRequestEventArgs exitArgs)
		{
			ShutdownRequestEventArgs args = new ShutdownRequestEventArgs();
			// Subscribers can veto by setting Cancel; MessageTitle and MessageDetail then explain
			// why.
			RequestShutdown(this, args);

			if (args.Cancel)
			{
				ErrorHandling dlg = new ErrorHandling(args.MessageTitle, args.MessageDetail);
				dlg.ShowDialog();
				return;
			}
			else
			{
				ShutdownEventArgs shutdownEvent = new ShutdownEventArgs();
				CheckForIllegalCrossThreadCalls = false;

				// Shutdown must be raised before canClose is set, so subscribers finish their work
				// while the form still refuses to close.
				Shutdown(this, shutdownEvent);

				// Set before Close runs, otherwise MainForm_FormClosing cancels the close.
				canClose = true;
				// Posted rather than called directly, so the form closes after this broker handler
				// has returned.
				BeginInvoke(new MethodInvoker(Close));
			}
		}

		/// <summary>
		/// Called when the user clicks on the Help menu option, or <see cref="RequestHelpEventArgs"/> is raised.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">An args handle.</param>
		[EventSubscription("event://PelvaVio/HelpRequest")]
		public void MainForm_OnShowHelp(object sender, RequestHelpEventArgs args)
		{
			// HelpUrl must be present and absolute, or the Uri constructor throws.
			Uri uri = new Uri(ConfigurationManager.AppSettings["HelpUrl"]);
			ServiceManager.Get<IClientBrowser>().Launch(uri);
		}

		/// <summary>
		/// Called when the user clicks on the BelnoRen Web Site menu option, or <see cref="RequestBelnoRenWebSiteEventArgs"/> is raised.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">An args handle.</param>
		[EventSubscription("event://PelvaVio/BelnoRenWebSiteRequest")]
		public void MainForm_OnShowHelp(object sender, RequestBelnoRenWebSiteEventArgs args)
		{
			SignIntoWeb(false);
		}

		/// <summary>
		/// Called when the user clicks on the BelnoRen Support Site menu option, or <see cref="RequestBelnoRenSupportSiteEventArgs"/> is raised.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">An args handle.</param>
		[EventSubscription("event://PelvaVio/BelnoRenSupportSiteRequest")]
		public void MainForm_OnShowHelp(object sender, RequestBelnoRenSupportSiteEventArgs args)
		{
			SignIntoWeb(true);
		}

		private void SignIntoWeb(bool supportSite)
		{
			// PortalUrl is read outside the try, so a missing or bad value throws from here.
			Uri uri = new Uri(ConfigurationManager.AppSettings["PortalUrl"]);
			try
			{
				if (!supportSite)
				{
					string signInRelative = ConfigurationManager.AppSettings["SignInRelative"];
					// The leading slash makes the path root-relative, so any path in PortalUrl is
					// dropped and only its scheme and host are kept.
					uri = new Uri(uri, string.Format("/{0}?embed=true", signInRelative));
				}
				else if (supportSite)
				{
					uri = new Uri(ConfigurationManager.AppSettings["SupportUrl"]);
				}
			}
			catch { }
			ServiceManager.Get<IClientBrowser>().Launch(uri);
		}

		/// <summary>
		/// Called when the user clicks on the Options menu option, or <see cref="OptionsRequestEventArgs"/> is raised.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">An args handle.</param>
		[EventSubscription("event://PelvaVio/OptionsRequest")]
		public void MainForm_OnShowOptions(object sender, OptionsRequestEventArgs args)
		{
			// Each subscriber contributes its own pages to the options dialog.
			IOptionsDlgItem[] items = OptionsDlgItemRequestEventArgs.Publish(sender);
			ChangeOptionsTask task = new ChangeOptionsTask(null, ResourceStrings.OptionsTitle, ResourceStrings.OptionsSubTitle, items, OptionsConfig.Fetch());
			task.Spawn();
		}

		/// <summary>
		/// Called when the user clicks on the About menu option, or <see cref="RequestAboutEventArgs"/> is raised.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">An args handle.</param>
		[EventSubscription("event://PelvaVio/AboutRequest")]
		public void MainForm_OnShowAbout(object sender, RequestAboutEventArgs args)
		{
			((IUITaskContext) new AboutBoxTask(null)).Show();
		}

		/// <summary>
		/// Called when the user clicks on the Notifications menu option, or <see cref="RequestClientNotifyEventArgs"/> is raised.
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">An args handle.</param>
		[EventSubscription("event://PelvaVio/RequestClientNotify")]
		public void MainForm_OnShowClientNotify(object sender, RequestClientNotifyEventArgs args)
		{
			((IUITaskContext) new ClientNotifyTask(null)).Spawn();
		}

		/// <summary>
		/// Called when the number of unread notifications has changed
		/// </summary>
		/// <param name="sender">A reference to the object that initiated the event.</param>
		/// <param name="args">An args handle.</param>
		[EventSubscription("event://PelvaVio/ClientNotificationsChanged")]
		public void OnClientNotificationsChanged(object sender, ClientNotificationsChangedEventArgs args)
		{
			// The count is stored even while signed out, so SetNetworkStatus can pick the right
			// icon once sign-in succeeds.
			UnreadCount = args.TotalUnread;

			if (SignedInAndConnected)
			{
				if (UnreadCount > 0)
					notifyIcon.Icon = Artwork.ico_connection_notify;
				else
					notifyIcon.Icon = Artwork.connection_okicon_16;
			}
		}
		#endregion

		private void MainForm_Load(object sender, EventArgs e)
		{
			// Registration happens on Load, not in the constructor, so broker events reach this
			// form only once it is loaded.
			ServiceManager.Instance.Get<IEventBroker>().RegisterPublisher(this);
			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
			FormClosing += new FormClosingEventHandler(MainForm_FormClosing);

			notifyIcon.Text = ResourceStrings.NotConnected;

			_menuHost = new MenuHost(this);
			_menuHost.Init();

			//Set the status icon on the systray
			notifyIcon.Icon = Artwork.connection_badicon_16;
			// The menu is created with components, so it is disposed together with the form.
			notifyIcon.ContextMenuStrip = _menuHost.ConstructMenu(components);

			this.WindowState = FormWindowState.Minimized;
			// Keeps the window hidden; the user interacts only through the tray icon.
			this.Visible = false;

			SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);
		}

		void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
		{
			// Detached before anything else, so this handler runs at most once.
			SystemEvents.SessionEnding -= new SessionEndingEventHandler(SystemEvents_SessionEnding);

			ShutdownRequestEventArgs args = new ShutdownRequestEventArgs();
			RequestShutdown(this, args);

			if (args.Cancel)
			{
				ErrorHandling dlg = new ErrorHandling(args.MessageTitle, args.MessageDetail);
				dlg.ShowDialog();
				// Asks Windows to stop the logoff or shutdown because a subscriber vetoed it.
				e.Cancel = true;
				return;
			}
			else
			{
				ShutdownEventArgs shutdownEvent = new ShutdownEventArgs();
				CheckForIllegalCrossThreadCalls = false;

				Shutdown(this, shutdownEvent);

				canClose = true;
				BeginInvoke(new MethodInvoker(Close));
			}
		}
		void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Every close is refused until one of the shutdown paths has set canClose.
			if (!canClose)
			{
				e.Cancel = true;
			}
		}

		#region ISignIn Members
		/// <summary>
		/// Called to request credentials for login.
		/// </summary>
		/// <param name="sender">A reference to the <see cref="ISignIn"/> that requested the
		/// sign in request be raised.</param>
		/// <param name="args">Whether the request was made automatically.</param>
		[EventSubscription("event://PelvaVio/RequestSignIn")]
		void OnRequestSignIn(object sender, RequestSignInEventArgs args)
		{
			SignInHandler handler = new SignInHandler(this);
			handler.SignIn(sender, args);
		}
		#endregion

		public void SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
		{
			try
			{
				// Status updates can arrive after the form is disposed; they are ignored then.
				if (IsDisposed) return;

				_menuHost.EnableMenu(status, signIn);

				// Unavailable takes precedence: the sign-in status is not looked at.
				if (status == NetworkStatus.Unavailable)
				{
					SignedInAndConnected = false;
					notifyIcon.Icon = Artwork.connection_badicon_16;
					notifyIcon.Text = ResourceStrings.NotConnected;
				}
				else if (signIn == SignInStatus.SignedIn)
				{
					SignedInAndConnected = true;
					if (UnreadCount > 0)
						notifyIcon.Icon = Artwork.ico_connection_notify;
					else
						notifyIcon.Icon = Artwork.connection_okicon_16;
					notifyIcon.Text = ResourceStrings.SignedIn;
					// An update check runs on every call that reports signed in.
					ServiceManager.Instance.Get<IUpdater>().CheckForUpdate();
				}
				else
				{
					SignedInAndConnected = false;
					notifyIcon.Icon = Artwork.connection_badicon_16;
					notifyIcon.Text = ResourceStrings.NotSignedIn;
				}
			}
			catch (Exception ex)
			{
				// After any failure the state counts as not connected, so unread changes stop
				// switching the icon.
				SignedInAndConnected = false;
				Logger.Error(ex.Message, ex);
			}
		}

		private string GetIconName(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, name);
		}

		private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// A double-click on the tray icon only raises a home-page request; opening it is left
			// to subscribers.
			RequestBelnoRenHomeEventArgs.Publish(sender);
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
			this.components = new Container();
			this.notifyIcon = new NotifyIcon(this.components);
			this.SuspendLayout();
			// 
			// notifyIcon
			// 
			this.notifyIcon.Text = "notifyIcon";
			this.notifyIcon.Visible = true;
			this.notifyIcon.MouseDoubleClick += new MouseEventHandler(this.notifyIcon_MouseDoubleClick);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(227, 0);
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.Text = "BelnoRen - Main";
			this.Load += new EventHandler(this.MainForm_Load);
			this.ResumeLayout(false);
		}
	}
}
