/*
 * Builds the launch-pad window. It has a masthead with the logo, sign-in and sign-out links and
 * the signed-in user's email, a warning strip, and two columns of buttons built from a fetched
 * home view. LinkControl binds each link's URI in one of two ways: web schemes open through a
 * UrlVisitor, and the "menu" scheme uses a MenuStateCoordinator that copies the named host menus'
 * visible and enabled state onto the control and forwards clicks to them. The constructor must
 * call InitializeComponent before it touches the panels, and it must create the MenuHost before
 * any LinkControl call. A five-second timer publishes a menu-update event, and the form stays
 * registered with the event broker from construction until OnClosed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Common.UI.Menus;
using PelvaVio.Client.Common.UI.Utilities;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Common.UI.Taskpad
{
	public class TaskpadForm : DialogBox, ISignIn
	{
        public TaskpadForm( BelnoRenHomeDlg.Context ctx ) : this()
        {
        }

        /// <summary>
        /// Ties one control to a set of menus. The control is visible if any menu is visible,
        /// enabled if any menu is enabled, and its click goes to the first menu that is both.
        /// Example: menu A is visible but disabled and menu B is visible and enabled, so the
        /// control is visible and enabled and a click runs B's dispatcher.
        /// </summary>
        private class MenuStateCoordinator
		{
			private readonly MenuInfo[] _menus;
            private readonly Control _ctrl;
			public MenuStateCoordinator(Control ctrl, params MenuInfo[] menus)
			{
				_menus = menus; _ctrl = ctrl;
                // Subscribing keeps the control in step with later menu changes, and the state is
                // also applied once here. An empty menu array skips the loop, so the control keeps
                // its current Visible and Enabled values.
                foreach (MenuInfo m in menus)
                {
                    m.EnabledChanged += EnabledChanged;
                    m.VisibleChanged += VisibleChanged;
                    _ctrl.Visible = this.IsVisible;
                    _ctrl.Enabled = this.IsEnabled;
                }
			}

            public void PollEnabled() {
            }

			private void VisibleChanged(object sender, EventArgs e) {
                // Any exception from updating the control is swallowed so that it does not reach
                // the menu that raised the change.
                try
                {
                    _ctrl.Visible = IsVisible;
                }
                catch { }
            }

			private void EnabledChanged(object sender, EventArgs e) {
                try
                {
                    _ctrl.Enabled = IsEnabled;
                }
                catch { }
            }

			public void Dispatch(object sender, EventArgs e) {
                try
                {
                    // Menus are tried in array order, which LinkControl builds as the URI host
                    // first and then the path segments. Only the first menu that is both visible
                    // and enabled gets the click.
                    foreach (MenuInfo m in _menus)
                    {
                        if (m.Visible && m.Enabled)
                        {
                            m.Dispatcher.Dispatch(sender, e);
                            break;
                        }
                    }
				}
                catch (Exception ex) {
                    // Failures inside a dispatcher are logged rather than thrown out of the
                    // control's Click handler.
                    LogManager.GetLogger().Error(ex);
                }
			}
			/// <summary>
			/// True when at least one menu is visible. An empty array gives false.
			/// </summary>
			private bool IsVisible
			{
				get {
					foreach (MenuInfo m in _menus) { if (m.Visible) return true; }
					return false;
				}
			}
			private bool IsEnabled
			{
                get
                {
					foreach (MenuInfo m in _menus) { if (m.Enabled) return true; }
					return false;
				}
			}
		}
		
		/// <summary>
		/// Docked at the bottom of the dialog body. SetWarning shows it only when there is a
		/// message.
		/// </summary>
		private readonly Label _warning;
		private readonly MenuHost _menuHost;
		/// <summary>
		/// Read from the "PortalUrl" configuration property. It is used as the logo's tooltip text
		/// and click target.
		/// </summary>
		private readonly string _my;
		private readonly string _help;

		/// <summary>
		/// Shared by the logo, the warning strip, the buttons and their item links.
		/// </summary>
		private readonly ToolTip _tips = new ToolTip();
		/// <summary>
		/// Created inside components, so Dispose releases it along with them.
		/// </summary>
		private readonly Timer _timer;

		private IContainer components;
		private Panel _panelLeft;
		private Panel _panelRight;
		private Panel _panelTop;
		private Panel _panelTopMessage;
		private Panel _logoTop;

		/// <summary>
		/// Uses no dialog header and a Close footer, with a fresh Panel passed to the base dialog.
		/// </summary>
		public TaskpadForm() : base(DialogHeaderStyle.None, DialogFooterStyle.Close,new Panel())
		{
			components = new System.ComponentModel.Container();
			// Creates the panels that the rest of the constructor sizes and fills, so it must come
			// first.
			InitializeComponent();

			// Menu links look up their menus through this host, so it must exist before the first
			// LinkControl call below.
			_menuHost = new PelvaVio.Client.Common.UI.Menus.MenuHost(this);
            _menuHost.Init();

			// The base dialog's button panel is undocked, taken out of the tab order and placed
			// above the visible area at y = -100.
			DialogButtonPanel.TabStop = false;
			DialogButtonPanel.Dock = DockStyle.None;
			DialogButtonPanel.Location = new Point(0, -100);

			TitleText = Resources.TaskpadTitle;
			SetWindowTitle(Resources.TaskpadTitle);
			Icon = ClientArtwork.ico_home;

			TopMost = false;
			ShowInTaskbar = true;
			MinimizeBox = true;

			MinimumSize = new Size(900, 650);
			
			
			var cfg = ServiceManager.Get<PelvaVio.Core.Configuration.IConfigurationManager>();
			_my = cfg.GetAppProperty("PortalUrl");
			_help = cfg.GetAppProperty("HelpUrl");

			// Tooltips wait 3 seconds before appearing and stay up for 10 seconds.
			_tips.InitialDelay = 3000;
			_tips.AutomaticDelay = 3000;
			_tips.AutoPopDelay = 10000;

			Image topImage = ClientArtwork.logo;
			Image topBackground = ClientArtwork.masthead_bkg;

			// The masthead takes the logo's height and tiles the background image behind it, and
			// the logo panel takes the logo's width.
			_panelTop.Height = topImage.Height;
            _panelTop.BackgroundImage = topBackground;
            _panelTop.BackgroundImageLayout = ImageLayout.Tile;
			_logoTop.Width = topImage.Width;

            _logoTop.BackgroundImage = topImage;

            _tips.SetToolTip(_logoTop, "Visit " + _my);
            _logoTop.Click += new UrlVisitor(_my);
			_logoTop.Cursor = Cursors.Hand;

			HighlightLink signOutLink = new HighlightLink();

            // The white message panel under the masthead holds the SignInTaskLink.
            var signInLinkControl = _panelTopMessage;

			signOutLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			signOutLink.BackColor = Color.Transparent;
			signOutLink.LinkColor = signOutLink.HighlightColor = Color.White;
			signOutLink.Text = "Sign out";
			signOutLink.TextAlign = ContentAlignment.TopRight;
			signOutLink.Size = new Size(60, 20);
			// Anchored at the masthead's bottom-right corner. With an 820 by 100 masthead, the 60
			// by 20 link sits at (760, 80).
			signOutLink.Location = new Point(_panelTop.Width - signOutLink.Size.Width, _panelTop.Height - signOutLink.Size.Height);
			signOutLink.Font = new Font(signOutLink.Font.FontFamily, 14, GraphicsUnit.Pixel);
            signOutLink.Padding = new Padding(0);
            // The sign-out and sign-in links share one position, and each takes its visibility
            // from its own menu through MenuStateCoordinator.
            LinkControl(signOutLink, new Uri("menu://signout"));


            SignInTaskLink signInLinkMessage = new SignInTaskLink();
            LinkControl(signInLinkMessage, new Uri("menu://signin"));
            signInLinkControl.Controls.Add(signInLinkMessage);
            

			_panelTop.Controls.Add(signOutLink);

			HighlightLink signInLink = new HighlightLink();

			signInLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			signInLink.BackColor = Color.Transparent;
			signInLink.LinkColor = signInLink.HighlightColor = Color.White;
			signInLink.Text = "Sign in";
			signInLink.TextAlign = ContentAlignment.TopRight;
			signInLink.Size = new Size(60, 20);
			// Placed using the sign-out link's size, which matches this link's own 60 by 20.
			signInLink.Location = new Point(_panelTop.Width - signOutLink.Size.Width, _panelTop.Height - signOutLink.Size.Height);
			signInLink.Font = new Font(signInLink.Font.FontFamily, 14, GraphicsUnit.Pixel);
            signInLink.Padding = new Padding(0);
            LinkControl(signInLink, new Uri("menu://signin"));

			_panelTop.Controls.Add(signInLink);

            loggedInUserEmail.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            loggedInUserEmail.BackColor = Color.Transparent;
            loggedInUserEmail.ForeColor = Color.White;
            loggedInUserEmail.Text = string.Empty;
            loggedInUserEmail.TextAlign = ContentAlignment.TopRight;
            loggedInUserEmail.Size = new Size(400, 20);
            // Right-aligned to end 5 pixels left of the sign-out link. With an 820-wide masthead,
            // x = 820 − 60 − 400 − 5 = 355.
            loggedInUserEmail.Location = new Point(_panelTop.Width - signOutLink.Size.Width-loggedInUserEmail.Size.Width-5, _panelTop.Height - loggedInUserEmail.Size.Height);
            loggedInUserEmail.Font = new Font(loggedInUserEmail.Font.FontFamily, 14, GraphicsUnit.Pixel);
            loggedInUserEmail.Padding = new Padding(0);

            // Sets the text and visibility before the label is added to the masthead.
            HandleUserEmailDisplayStatus();
            _panelTop.Controls.Add(loggedInUserEmail);

			_warning = new Label();
			_warning.BackColor = SystemColors.Info;
			_warning.ForeColor = SystemColors.InfoText;
			_warning.TextAlign = ContentAlignment.MiddleLeft;
			_warning.Dock = DockStyle.Bottom;
			_warning.AutoSize = false;
			_warning.AutoEllipsis = true;
			_warning.Height = 40;
			_warning.Padding = new Padding(5, 2, 5, 2);
			_warning.Visible = false;

			DialogBody.Controls.Add(_warning);
			// Index 0 puts the strip first in the body's child order.
			DialogBody.Controls.SetChildIndex(_warning, 0);

			_panelRight.Padding =
			_panelLeft.Padding = new Padding(5, 5, 5, 5);

			// Runs after the masthead is built. It fills both columns and may show a warning.
			CreateContent();
            _timer = new Timer(components);
            _timer.Interval = 5000;
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Enabled = true;
            _timer.Start();
            // Registration lets OnLaunchpadButtonsChanged receive broker events. OnClosed undoes
            // it.
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
		}

        void _timer_Tick(object sender, EventArgs e)
        {
            try {
                // The event carries the MenuHost. Publishing failures are ignored, so the timer
                // keeps ticking.
                MenuOpeningEvent.Publish(this, new UpdateMenuEvent(_menuHost));
            }
            catch {
            }

        }

        /// <summary>
        /// Fetches the home view, builds the button controls for each side, replaces both panels'
        /// contents, shows the view's message, and then sets menu state from the current
        /// connection. On any exception it logs and shows the exception text in the warning strip.
        /// An exception raised before the Clear calls leaves the panels unchanged.
        /// </summary>
        private void CreateContent()
        {
            try
            {
                TaskpadImageMap map = new TaskpadImageMap();
                TaskpadView view = TaskpadHomeView.Fetch(false);

                Control[] left = GetView(map, view.Left);
                Control[] right = GetView(map, view.Right);

                _panelLeft.Controls.Clear();
                _panelLeft.Controls.AddRange(left);

                _panelRight.Controls.Clear();
                _panelRight.Controls.AddRange(right);

                SetWarning(view.Message);
                ConnectionDetails cd = ServiceManager.Get<IConnectionManager>().ConnectionDetails;
                _menuHost.EnableMenu(cd.NetworkStatus, cd.SignInStatus);
            }
            catch (Exception oX)
            {
                // We can't use error box because it's activated in the parent, and the
                // parent is this form, hidden until it loads completely

                Logger.Error(oX);
                SetWarning(oX.Message);
            }
        }

        /// <summary>
        /// After recording the feature, each button is first made visible and then hidden if
        /// DisabledTaskpadButtons rejects its title. Menu state is then refreshed.
        /// FocusForFocusIssue is posted with BeginInvoke, so it runs after the current message has
        /// been handled.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            PelvaVio.Client.Common.Interfaces.FeatureTracking.CreateShowLaunchPad().OnSuccess();

            foreach (Control ctrl in this._panelLeft.Controls)
            {
                if (!ctrl.Visible)
                {
                    ctrl.Visible = true;
                }
                // Each child is treated as a TaskpadButton, which is the only control type GetView
                // adds to these panels.
                if(!ServiceManager.Get<DisabledTaskpadButtons>().CheckIfEnabled((ctrl as TaskpadButton).Title))
                {
                    ctrl.Visible = false;
                }
            }

            foreach (Control ctrl in this._panelRight.Controls)
            {
                if (!ctrl.Visible)
                {
                    ctrl.Visible = true;
                }
                if (!ServiceManager.Get<DisabledTaskpadButtons>().CheckIfEnabled((ctrl as TaskpadButton).Title))
                {
                    ctrl.Visible = false;
                }
            }


                {
                    ConnectionDetails cd = ServiceManager.Get<IConnectionManager>().ConnectionDetails;
                    _menuHost.EnableMenu(cd.NetworkStatus, cd.SignInStatus);
                    this.BeginInvoke(new MethodInvoker(FocusForFocusIssue));
                }
		}

        /// <summary>
        /// Runs when the broker raises this topic. Unlike OnShown, it sets visibility in both
        /// directions, so a button that becomes enabled again reappears.
        /// </summary>
        [EventSubscription("event://PelvaVio/LaunchpadButtonsChanged")]
        public void OnLaunchpadButtonsChanged(object sender, EventArgs args)
        {
            foreach (Control ctrl in this._panelLeft.Controls)
            {
                if (!ServiceManager.Get<DisabledTaskpadButtons>().CheckIfEnabled((ctrl as TaskpadButton).Title))
                {
                    ctrl.Visible = false;
                }
                else
                {
                     ctrl.Visible = true;
                }
            }

            foreach (Control ctrl in this._panelRight.Controls)
            {
                if (!ServiceManager.Get<DisabledTaskpadButtons>().CheckIfEnabled((ctrl as TaskpadButton).Title))
                {
                    ctrl.Visible = false;
                }
                else
                {
                    ctrl.Visible = true;
                }
            }
        }

        /// <summary>
        /// Raises a window titled "Access Confirmation", but only when its process name contains
        /// "PelvaVio". NOACTIVATE leaves focus where it is. All errors are swallowed, because a
        /// missing window or an exited process must not affect the launch pad.
        /// </summary>
        private void FocusForFocusIssue()
        {
            try{
                IntPtr accessWindow = Win32.FindWindow("Access Confirmation");

                if (IntPtr.Zero != accessWindow)
                {
                    
                    IntPtr progId = IntPtr.Zero;
                    // The owning process id comes back through the pointer-sized ref argument and
                    // is converted to int for Process lookup.
                    Win32.GetWindowThreadProcessId(accessWindow, ref progId);

                    var proc = Process.GetProcessById(progId.ToInt32());
                    if (proc.ProcessName.IndexOf("PelvaVio", StringComparison.OrdinalIgnoreCase) >= 0)
                    {                        
                        // The window goes into the topmost band only if this form is itself
                        // TopMost. Otherwise it moves to the top of the normal band.
                        Win32.SetWindowPos(accessWindow, TopMost ? Win32.HWND_TOPMOST : Win32.HWND_TOP, 0, 0, 0, 0, Win32.SWP.NOSIZE | Win32.SWP.NOMOVE | Win32.SWP.NOACTIVATE | Win32.SWP.NOSENDCHANGING);
                    }                    
                }
            }catch { }
        }

		/// <summary>
		/// A null or empty message hides the strip. The tooltip repeats the text because the label
		/// cuts long text with an ellipsis.
		/// </summary>
		private void SetWarning(string message)
		{
			_warning.Text = message ?? string.Empty;
			_tips.SetToolTip(_warning, _warning.Text);
			_warning.Visible = !string.IsNullOrEmpty(message);
		}

        private void HandleUserEmailDisplayStatus()
        {
            ConnectionDetails cd = ServiceManager.Get<IConnectionManager>().ConnectionDetails;
            try
            {
              // If reading the email throws, the label keeps its previous text.
              loggedInUserEmail.Text = TaskpadHomeView.CurrentUserEmail??string.Empty;
            }
            catch{
            }
            // The label is shown only for SignedIn, whatever text it holds.
            loggedInUserEmail.Visible = cd.SignInStatus == SignInStatus.SignedIn;
        }

		/// <summary>
		/// Connection changes update both the menu state and the email display.
		/// </summary>
		void ISignIn.SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
		{
			_menuHost.EnableMenu(status, signIn);
            HandleUserEmailDisplayStatus();
		}

		
		/// <summary>
		/// Added after Dispatch on every menu-bound control, and multicast handlers run in
		/// subscription order. The menu state is therefore recomputed after the menu action has
		/// run.
		/// </summary>
		private void MenuClicked(Object sender, EventArgs e)
		{
			ConnectionDetails cd = ServiceManager.Get<IConnectionManager>().ConnectionDetails;
			_menuHost.EnableMenu(cd.NetworkStatus, cd.SignInStatus);
		}

		protected override void OnClosed(EventArgs e)
		{
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
			base.OnClosed(e);
		}

		/// <summary>
		/// A group becomes a TaskpadButton only if it passes IsValid and its icon maps to an image.
		/// A group URI wires a click on the button itself and sets HasClickEvent. Each valid item
		/// becomes a link, hidden when its scheme is unsupported. Only buttons reporting IsValid
		/// are kept, and the list is reversed before it is returned: groups A, B, C yield [C, B,
		/// A].
		/// </summary>
		private Control[] GetView(TaskpadImageMap images, TaskpadSide panel)
		{
			List<Control> collection = new List<Control>();

			string title, description;
			Uri uri; TaskpadIcons icon;

			foreach (TaskpadGroup g in panel.Groups)
			{
				if (g.IsValid(out title, out description, out uri, out icon))
				{
					Image image;
					if (images.TryGetImage(icon, out image))
					{
						TaskpadButton but = new TaskpadButton(_tips, image, title, description);
						if (uri != null && LinkControl(but, uri))
						{
							but.HasClickEvent = true;
						}
						foreach (TaskpadItem i in g.Items)
						{
							if (i.IsValid(out title, out uri))
							{
								Control link = but.AddLink(title);
								if (!string.IsNullOrEmpty(i.Description))
								{
									_tips.SetToolTip(link, i.Description);
								}
								if (!LinkControl(link, uri))
								{
									link.Visible = false;
								}
							}
						}
						if (but.IsValid)
						{
							collection.Add(but);
						}
					}
				}
			}
			
			collection.Reverse();
			return collection.ToArray();
		}

		/// <summary>
		/// Returns true for handled schemes and false otherwise, and GetView hides a link when it
		/// gets false.
		/// </summary>
		private bool LinkControl(Control ctrl, Uri link)
		{
			switch (link.Scheme)
			{
				case "menu":
					MenuInfo info;
					List<MenuInfo> menus = new List<MenuInfo>();
					if (_menuHost.TryGetMenu(link.Host, out info))
						menus.Add(info);
					for (int i = 1; i < link.Segments.Length; i++)
					{
						if (_menuHost.TryGetMenu(link.Segments[i], out info))
							menus.Add(info);
					}
					
					MenuStateCoordinator visitor = new MenuStateCoordinator(ctrl, menus.ToArray());
					// A "menu" link whose names match no menu still returns true, but it gets no
					// click handlers.
					if (menus.Count > 0)
					{
						ctrl.Click += visitor.Dispatch;
						ctrl.Click += MenuClicked;
					}
					return true;
				case "http":
				case "https":
				case "mailto":
				case "ftp":
					// Web and mail schemes open the absolute URI through a UrlVisitor.
					ctrl.Click += new UrlVisitor(link.AbsoluteUri);
					return true;
				default:
					break;
			}
			return false;
		}
		/// <summary>
		/// Disposing components also releases the timer created inside it.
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
		/// The left panel docks right inside Panel1 and the right panel docks left inside Panel2,
		/// so the two columns meet at the fixed 410-pixel splitter.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskpadForm));
			System.Windows.Forms.SplitContainer splitContainer1 =new System.Windows.Forms.SplitContainer();

			this._panelLeft = new System.Windows.Forms.Panel();
			this._panelRight = new System.Windows.Forms.Panel();
			this._panelTop = new System.Windows.Forms.Panel();
			this._panelTopMessage = new System.Windows.Forms.Panel();
			this._logoTop = new System.Windows.Forms.Panel();
			this.DialogBody.SuspendLayout();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			this._panelLeft.SuspendLayout();
			this._panelRight.SuspendLayout();
			this._panelTop.SuspendLayout();
			this._panelTopMessage.SuspendLayout();
			this.SuspendLayout();
			// 
			// DialogBody
			// 
			this.DialogBody.Controls.Add(splitContainer1);
			this.DialogBody.Controls.Add(this._panelTopMessage);
            this.DialogBody.Controls.Add(this._panelTop);
			this.DialogBody.Padding = new System.Windows.Forms.Padding(0);
			this.DialogBody.Size = new System.Drawing.Size(820, 428);
			// 
			// splitContainer1
			// 
			splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			splitContainer1.IsSplitterFixed = true;
			splitContainer1.Location = new System.Drawing.Point(0, 100);
			splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			splitContainer1.Panel1.Controls.Add(this._panelLeft);
			splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(5);
			// 
			// splitContainer1.Panel2
			// 
			splitContainer1.Panel2.Controls.Add(this._panelRight);
			splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(5);
			splitContainer1.Size = new System.Drawing.Size(820, 328);
			splitContainer1.SplitterDistance = 410;
			splitContainer1.SplitterWidth = 1;
			splitContainer1.TabIndex = 0;
			splitContainer1.TabStop = false;
			// 
			// _panelLeft
			// 
			this._panelLeft.Dock = System.Windows.Forms.DockStyle.Right;
			this._panelLeft.Location = new System.Drawing.Point(55, 5);
			this._panelLeft.Name = "_panelLeft";
			this._panelLeft.Size = new System.Drawing.Size(400, 318);
			this._panelLeft.TabIndex = 0;
			// 
			// _panelRight
			// 
			this._panelRight.Dock = System.Windows.Forms.DockStyle.Left;
			this._panelRight.Location = new System.Drawing.Point(5, 5);
			this._panelRight.Name = "_panelRight";
			this._panelRight.Size = new System.Drawing.Size(400, 318);
			this._panelRight.TabIndex = 0;
			// 
			// _panelTop
			// 
			this._panelTop.Controls.Add(this._logoTop);
			this._panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this._panelTop.Location = new System.Drawing.Point(0, 0);
			this._panelTop.Name = "_panelTop";
			this._panelTop.Size = new System.Drawing.Size(820, 100);
			this._panelTop.TabIndex = 1;
			// 
			// _panelTopMessage
			// 
			this._panelTopMessage.Dock = System.Windows.Forms.DockStyle.Top;
			this._panelTopMessage.Location = new System.Drawing.Point(0, 0);
			this._panelTopMessage.Name = "_panelTopMessage";
			this._panelTopMessage.Size = new System.Drawing.Size(820, 36);
			this._panelTopMessage.TabStop = false;
			this._panelTopMessage.BackColor = System.Drawing.SystemColors.Window;
			// 
			// _logoTop
			// 
			this._logoTop.Dock = System.Windows.Forms.DockStyle.Left;
			this._logoTop.Location = new System.Drawing.Point(0, 0);
			this._logoTop.Name = "_logoTop";
			this._logoTop.Size = new System.Drawing.Size(483, 100);
			this._logoTop.TabIndex = 0;
			// 
			// TaskpadForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(820, 520);
			this.Name = "TaskpadForm";
			this.DialogBody.ResumeLayout(false);
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel2.ResumeLayout(false);
			splitContainer1.ResumeLayout(false);
			this._panelLeft.ResumeLayout(false);
			this._panelRight.ResumeLayout(false);
			this._panelTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}
        /// <summary>
        /// Initialized with the field, so it exists before the constructor body styles it.
        /// </summary>
        private FancyLabel loggedInUserEmail = new FancyLabel();
		#endregion

	}
}
