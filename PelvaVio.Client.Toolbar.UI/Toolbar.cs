/*
 * Shows a narrow tool-window column of image buttons and labels tied to a host and its open data
 * context. The constructor that takes an OpenDatabase captures the host and context. Load then
 * registers the form with the event broker, and Shown builds the ToolbarStateManager, the menu
 * host and the window hook, in that order. Broker events for open, close, options, notifications
 * and shutdown update the shared context, enabled state and background. Custom window messages
 * become context, close and application events. Suspend hands out counted tokens that keep the
 * form disabled until the last one is released, and Clear releases the hook and menu host when the
 * form closes, is disposed or shuts down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Menus;
using PelvaVio.Client.Toolbar.UI.State;
using PelvaVio.Client.Toolbar.UI.Utilities;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Toolbar.UI
{
    class Toolbar : Form, IToolbarWindow, IHaveUserContext
    {
        #region vars
        private IMenuHost _menuHost;
        private ToolbarStateManager _state;
        private Marketplace _marketplace;
        /// <summary>
        /// Set only by the OpenDatabase constructor; the parameterless constructor leaves it null,
        /// which makes SetupHook close the form.
        /// </summary>
        private readonly HostInfo _host;
        /// <summary>
        /// Replaced on OpenDatabase and set to null on DatabaseClosing; WndProc and
        /// CustomAppWindowEvent read it into a local and publish nothing while it is null.
        /// </summary>
        private ContextManagement.Interfaces.IApplicationContext _contextDetails;
        /// <summary>
        /// Starts at None, which PaintMe draws as a red-to-white gradient until EnabledBackground
        /// assigns another value.
        /// </summary>
        private DisabledBar _enabled = DisabledBar.None;
        private ToolTip _tooltips;
        private IContainer components;
        private ImageButton attachButton;
        private ImageButton documentButton;
        private ImageButton stickyNoteButton;
        private ImageButton clientMessagesButton;
        private Label attachLabel;
        private Label docCountLabel;
        private Label stickyLabel;
        private Label clientMessagesLabel;
        private Label signInLabel;
        private Label connectionLabel;
        private Panel panel1;
        private ImageButton signInButton;
        private ImageButton marketplaceButton;
        /// <summary>
        /// Read by PaintMe for the gradient colors and fetched again on every options-changed
        /// event.
        /// </summary>
        private OptionsConfig _config = OptionsConfig.Fetch();
        /// <summary>
        /// Non-null only after QBHook.Create succeeds; HookAquired and GetSyncShutdownMutexName
        /// depend on it, and Clear disposes it.
        /// </summary>
        private QBHook _hook;
        /// <summary>
        /// Non-null while the one-second retry timer is running; reset to null once a hook is
        /// acquired.
        /// </summary>
        private RetryQBHook _retryHook;
        static ILog Logger = LogManager.GetLogger();
        #endregion

        #region props

        public Label ConnectionLabel
        {
            get
            {
                return connectionLabel;
            }
        }

        Control IToolbarWindow.ToControl()
        {
            return this;
        }

        public Marketplace Marketplace
        {
            get { return _marketplace; }
            set { _marketplace = value; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public ImageButton DocumentButton
        {
            get { return documentButton; }
        }

        public ImageButton AttachButton
        {
            get { return attachButton; }
        }

        public ImageButton StickyNoteButton
        {
            get { return stickyNoteButton; }
        }

        public ImageButton SignInButton
        {
            get { return signInButton; }
        }

        public ImageButton MarketplaceButton
        {
            get { return marketplaceButton; }
        }

        public ImageButton ClientMessagesButton
        {
            get { return clientMessagesButton; }
        }

        public string DocCountLabel
        {
            set { docCountLabel.Text = value; }
        }

        public string AttachLabel
        {
            set { attachLabel.Text = value; }
        }

        public string StickyNoteLabel
        {
            set { stickyLabel.Text = value; }
        }

        public string SignInLabel
        {
            set { signInLabel.Text = value; }
        }

        public string ClientMessagesLabel
        {
            set { clientMessagesLabel.Text = value; }
        }

        /// <summary>
        /// All the tooltip setters go through _tooltips, which the parameterless constructor
        /// creates, so they must not be used before construction finishes.
        /// </summary>
        public string DocCountToolTip
        {
            set { _tooltips.SetToolTip(documentButton, value); }
        }

        public string AttachToolTip
        {
            set { _tooltips.SetToolTip(attachButton, value); }
        }

        public string StickyNoteToolTip
        {
            set { _tooltips.SetToolTip(stickyNoteButton, value); }
        }

        public string SignInButtonToolTip
        {
            set { _tooltips.SetToolTip(signInButton, value); }
        }
        public string ClientMessagesButtonToolTip
        {
            set { _tooltips.SetToolTip(clientMessagesButton, value); }
        }

        public string MarketplaceButtonToolTip
        {
            set { _tooltips.SetToolTip(marketplaceButton, value); }
        }

        /// <summary>
        /// Invalidates the form so that the next background paint picks the gradient for the new
        /// value.
        /// </summary>
        public DisabledBar EnabledBackground
        {
            set
            {
                _enabled = value;
                Invalidate();
            }
        }

        #endregion

        /// <summary>
        /// Each call disables the form and shows the wait cursor, and disposing the returned object
        /// undoes it. Nested calls are counted through _currentSuspend, so the form comes back only
        /// when the last token is released.
        /// </summary>
        public IDisposable Suspend()
        {
            return new SuspendedToolbar(this);
        }

        class SuspendedToolbar : IDisposable
        {
            private Toolbar _tb;

            public SuspendedToolbar(Toolbar tb)
            {
                _tb = tb;
                _tb._currentSuspend.Add(this);
                _tb.Cursor = Cursors.WaitCursor;
                _tb.Enabled = false;
            }

            /// <summary>
            /// Re-enabling is posted through BeginInvoke, so it runs later on the form's thread,
            /// whatever thread disposes the token. If BeginInvoke throws, for example because the
            /// handle is gone, the exception is swallowed.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    _tb.BeginInvoke((MethodInvoker)ReEnable);
                }
                catch
                {
                }
            }

            void ReEnable()
            {
                try
                {
                    // Remove returns false if OnCloseDatabase already cleared the list, so such a
                    // token no longer re-enables the form. With two tokens, releasing the first
                    // leaves Count at 1 and the form stays disabled.
                    if (_tb._currentSuspend.Remove(this) && _tb._currentSuspend.Count == 0)
                    {
                        _tb.Cursor = Cursors.Default;
                        _tb.Enabled = true;
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn(e);
                }
            }
        }

        /// <summary>
        /// Live suspension tokens. It is changed by the token code, which is posted to the form's
        /// thread, and by OnCloseDatabase.
        /// </summary>
        readonly List<SuspendedToolbar> _currentSuspend = new List<SuspendedToolbar>();

        public IMenuHost MenuHost { get { return _menuHost; } }
    
        public Toolbar()
        {
            InitializeComponent();

            // components is created here if the form setup left it null, because the tooltip, the
            // retry timer and the menu built in Shown are all registered with it and disposed
            // through it in Dispose.
            if (components == null)
                components = new Container();
            _tooltips = new ToolTip(components);

            // The form starts hidden and is placed by hand at -1000,-1000, so nothing shows on
            // screen until it is moved and shown.
            Visible = false;

            StartPosition = FormStartPosition.Manual;
            this.Left = -1000;
            this.Top = -1000;
        }

        IUserContext IHaveUserContext.Context 
        { 
            get { return _host; } 
        }

        /// <summary>
        /// Runs the delegate at once on the calling thread, with no marshaling. Any exception goes
        /// to the global ExceptionHandling handler instead of reaching the caller.
        /// </summary>
        public void RunOnMyThread(MethodInvoker del)
        {
            try
            {
                del();
            }
            catch (Exception e)
            {
                ExceptionHandling.Instance.OnError(e);
            }
        }

        /// <summary>
        /// With pending true, the attach, document and note buttons get the "pending" tooltip
        /// strings. Load calls this with false.
        /// </summary>
        public void SetToolTip(bool pending)
        {
            AttachToolTip = pending ? Resources.AttachEnablePending : Resources.AttachEnable;
            DocCountToolTip = pending ? Resources.DocumentEnablePending : Resources.DocumentEnable;
            StickyNoteToolTip = pending ? Resources.NoteEnablePending : Resources.NoteEnable;
        }

        public Toolbar(ContextManagement.Interfaces.OpenDatabase open) :
            this()
        {
            // Each button's EnabledChanged and VisibleChanged events refresh its label, so a label
            // is shown only while its button is both visible and enabled. The marketplace button
            // has no label.
            AttachButton.EnabledChanged += AttachButton_EnabledChanged;
            AttachButton.VisibleChanged += AttachButton_EnabledChanged;
            DocumentButton.EnabledChanged += DocumentButton_EnabledChanged;
            DocumentButton.VisibleChanged += DocumentButton_EnabledChanged;
            StickyNoteButton.EnabledChanged += StickyNoteButton_EnabledChanged;
            StickyNoteButton.VisibleChanged += StickyNoteButton_EnabledChanged;
            SignInButton.EnabledChanged += SignInButton_VisibleChanged;
            SignInButton.VisibleChanged += SignInButton_EnabledChanged;
            ClientMessagesButton.EnabledChanged += ClientMessagesButton_VisibleChanged;
            ClientMessagesButton.VisibleChanged += ClientMessagesButton_EnabledChanged;

            _host = open.Host;
            _contextDetails = open.Data;
            // Load and Shown finish the setup. Broker subscription happens on Load, while the
            // state, menu and hook need the form to be shown first.
            Load += Toolbar_Load;
            Shown += Toolbar_Shown;
        }

        public HostInfo Host
        {
            get { return _host; }
        }

        private void SignInButton_VisibleChanged(object sender, EventArgs e)
        {
            signInLabel.Visible = SignInButton.Visible && SignInButton.Enabled;
        }

        private void SignInButton_EnabledChanged(object sender, EventArgs e)
        {
            signInLabel.Visible = SignInButton.Visible && SignInButton.Enabled;
        }

        private void ClientMessagesButton_VisibleChanged(object sender, EventArgs e)
        {
            clientMessagesLabel.Visible = ClientMessagesButton.Visible && ClientMessagesButton.Enabled;
        }

        private void ClientMessagesButton_EnabledChanged(object sender, EventArgs e)
        {
            clientMessagesLabel.Visible = ClientMessagesButton.Visible && ClientMessagesButton.Enabled;
        }

        /// <summary>
        /// Because ShowWithoutActivation returns true, Show here displays the window without taking
        /// focus from the active window.
        /// </summary>
        public void ShowNoActivate()
        {
            Show();
        }

        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]

        private void StickyNoteButton_EnabledChanged(object sender, EventArgs e)
        {
            stickyLabel.Visible = StickyNoteButton.Visible && StickyNoteButton.Enabled;
        }

        private void DocumentButton_EnabledChanged(object sender, EventArgs e)
        {
            docCountLabel.Visible = DocumentButton.Visible && DocumentButton.Enabled;
        }

        private void AttachButton_EnabledChanged(object sender, EventArgs e)
        {
            attachLabel.Visible = AttachButton.Visible && AttachButton.Enabled;
        }

        #region load
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void Toolbar_Load(object sender, EventArgs e)
        {
            SetToolTip(false);
            // From here on the broker delivers the [EventSubscription] methods below. Clear(true)
            // unregisters the form again.
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            SizeChanged += new EventHandler(Toolbar_SizeChanged);
            FormClosing += new FormClosingEventHandler(Toolbar_FormClosing);
            Disposed += new EventHandler(Toolbar_Disposed);
        }
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void Toolbar_Shown(object sender, EventArgs e)
        {
            // The menu entries below dispatch to _state's Attach, ViewDocument and ViewNote, so
            // the state manager must exist before the MenuHost is built. The notification handler
            // also uses it.
            _state = new ToolbarStateManager(this, _contextDetails);

            _menuHost = new MenuHost(_state, new MenuInfo(Resources.AttachDocumentVerb, Resources.AttachDocumentText, "actions", new EventDelgateDispatcher(_state.Attach)),
                                                             new MenuInfo(Resources.ViewDocumentVerb, Resources.ViewDocumentsText, "actions", new EventDelgateDispatcher(_state.ViewDocument)),
                                                             new MenuInfo(Resources.ViewNoteVerb, Resources.ViewNoteText, "actions",new EventDelgateDispatcher(_state.ViewNote)));
            _menuHost.Init();

            _menuHost.SubscribeMouseDown(this);
            // The menu is registered with components, so it is disposed together with the form.
            _menuHost.ConstructMenu(components);
            // The sign-in delegate is taken once from this menu host. Clear later swaps _menuHost
            // for IgnoredMenuHost, but this handler stays bound to the original one.
            SignInButton.Click += _menuHost.CreateDelegate("signin").Invoke;

            // The hook is attached last, after the state and menu exist, because hook success runs
            // OnHookComplete and posts details.
            SetupHook();
        }

        /// <summary>
        /// Copies _host into a local before the null check, and does nothing without a host.
        /// </summary>
        public void PostDetails()
        {
            var host = _host;
            if (host != null)
                host.PostDetails();
        }
        #endregion

        #region subscription handlers

        [EventSubscription("event://PelvaVio/ClientNotificationsChanged")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Event Subscription")]
        public void OnClientNotificationsChanged(object sender, ClientNotificationsChangedEventArgs args)
        {
            _state.ClientNotificationsChanged(sender, args);
        }

        [EventSubscription("event://PelvaVio/Shutdown")]
        public void OnShutdown(object sender, ShutdownEventArgs args)
        {
            Close();
            Clear(false);
        }

        [EventSubscription("event://PelvaVio/QuickBooks/OpenDatabase")]
        public void OnOpenDatabase(object sender, ContextManagement.Interfaces.OpenDatabase open)
        {
            // Reverses the Enabled = false set by OnCloseDatabase, stores the new context, and
            // sends the host's details again.
            Enabled = true;
            _contextDetails = open.Data;
            PostDetails();
        }

        [EventSubscription("event://PelvaVio/QuickBooks/DatabaseClosing")]
        public void OnCloseDatabase(object sender, ContextManagement.Interfaces.CloseDatabase close)
        {
            // Dropping all suspension tokens stops any pending ReEnable from turning the form back
            // on. The form stays disabled until the next OpenDatabase.
            _currentSuspend.Clear();
            _contextDetails = null;
            Enabled = false;
        }

        [EventSubscription("event://PelvaVio/OptionsChangedEventArgs")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Invokes can fail, but do not affect us.")]
        public void OnOptionsChanged(object sender, OptionsChangedEventArgs args)
        {
            _config = OptionsConfig.Fetch();
            try
            {
                // The repaint is posted instead of run directly. If BeginInvoke fails, for example
                // because the window handle does not exist yet, the failure is ignored.
                BeginInvoke((MethodInvoker)Invalidate);
                
            }
            catch
            { }
        }

        #endregion

        private void Toolbar_FormClosing(object sender, FormClosingEventArgs e)
        {
            Logger.Info("Toolbar_FormClosing");
            Clear(true);
        }

        private void Toolbar_Disposed(object sender, EventArgs e)
        {
            Logger.Info("Toolbar_Disposed");
            // Clear may already have run during FormClosing. The null check on _hook stops a
            // second dispose, and the state manager is released only here.
            Clear(true);
            if (_state != null)
            {
                _state.Dispose();
                _state = null;
            }
        }

        private void Toolbar_SizeChanged(object sender, EventArgs e)
        {
            Invalidate(); // gradient colors are relative to height
            Update();
        }

        /// <summary>
        /// The whole background is replaced by the gradient from PaintMe; the base background
        /// painting is not called.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            PaintMe(e.Graphics);
         }

        void PaintMe(Graphics graphics)
        {
            try
            {
                Rectangle area = this.ClientRectangle;
                // A zero-width or zero-height client area, as with a collapsed window, returns
                // before building the brush, which cannot be made from an empty rectangle.
                if (area.Width <= 0 || area.Height <= 0)
                    return;

                Color color1 = Color.Black;
                Color color2 = Color.Black;
                Color p = Color.Black;

                // Enabled uses the "available" colors from the options, None uses fixed red to
                // white, and any other value uses the "disabled" colors from the options.
                if (_enabled == DisabledBar.Enabled)
                {
                    color1 = _config.ToolBarBkGrndWhenAvailableBEGIN;
                    color2 = _config.ToolBarBkGrndWhenAvailableEND;
                    p = SystemColors.ActiveBorder;
                }
                else if (_enabled == DisabledBar.None)
                {
                    color1 = Color.Red;
                    color2 = Color.White;
                    p = SystemColors.InactiveBorder;
                }
                else
                {
                    color1 = _config.ToolBarBkGrndWhenDisabledBEGIN;
                    color2 = _config.ToolBarBkGrndWhenDisabledEND;
                    p = SystemColors.InactiveBorder;
                }

                // ForwardDiagonal runs from the top-left to the bottom-right corner, so both
                // height and width change how the colors spread. Errors are logged and not
                // rethrown, so a failed paint does not stop the form.
                using (LinearGradientBrush b = new LinearGradientBrush(area, color1, color2, LinearGradientMode.ForwardDiagonal))
                    graphics.FillRectangle(b, area);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Can run several times (FormClosing, Disposed, shutdown, hook failure). Each call
        /// publishes ContextClosingEventArgs for _host, and unsubscribe controls whether the form
        /// also leaves the broker.
        /// </summary>
        void Clear(bool unsubscribe)
        {
            ContextClosingEventArgs.Publish(this, _host);
            if (unsubscribe)
                ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);

            if (_hook != null)
            {
                _hook.Dispose();
                _hook = null;
            }

            if (_menuHost != null)
            {
                _menuHost.Dispose();
                // The menu host is replaced with the shared IgnoredMenuHost instead of null, so
                // the MenuHost property never returns null after a clear.
                _menuHost = IgnoredMenuHost.Instance;
            }
        }

        /// <summary>
        /// Two custom message numbers are handled here only when WParam repeats the message number.
        /// Those messages are consumed and never reach base.WndProc, even when the host or context
        /// is missing; every other message goes to the base.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 7013)
            {
                IntPtr result = m.WParam;
                if ((int)result == 7013)
                {
                    // Reading the context into a local once keeps the null check and the publish
                    // on the same value, even if an event handler changes the field.
                    var details = _contextDetails;
                    if (_host != null && details != null)
                        new ContextManagement.Interfaces.CurrentAppContextChange(_host, details).Publish();
                    return;
                }
            }

            if (m.Msg == 7008)
            {
                IntPtr result = m.WParam;
                if ((int)result == 7008)
                {
                    var details = _contextDetails;
                    if (_host == null || details == null)
                        return;

                    IntPtr msgId = m.LParam;
                    int id = (int)msgId;

                    // LParam 7011 publishes a CloseEvent for the current context details. Any
                    // other LParam is passed on to the inform dispatcher, wrapped in a
                    // CustomAppWindowEvent.
                    if (id == 7011)
                    {
                        new ContextManagement.Interfaces.CloseEvent(details.CreateDetails(_host)).Publish(_host);
                        return;
                    }

                    ServiceManager.Get<ContextManagement.Interfaces.IInformDispatcher>().InformApplicationEvent(_host, new CustomAppWindowEvent(this, (int)m.LParam));
                    return;
                }
            }

            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Holds the message id from LParam and resolves host and context only when Publish is
        /// called, so a context cleared in the meantime means nothing is published.
        /// </summary>
        class CustomAppWindowEvent : IApplicationEvent
        {
            private readonly Toolbar _toolbar;
            private readonly int _messageId;

            public CustomAppWindowEvent(Toolbar tb, int msg)
            {
                _toolbar = tb;
                _messageId = msg;
            }

            public void Publish(HostInfo hostInfo)
            {
                // Publishes to the toolbar's own host, not to the hostInfo argument.
                HostInfo info = _toolbar._host;
                ContextManagement.Interfaces.IApplicationContext context = _toolbar._contextDetails;

                if (info == null || context == null)
                    return;

                ContextManagement.Interfaces.IApplicationContextDetails details = context.CreateDetails(info);

                // Maps the message id to an item identifier: 7005 to home, 7007 to company
                // snapshot, 7009 to report center, and any other id to the none identifier. For
                // example, an LParam of 7009 publishes a CustomApplicationEvent for the report
                // center.
                switch (_messageId)
                {
                    case 7005:
                        new ContextManagement.Interfaces.CustomApplicationEvent(details,
                            ContextManagement.Interfaces.ItemObjectIdentifier.HomeIdentifier(details)).Publish(info);
                        break;
                    case 7007:
                        new ContextManagement.Interfaces.CustomApplicationEvent(details,
                            ContextManagement.Interfaces.ItemObjectIdentifier.CompanySnapshotIdentifier(details)).Publish(info);
                        break;
                    case 7009:
                        new ContextManagement.Interfaces.CustomApplicationEvent(details,
                            ContextManagement.Interfaces.ItemObjectIdentifier.ReportCenterIdentifier(details)).Publish(info);
                        break;
                    default:
                        new ContextManagement.Interfaces.CustomApplicationEvent(details,
                            ContextManagement.Interfaces.ItemObjectIdentifier.NoneItemIdentifier(details)).Publish(info);
                        break;
                }
            }
        }

        /// <summary>
        /// Lays out a 56-pixel-wide column: attach, document and note buttons with labels at
        /// 100-pixel steps, then bottom-anchored marketplace, sign-in and hidden client-messages
        /// controls, with the connection label in a panel docked at the bottom. Sign-in and client
        /// messages share the same position.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.connectionLabel = new System.Windows.Forms.Label();
            this.attachButton = new PelvaVio.Client.Common.UI.Controls.ImageButton();
            this.documentButton = new PelvaVio.Client.Common.UI.Controls.ImageButton();
            this.stickyNoteButton = new PelvaVio.Client.Common.UI.Controls.ImageButton();
            this.clientMessagesButton = new PelvaVio.Client.Common.UI.Controls.ImageButton();
            this.attachLabel = new System.Windows.Forms.Label();
            this.docCountLabel = new System.Windows.Forms.Label();
            this.stickyLabel = new System.Windows.Forms.Label();
            this.clientMessagesLabel = new System.Windows.Forms.Label();
            this.signInLabel = new System.Windows.Forms.Label();
            this.signInButton = new PelvaVio.Client.Common.UI.Controls.ImageButton();
            this.marketplaceButton = new PelvaVio.Client.Common.UI.Controls.ImageButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.connectionLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 467);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(56, 18);
            this.panel1.TabIndex = 6;
            // 
            // connectionLabel
            // 
            this.connectionLabel.AutoSize = true;
            this.connectionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F);
            this.connectionLabel.Location = new System.Drawing.Point(3, 0);
            this.connectionLabel.Name = "connectionLabel";
            this.connectionLabel.Size = new System.Drawing.Size(51, 9);
            this.connectionLabel.TabIndex = 9;
            this.connectionLabel.TabStop = true;
            this.connectionLabel.Text = "Disconnected";
            // 
            // attachButton
            // 
            this.attachButton.BackColor = System.Drawing.Color.Transparent;
            this.attachButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.attachButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.attachButton.Location = new System.Drawing.Point(5, 30);
            this.attachButton.Name = "attachButton";
            this.attachButton.Size = new System.Drawing.Size(48, 48);
            this.attachButton.TabIndex = 0;
            this.attachButton.TabStop = false;
            // 
            // documentButton
            // 
            this.documentButton.BackColor = System.Drawing.Color.Transparent;
            this.documentButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.documentButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.documentButton.Location = new System.Drawing.Point(5, 130);
            this.documentButton.Name = "documentButton";
            this.documentButton.Size = new System.Drawing.Size(48, 48);
            this.documentButton.TabIndex = 1;
            this.documentButton.TabStop = false;
            // 
            // stickyNoteButton
            // 
            this.stickyNoteButton.BackColor = System.Drawing.Color.Transparent;
            this.stickyNoteButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.stickyNoteButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.stickyNoteButton.Location = new System.Drawing.Point(5, 230);
            this.stickyNoteButton.Name = "stickyNoteButton";
            this.stickyNoteButton.Size = new System.Drawing.Size(48, 48);
            this.stickyNoteButton.TabIndex = 2;
            this.stickyNoteButton.TabStop = false;
            // 
            // attachLabel
            // 
            this.attachLabel.BackColor = System.Drawing.Color.Transparent;
            this.attachLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.attachLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.attachLabel.Location = new System.Drawing.Point(0, 80);
            this.attachLabel.Name = "attachLabel";
            this.attachLabel.Size = new System.Drawing.Size(56, 30);
            this.attachLabel.TabIndex = 3;
            this.attachLabel.Text = "Attach";
            this.attachLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // docCountLabel
            // 
            this.docCountLabel.BackColor = System.Drawing.Color.Transparent;
            this.docCountLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.docCountLabel.Location = new System.Drawing.Point(0, 180);
            this.docCountLabel.Name = "docCountLabel";
            this.docCountLabel.Size = new System.Drawing.Size(56, 30);
            this.docCountLabel.TabIndex = 4;
            this.docCountLabel.Text = "5";
            this.docCountLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // stickyLabel
            // 
            this.stickyLabel.BackColor = System.Drawing.Color.Transparent;
            this.stickyLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.stickyLabel.Location = new System.Drawing.Point(0, 280);
            this.stickyLabel.Name = "stickyLabel";
            this.stickyLabel.Size = new System.Drawing.Size(56, 30);
            this.stickyLabel.TabIndex = 5;
            this.stickyLabel.Text = "note";
            this.stickyLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // marketplaceButton
            // 
            this.marketplaceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.marketplaceButton.BackColor = System.Drawing.Color.Transparent;
            this.marketplaceButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.marketplaceButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.marketplaceButton.Location = new System.Drawing.Point(5, 310);
            this.marketplaceButton.Name = "marketplaceButton";
            this.marketplaceButton.Size = new System.Drawing.Size(48, 48);
            this.marketplaceButton.TabIndex = 7;
            this.marketplaceButton.TabStop = false;
            // 
            // signInButton
            // 
            this.signInButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.signInButton.BackColor = System.Drawing.Color.Transparent;
            this.signInButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.signInButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.signInButton.Location = new System.Drawing.Point(5, 410);
            this.signInButton.Name = "signInButton";
            this.signInButton.Size = new System.Drawing.Size(48, 48);
            this.signInButton.TabIndex = 7;
            this.signInButton.TabStop = false;
            // 
            // signInLabel
            // 
            this.signInLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.signInLabel.BackColor = System.Drawing.Color.Transparent;
            this.signInLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.signInLabel.Location = new System.Drawing.Point(0, 460);
            this.signInLabel.Name = "signInLabel";
            this.signInLabel.Size = new System.Drawing.Size(56, 30);
            this.signInLabel.TabIndex = 5;
            this.signInLabel.Text = "Sign in";
            this.signInLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // clientMessagesButton
            // 
            this.clientMessagesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.clientMessagesButton.BackColor = System.Drawing.Color.Transparent;
            this.clientMessagesButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.clientMessagesButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.clientMessagesButton.Location = new System.Drawing.Point(5, 410);
            this.clientMessagesButton.Name = "clientMessagesButton";
            this.clientMessagesButton.Size = new System.Drawing.Size(48, 48);
            this.clientMessagesButton.TabIndex = 7;
            this.clientMessagesButton.TabStop = false;
            this.clientMessagesButton.Visible = false;
            // 
            // clientMessagesLabel
            // 
            this.clientMessagesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.clientMessagesLabel.BackColor = System.Drawing.Color.Transparent;
            this.clientMessagesLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.clientMessagesLabel.Location = new System.Drawing.Point(0, 460);
            this.clientMessagesLabel.Name = "clientMessagesLabel";
            this.clientMessagesLabel.Size = new System.Drawing.Size(56, 30);
            this.clientMessagesLabel.TabIndex = 5;
            this.clientMessagesLabel.Text = "0";
            this.clientMessagesLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.clientMessagesLabel.Visible = false;
            // 
            // Toolbar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(56, 485);
            this.ControlBox = false;
            this.Controls.Add(this.marketplaceButton);
            this.Controls.Add(this.signInButton);
            this.Controls.Add(this.signInLabel);
            this.Controls.Add(this.clientMessagesButton);
            this.Controls.Add(this.clientMessagesLabel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.stickyLabel);
            this.Controls.Add(this.docCountLabel);
            this.Controls.Add(this.attachLabel);
            this.Controls.Add(this.stickyNoteButton);
            this.Controls.Add(this.documentButton);
            this.Controls.Add(this.attachButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(58, 9999);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(58, 50);
            this.Name = "Toolbar";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// True once a hook is stored, whether it came from SetupHook's direct attempts or from the
        /// retry timer.
        /// </summary>
        public bool HookAquired
        {
            get
            {
                return null != _hook;
            }
        }

        /// <summary>
        /// gets the name of the mutex for sending responding to the client shutdown event.
        /// </summary>
        public bool GetSyncShutdownMutexName(out string mtxName)
        {
            // Returns true only when a hook exists and reports a non-null mutex name. Otherwise
            // mtxName is null.
            if (_hook != null)
            {
                mtxName = _hook.MutexName;
                return mtxName != null;
            }
            mtxName = null;
            return false;
        }

        /// <summary>
        /// Tries to create the hook up to five times on the form's thread, then falls back to a
        /// timer. If there is no host, or an attempt throws, the error is reported, the form is
        /// cleared and it closes.
        /// </summary>
        void SetupHook()
        {
            try
            {
                var info = _host;
                if (info == null)
                {
                    Clear(false);
                    Close();
                    return;
                }

                // --count runs 4, 3, 2, 1, so the loop makes at most four attempts with a 500 ms
                // sleep after each failure (about two seconds in total). A success ends the loop
                // early.
                int count = 5;
                while (--count > 0 && !QBHook.Create(this, info, out _hook))
                    Thread.Sleep(500);

                // If the loop did not get a hook, one fifth attempt runs. If that also fails, a
                // single RetryQBHook is started, because the null check stops a second timer.
                if (!HookAquired && !QBHook.Create(this, info, out _hook))
                {
                    if(_retryHook == null)
                        _retryHook = new RetryQBHook(info, this);
                }
                else
                {
                    OnHookComplete();
                }
            }
            catch (Exception e)
            {
                PelvaVio.Core.ExceptionHandling.Instance.OnError(Resources.CouldNotDockInQuickbooks, e);
                Clear(false);
                Close();
            }
        }

        /// <summary>
        /// Keeps retrying hook creation once per second on a WinForms timer, so the attempts run on
        /// the form's thread and do not block it between ticks.
        /// </summary>
        class RetryQBHook
        {
            readonly HostInfo _host;
            readonly Toolbar _parent;
            readonly System.Windows.Forms.Timer _timer;

            public RetryQBHook(HostInfo host, Toolbar owner)
            {
                _host = host;
                _parent = owner;
                // The timer is added to the form's components, so disposing the form also disposes
                // a timer that is still running.
                _timer = new System.Windows.Forms.Timer(_parent.components);
                _timer.Site = _parent.Site;
                _timer.Interval = 1000;
                _timer.Tick += OnTimer;
                _timer.Enabled = true;
            }

            private void OnTimer(object sender,EventArgs args)
            {
                try
                {
                    lock (this)
                    {
                        if (_host == null)
                        {
                            _parent.Clear(false);
                            _parent.Close();
                            return;
                        }

                        QBHook hook;
                        // A new attempt is made only while no hook is held. On success the hook is
                        // stored on the form before OnHookComplete runs, because OnHookComplete
                        // checks HookAquired.
                        if (!_parent.HookAquired && QBHook.Create(_parent, _host, out hook))
                        {
                            _parent._hook = hook;
                            _parent.OnHookComplete();
                        }

                        // Once a hook exists, the timer stops and is disposed and the form's
                        // reference is cleared, so SetupHook could start a new retry later.
                        if (_parent.HookAquired)
                        {
                            _parent._retryHook = null;
                            _timer.Enabled = false;
                            _timer.Dispose();
                        }
                    }
                }
                catch (Exception e)
                {
                    PelvaVio.Core.ExceptionHandling.Instance.OnError(Resources.CouldNotDockInQuickbooks, e);
                    _parent.Clear(false);
                    _parent.Close();
                }
            }
        }

        /// <summary>
        /// Does nothing without a hook. Otherwise it notifies the host and then posts PostDetails
        /// through the message queue, so the details are sent after the current call returns.
        /// </summary>
        public void OnHookComplete()
        {
            if (!HookAquired)
                return;

            var host = _host;
            if (null != host)
                host.OnHookComplete();

            BeginInvoke((MethodInvoker)PostDetails);
        }

        /// <summary>
        /// The interface's FormClosing, Invalidate, Visible, Disposing and IsDisposed members pass
        /// straight through to the Form's own members.
        /// </summary>
        event FormClosingEventHandler IToolbarWindow.FormClosing
        {
            add { FormClosing += value; }
            remove { FormClosing -= value; }
        }

        void IToolbarWindow.Invalidate()
        {
            Invalidate();
        }

        bool IToolbarWindow.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        bool IToolbarWindow.Disposing
        {
            get { return Disposing; }
        }

        bool IToolbarWindow.IsDisposed
        {
            get { return IsDisposed; }
        }
    }
}
