/*
 * A hidden system-tray form that owns the tray icon, a one-second timer and the context menu.
 * Through the event broker it turns connection, status, download, sign-in and exit events into
 * balloon tips, icon changes or spawned tasks. Normal balloons are rate-limited: ShowNotifier
 * shows at most one per second and queues the rest, and TimerTick drains that queue, merging runs
 * with the same title. The same tick starts an update check once the scheduled time, set between
 * 2am and 4am, has passed. Closing takes two steps: RequestShutdown can be vetoed, and only then
 * is Shutdown raised, canClose set and Close posted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using PelvaVio.Client;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Menus;
using PelvaVio.Client.TaskbarNotify.UI;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utils;
using PelvaVio.Core.Services;
using PelvaVio.Client.BusinessObjects;
using System.Configuration;
using Csla;
using Microsoft.Win32;

namespace PelvaVio
{
	// System Tray form. Most of the menu is handled 
	// in a separate class
	public class MainForm : Form, ISignIn
	{
		/// <summary>
		/// MainForm_Shown runs its startup checks only when this array is non-null and empty.
		/// </summary>
		private string[] _args;

		/// <summary>
		/// Raised by OnExitRequest and SystemEvents_SessionEnding before anything closes; if a
		/// subscriber sets Cancel, its MessageTitle and MessageDetail are shown as a warning
		/// balloon instead.
		/// </summary>
		[EventPublication("event://PelvaVio/ShutdownRequest")]
		public event EventHandler<ShutdownRequestEventArgs> RequestShutdown;

		/// <summary>
		/// Raised only once no subscriber has cancelled RequestShutdown, just before the form is
		/// allowed to close.
		/// </summary>
		[EventPublication("event://PelvaVio/Shutdown")]
		public event EventHandler<ShutdownEventArgs> Shutdown;

		private MenuHost _menuHost;

		private System.ComponentModel.IContainer components;
		private NotifyIcon notifyIcon;
		private Timer _timer;

		public MainForm(string[] args)
		{
			// The first automatic update check falls between 2am and 4am on the day after
			// construction.
			_nextUpdateCheck = NextUpdateTime(DateTime.Now);

			_args = args;

			InitializeComponent();
			// One handler serves every balloon and forwards to whatever _balloonClick holds at
			// click time, which is replaced each time a balloon is shown.
			this.notifyIcon.BalloonTipClicked += BalloonTipClicked;
			Disposed += MainForm_Disposed;

			this.WindowState = FormWindowState.Minimized;

			IUITaskContext task = new IUITaskContext(CommonTasks.Notifier);
			ServiceManager.Instance.Get<IUITaskFactory>().SpawnTask(task);
			Shown += MainForm_Shown;
		}

		private void BalloonTipClicked(object sender, EventArgs e)
		{
			if (_balloonClick != null)
				_balloonClick(sender, e);
		}

		/// <summary>
		/// Returning true lets the hidden tray form appear without taking focus from the active
		/// window.
		/// </summary>
		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		void MainForm_Shown(object sender, EventArgs e)
		{
			StartupCompleteEventArgs.Publish(this);
			if (_args != null && _args.Length == 0)
			{
				try
				{
					//check the print driver password is cleared as we aren't signed in.
					OptionsConfig optionsConfig = OptionsConfig.Fetch();
					// Any exception in this block is only logged, so the first failing step skips
					// the update check and unread-message check that follow it.
					optionsConfig.LogonPassword = string.Empty;
					optionsConfig.Save();

					//check for updates
					ServiceManager.Get<IUpdater>().CheckForUpdate();
					ServiceManager.Get<IEventBroker>().Publish<EventHandler<RequestAutomaticUpdateEventArgs>>("event://PelvaVio/RequestAutomaticUpdates", this, new RequestAutomaticUpdateEventArgs(), true);

					//if we have unread messages, notify user
					IClientNotificationPoll poll = ServiceManager.Get<IClientNotificationPoll>();
					// Opens the client notification window at startup when unread messages exist.
					if (poll.CountUnread > 0)
						RequestClientNotifyEventArgs.Publish(null);
				}
				catch (Exception ex)
				{
					Logger.Warn(ex);
				}
			}
		}

		private void MainForm_Disposed(object sender, EventArgs e)
		{
			// With notifyIcon null, ShowNotifier returns early for notifications that arrive after
			// disposal.
			notifyIcon = null;
			if (_menuHost != null)
			{
				_menuHost.Dispose();
				_menuHost = null;
			}

			// SystemEvents is static and would keep calling this handler on the disposed form if
			// it were not unhooked.
			SystemEvents.SessionEnding -= SystemEvents_SessionEnding;
		}

		/// <summary>
		/// Called every 1000 ms by the Windows Forms timer on the UI thread. Queue errors are
		/// swallowed so the update-check part still runs on every tick.
		/// </summary>
		void TimerTick(object sender, EventArgs e)
		{
			try
			{
				DoTimerTick();
			}
			catch
			{
			}

			try
			{
				DateTime now = DateTime.Now;
				if(now > _nextUpdateCheck)
				{
					// The next time is set before the check runs, so a failing check waits another
					// day rather than retrying every second.
					_nextUpdateCheck = NextUpdateTime(now);
					ServiceManager.Get<IUpdater>().CheckForUpdate();
					ServiceManager.Get<IEventBroker>().Publish<EventHandler<RequestAutomaticUpdateEventArgs>>("event://PelvaVio/RequestAutomaticUpdates", this, new RequestAutomaticUpdateEventArgs(), true);
				}
			}
			catch (Exception ex)
			{
				Logger.Warn(ex);
			}
		}

		/// <summary>
		/// Example: now is 10 June 15:00, so next is 11 June 15:00, tomorrow is 11 June 00:00 and
		/// soon is 02:00. Adding 0–119 minutes and 0–59 seconds gives a time from 02:00:00 to
		/// 03:59:59 on 11 June.
		/// </summary>
		private static DateTime NextUpdateTime(DateTime now)
		{
			Random rnd = new Random();
			DateTime next = now.AddDays(1.0);
			DateTime tomorrow = new DateTime(next.Year, next.Month, next.Day, 0, 0, 0, DateTimeKind.Local);	// midnight tomorrow
			DateTime soon = tomorrow.AddHours(2.0);		// 2am tomorrow
			next = soon.AddMinutes(rnd.Next(0, 120)).AddSeconds(rnd.Next(0, 60));		// between 2am and 4am on that day
			if(DateTime.Now > next)
				next = next.AddDays(1.0);

			return next;
		}

		/// <summary>
		/// Example: queued Normal items titled "Download" with texts A, B and C become a single
		/// 2000 ms balloon reading A, B and C on separate lines. Merging stops at the first entry
		/// whose title differs.
		/// </summary>
		void DoTimerTick()
		{
			DateTime utcNow = DateTime.UtcNow;
			if(utcNow < _nextNotifyShow || _notifyLog.Count == 0)
				return;

			// Setting the gap before dequeuing keeps the next queued entry waiting at least one
			// more second.
			_nextNotifyShow = utcNow.AddMilliseconds(1000.0);
			int lostLines = 0;
			NotifyInfo info = _notifyLog.Dequeue();
			StringBuilder sb=null;
			while(_notifyLog.Count > 0 && info.Title == _notifyLog.Peek().Title)
			{
				if(sb == null)
				{
					sb = new StringBuilder();
					sb.AppendLine(FirstLine(info.Text));
				}
				info = _notifyLog.Dequeue();
				// Once the text reaches 128 characters, further entries are counted rather than
				// shown.
				if(sb.Length < 128)
					sb.AppendLine(FirstLine(info.Text));
				else
					lostLines++;
			}
			// A single unmerged entry keeps its own click handler. A merged balloon gets none,
			// since no one handler fits every entry.
			if(sb == null)
			{
				_balloonClick = info.Click;
				this.notifyIcon.ShowBalloonTip(1500, info.Title, info.Text, ToolTipIcon.Info);
			}
			else
			{
				if(lostLines > 0)
					sb.AppendFormat("and {0} more.", lostLines);
				_balloonClick = null;
				this.notifyIcon.ShowBalloonTip(2000, info.Title, sb.ToString(), ToolTipIcon.Info);
			}
		}

		/// <summary>
		/// Cuts at the first CR or LF. Because the test is newLine &gt; 0, text that starts with a
		/// newline is returned whole.
		/// </summary>
		private string FirstLine(string text)
		{
			// We don't want to display more than one line in the balloon tip
			int newLine = text.IndexOfAny(Newline);
			return newLine > 0 ? text.Substring(0, newLine) : text;
		}

		/// <summary>
		/// Normal messages show at once only if the one-second gap has passed and nothing is
		/// queued; otherwise they are queued so their order holds. Warning and Error show
		/// immediately and push _nextNotifyShow out by 10 s or 60 s, so queued Normal entries wait
		/// that long.
		/// </summary>
		void ShowNotifier(MainForm mainForm, Style status, string title, string text, EventHandler onClick)
		{
			DateTime utcNow = DateTime.UtcNow;
			try
			{
				if (notifyIcon == null)
					return;

				// Formatting a null text gives an empty string, so FirstLine never sees null.
				text = string.Format("{0}", text);

				switch (status)
				{
				case Style.Normal:
					if(utcNow >= _nextNotifyShow && _notifyLog.Count == 0)
					{
						_balloonClick = onClick;
						_nextNotifyShow = utcNow.AddMilliseconds(1000.0);
						this.notifyIcon.ShowBalloonTip(2000, title, text, ToolTipIcon.Info);
					}
					else
						_notifyLog.Enqueue(new NotifyInfo { Title = title, Text = text, Click = onClick });
					break;
				case Style.Warning:
					_balloonClick = onClick;
					_nextNotifyShow = utcNow.AddMilliseconds(10000.0);
					this.notifyIcon.ShowBalloonTip(10000, title, text, ToolTipIcon.Warning);
					break;
				case Style.Error:
					_balloonClick = onClick;
					_nextNotifyShow = utcNow.AddMilliseconds(60000.0);
					this.notifyIcon.ShowBalloonTip(60000, title, text, ToolTipIcon.Error);
					break;
				}
			}
			catch (Exception ex)
			{
				Logger.Warn(ex);
			}
		}

		[EventSubscription("event://PelvaVio/ConnectionChanged")]
		public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
		{
			// A balloon appears only when the status changes. Because _lastStatus starts as
			// Online, a first Online report shows nothing, while a first Offline report shows a
			// warning.
			if (args.Data.NetworkStatus != _lastStatus)
			{
				_lastStatus = args.Data.NetworkStatus;

				if (args.Data.NetworkStatus == NetworkStatus.Online)
				{
					ShowNotifier(this, Style.Normal, ResourceStrings.NetworkStatusTitle, 
						ResourceStrings.NetworkStatusAvailable, null);
				}
				else
				{
					ShowNotifier(this, Style.Warning, ResourceStrings.NetworkStatusTitle, 
						ResourceStrings.NetworkStatusUnavailable, null);
				}
			}
		}

		[EventSubscription("event://PelvaVio/DisplayStatusMessage")]
		public void OnDisplayStatusMessage(object sender, DisplayStatusMessageEventArgs args)
		{
			// Warning messages skip the one-second queue, because ShowNotifier shows Warning style
			// at once.
			ShowNotifier(this, args.Data.IsWarning ? Style.Warning : Style.Normal, 
				ResourceStrings.StatusTitle, args.Data.Information, null);
		}

		[EventSubscription("event://PelvaVio/DownloadComplete")]
		public void OnDownloadComplete(object sender, DownloadCompleteEventArgs args)
		{
			// Clicking opens the document through args.ViewDocument, but only when this balloon is
			// shown alone rather than merged.
			ShowNotifier(this, Style.Normal, ResourceStrings.DownloadStatusTitle, 
				ResourceStrings.FileDownloadedFormat(Path.GetFileName(args.Data.LocalPath)), args.ViewDocument);
		}


		[EventSubscription("event://PelvaVio/StartComplete")]
		private void OnStartupComplete(object sender, StartupCompleteEventArgs args)
		{
			OptionsConfig config = OptionsConfig.Fetch();
			// Sign-in is requested only when the user is not already signed in and online and
			// RememberMe is set.
			if (ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus != SignInStatus.SignedInAndOnline 
					&& config.RememberMe)
				RequestSignInEventArgs.Publish();

			// Print driver configuration is requested only when already signed in and online.
			if (ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus == SignInStatus.SignedInAndOnline)
			ServiceManager.Instance.Get<IEventBroker>().Publish<RequestPrintDriverConfigurationEventArgs.EventDelegate>(
				"event://PelvaVio/PrintDriverConfiguration", sender, new RequestPrintDriverConfigurationEventArgs(), true, true);
			
		}

		[EventSubscription("event://PelvaVio/ExitRequest")]
		public void OnExitRequest(object sender, ExitRequestEventArgs exitArgs)
		{
			//We have to wait for UI services to shutdown, since they might still be storing data in the cache
			ShutdownRequestEventArgs requestArgs = new ShutdownRequestEventArgs();
			// Subscribers run synchronously, so Cancel reflects all of them once this returns.
			RequestShutdown(this, requestArgs);
			if (requestArgs.Cancel)
				ShowNotifier(this, Style.Warning, requestArgs.MessageTitle, requestArgs.MessageDetail, delegate(object o, EventArgs eventArgs) { });
			else
			{
				ShutdownEventArgs shutArgs = new ShutdownEventArgs();
				// This switches off cross-thread call checking for the whole process before
				// Shutdown is raised.
				Control.CheckForIllegalCrossThreadCalls = false;
				Shutdown(this, shutArgs);
				// canClose must be set before Close runs, or MainForm_FormClosing cancels it.
				// BeginInvoke posts Close to run after this handler returns.
				canClose = true;
				BeginInvoke(new MethodInvoker(Close));
			}
		}

		[EventSubscription("event://PelvaVio/HelpRequest")]
		public void MainForm_OnShowHelp(object sender, RequestHelpEventArgs args)
		{
            // The Uri constructor throws on a missing or malformed HelpUrl setting, and nothing
            // here catches it.
            Uri helpUrl = new Uri(ConfigurationManager.AppSettings["HelpUrl"]);
			ServiceManager.Get<IClientBrowser>().Launch(helpUrl);
		}

		[EventSubscription("event://PelvaVio/BelnoRenWebSiteRequest")]
		public void MainForm_OnShowHelp(object sender, RequestBelnoRenWebSiteEventArgs args)
		{
			SignIntoWeb(false);
		}

		[EventSubscription("event://PelvaVio/BelnoRenSupportSiteRequest")]
		public void MainForm_OnShowHelp(object sender, RequestBelnoRenSupportSiteEventArgs args)
		{
			SignIntoWeb(true);
		}

		/// <summary>
		/// PortalUrl is read outside the try, so a bad value throws. A failure inside the try falls
		/// back to the plain portal URL. The leading slash makes the sign-in path root-relative, so
		/// any path in PortalUrl is replaced rather than extended.
		/// </summary>
		private void SignIntoWeb(bool supportSite)
		{
            Uri helpUrl = new Uri(ConfigurationManager.AppSettings["PortalUrl"]);
			try
			{
				if (!supportSite)
				{
					string signInRelative = ConfigurationManager.AppSettings["SignInRelative"];
					helpUrl = new Uri(helpUrl, string.Format("/{0}?embed=true", signInRelative));
				}
				else if (supportSite)
					helpUrl = new Uri(ConfigurationManager.AppSettings["SupportUrl"]);
			}
			catch
			{
			}
			ServiceManager.Get<IClientBrowser>().Launch(helpUrl);
		}

		[EventSubscription("event://PelvaVio/OptionsRequest")]
		public void MainForm_OnShowOptions(object sender, OptionsRequestEventArgs args)
		{
			// Subscribers supply extra option pages before the options task is built.
			IOptionsDlgItem[] customItems = OptionsDlgItemRequestEventArgs.Publish(sender);

			ChangeOptionsTask task = new ChangeOptionsTask(null, ResourceStrings.OptionsTitle, 
				ResourceStrings.OptionsSubTitle, customItems, 
				OptionsConfig.Fetch());
			task.Spawn();
		}

		[EventSubscription("event://PelvaVio/AboutRequest")]
		public void MainForm_OnShowAbout(object sender, RequestAboutEventArgs args)
		{
			AboutBoxTask task = new AboutBoxTask(null);
			task.Show();
		}

		[EventSubscription("event://PelvaVio/RequestClientNotify")]
		public void MainForm_OnShowClientNotify(object sender, RequestClientNotifyEventArgs args)
		{
			ClientNotifyTask task = new ClientNotifyTask(null);
			task.Spawn();
		}

		[EventSubscription("event://PelvaVio/ClientNotificationsChanged")]
		public void OnClientNotificationsChanged(object sender, ClientNotificationsChangedEventArgs args)
		{
			// The count is stored even when signed out, so SetNetworkStatus can pick the notify
			// icon later.
			UnreadCount = args.TotalUnread;

			// The icon changes here only while signed in and online; otherwise SetNetworkStatus
			// owns it.
			if (SignedInAndConnected)
			{
				if (UnreadCount > 0)
				{
					this.notifyIcon.Icon = ClientArtwork.ico_connection_notify;
				}
				else
				{
					this.notifyIcon.Icon = ClientArtwork.connection_okicon_16;
				}
			}
		}

		/// <summary>
		/// Broker registration happens on Load, so subscribed handlers do not run before then, and
		/// _menuHost stays null until this point.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			//register this form to receive events from the Event Broker.
			ServiceManager.Instance.Get<IEventBroker>().RegisterPublisher(this);
			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);

			this.FormClosing += MainForm_FormClosing;

			notifyIcon.Text = ResourceStrings.NotConnected;

			_menuHost = new MenuHost(this);
			_menuHost.Init();

			notifyIcon.Icon = ClientArtwork.connection_badicon_16;

			ContextMenuStrip menu = _menuHost.ConstructMenu(components);
			// Menu items are enabled again on each opening from the current connection state.
			menu.Opening += PrepareContextMenu;

			notifyIcon.ContextMenuStrip = menu;

			WindowState = FormWindowState.Minimized;
			this.Visible = false;

			SystemEvents.SessionEnding += SystemEvents_SessionEnding;
		}

		private void PrepareContextMenu(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				ConnectionDetails connectionDetails = ServiceManager.Get<IConnectionManager>().ConnectionDetails;
				_menuHost.EnableMenu(connectionDetails.NetworkStatus, connectionDetails.SignInStatus);
			}
			catch (Exception ex)
			{
				Logger.Warn(ex);
			}
		}

		/// <summary>
		/// Follows the same request-then-commit order as OnExitRequest. Setting e.Cancel asks
		/// Windows not to end the session. The handler is unhooked before committing, so Shutdown
		/// is raised only once.
		/// </summary>
		private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
		{
			//We have to wait for UI services to shutdown, since they might still be storing data in the cache
			ShutdownRequestEventArgs requestArgs = new ShutdownRequestEventArgs();
			RequestShutdown(this, requestArgs);
			if(requestArgs.Cancel)
			{
				// Oh. Nevermind.
				ShowNotifier(this, Style.Warning, requestArgs.MessageTitle, requestArgs.MessageDetail, delegate(object o, EventArgs eventArgs) { });
				e.Cancel = true;
			}
			else
			{
				SystemEvents.SessionEnding -= SystemEvents_SessionEnding;

				ShutdownEventArgs shutArgs = new ShutdownEventArgs();
				Control.CheckForIllegalCrossThreadCalls = false;
				Shutdown(this, shutArgs);
				canClose = true;
				BeginInvoke(new MethodInvoker(Close));
			}
		}

		/// <summary>
		/// Blocks every close, whether from the user or the system, until a shutdown path sets
		/// canClose.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!canClose)
				e.Cancel = true;
		}

		#region ISignIn Members

		[EventSubscription("event://PelvaVio/RequestSignIn")]
		private void OnRequestSignIn(object sender, RequestSignInEventArgs args)
		{
			// Each request gets a new SignInHandler, which is given this form as its ISignIn.
			SignInHandler handler = new SignInHandler(this);
			handler.SignIn(sender, args);
		}

		[EventSubscription("event://PelvaVio/InvalidateSession")]
		private void OnRequestInvalidateSession(object sender, InvalidateSessionEventArgs args)
		{
			SignInHandler handler = new SignInHandler(this);
			handler.InvalidateSession(sender,args);
		}

		/// <summary>
		/// IsDisposed is checked because status reports can arrive during shutdown. Offline
		/// overrides any sign-in status. Signed in and online picks the notify or OK icon from
		/// UnreadCount and starts an update check. Any failure clears SignedInAndConnected and is
		/// logged as an error.
		/// </summary>
		public void SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
		{
			try
			{
				if (this.IsDisposed)
					return;

				_menuHost.EnableMenu(status, signIn);

				if (status == NetworkStatus.Offline)
				{
					SignedInAndConnected = false;
					notifyIcon.Icon = ClientArtwork.connection_badicon_16;
					notifyIcon.Text = ResourceStrings.NotConnected;
				}
				else
				{
					if (signIn == SignInStatus.SignedInAndOnline)
					{
						SignedInAndConnected = true;
						if (UnreadCount > 0)
						{
							this.notifyIcon.Icon = ClientArtwork.ico_connection_notify;
						}
						else
						{
							this.notifyIcon.Icon = ClientArtwork.connection_okicon_16;
						}
						notifyIcon.Text = ResourceStrings.SignedIn;

						ServiceManager.Instance.Get<IUpdater>().CheckForUpdate();
					}
					else
					{
						SignedInAndConnected = false;
						notifyIcon.Icon = ClientArtwork.connection_badicon_16;
						notifyIcon.Text = ResourceStrings.NotSignedIn;
					}
				}
			}
			catch (Exception ex)
			{
				SignedInAndConnected = false;
				Logger.Error(ex.Message, ex);
			}
		}

		#endregion

		private string GetIconName(string name)
		{
			// Resolves a file name against the application's base directory.
			return Path.Combine(
				AppDomain.CurrentDomain.SetupInformation.ApplicationBase
				, name);
		}

		private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Double-clicking the tray icon publishes a home-page request.
			RequestBelnoRenHomeEventArgs.Publish(sender);
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the tray icon and the timer. Disposing it removes the icon from the
			// tray. Mono's NotifyIcon(IContainer) does not add the icon to the container, so the
			// icon is disposed itself too (else its finalizer removes it after the display is gone).
			if (disposing && components != null)
				components.Dispose();
			if (disposing && notifyIcon != null)
				notifyIcon.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The timer is enabled at once with a 1000 ms interval, and the icon is visible before
		/// Load runs. The form has zero height and no taskbar entry.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.notifyIcon = new NotifyIcon(this.components);
			this._timer = new Timer(this.components);
			this.SuspendLayout();
			// 
			// notifyIcon
			// 
			this.notifyIcon.Text = "notifyIcon";
			this.notifyIcon.Visible = true;
			this.notifyIcon.MouseDoubleClick += notifyIcon_MouseDoubleClick;
			// 
			// _timer
			// 
			this._timer.Enabled = true;
			this._timer.Interval = 1000;
			this._timer.Tick += TimerTick;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(227, 0);
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.Text = "BelnoRen - Main";
			this.Load += MainForm_Load;
			this.ResumeLayout(false);
		}

		private static readonly ILog Logger = LogManager.GetLogger();

		/// <summary>
		/// Only the shutdown paths set this; until then MainForm_FormClosing cancels every close.
		/// </summary>
		private bool canClose = false;
		/// <summary>
		/// Set only by SetNetworkStatus; OnClientNotificationsChanged reads it to decide whether to
		/// swap icons.
		/// </summary>
		private bool SignedInAndConnected;
		private int UnreadCount = 0;
		private DateTime _nextUpdateCheck;
		private NetworkStatus _lastStatus = NetworkStatus.Online;
		/// <summary>
		/// In UTC, the earliest time the next Normal balloon may show; it starts at construction so
		/// the first message shows at once.
		/// </summary>
		private DateTime _nextNotifyShow = DateTime.UtcNow;
		/// <summary>
		/// Normal notifications waiting for their one-second slot, in arrival order.
		/// </summary>
		private readonly Queue<NotifyInfo> _notifyLog = new Queue<NotifyInfo>();
		/// <summary>
		/// The click action of the balloon currently showing, or null for merged or warning
		/// balloons that were given none.
		/// </summary>
		private EventHandler _balloonClick;
		private static readonly char[] Newline = new char[] { '\r', '\n' };

		/// <summary>
		/// One queued balloon: its title, its full text and an optional click action.
		/// </summary>
		private struct NotifyInfo
		{
			public string Title;
			public string Text;
			public EventHandler Click;
		}
	}
}
