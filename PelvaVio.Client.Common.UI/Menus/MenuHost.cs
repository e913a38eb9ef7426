/*
 * Builds and drives the application's context menu from a table of named items. Init fills the
 * table once and sets each item's state from the current connection. The table keeps both a
 * case-insensitive name lookup and the order items were added. ConstructMenu turns the table into
 * a ContextMenuStrip, nesting items under their Parent. Enable, SetText and ShowMenu change items
 * by name; EnableMenu and menu-opening subscribers use them. Call Init before ConstructMenu, since
 * only Init fills the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.UI.Menus
{
    /// <summary>
    /// The application menu (tray icon, launch pad, toolbar): the standard items under the keys of
    /// Menus plus the extra items the owner passes. Each item dispatches its event through the
    /// broker. Before the menu opens it is offered to the plug-ins (MenuOpeningEvent) so they can
    /// show, hide, enable or rename items; sign-in state changes enable the items that need a
    /// signed-in session.
    /// </summary>
    public class MenuHost : IMenuHost
    {
        private readonly ISignIn _owner;
        private readonly MenuInfo[] _extra;
        /// <summary>
        /// Name lookup, ignoring case, used by every by-name call; a later Add with an equal name
        /// replaces the earlier entry here.
        /// </summary>
        private readonly Dictionary<string, MenuInfo> _menus = new Dictionary<string, MenuInfo>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Items in the order they were added, which is also the order they take on the menu.
        /// </summary>
        private readonly List<MenuInfo> _order = new List<MenuInfo>();
        private SignInHandler _signInHandler;
        /// <summary>
        /// The strip from the last ConstructMenu call; SubscribeMouseDown's handler shows it and
        /// Dispose releases it.
        /// </summary>
        private ContextMenuStrip _strip;

        /// <summary>Items that need a signed-in session and a network.</summary>
        private static readonly string[] SignedInOnly =
        {
            Menus.SignOut, Menus.ShowClientView, Menus.Shoebox, Menus.Notifications, Menus.ImportClients,
            Menus.MapSmartWebDrive, Menus.OpenSmartWebDrive, Menus.CloseSmartWebDrive, Menus.ShowPendingTransfers
        };

        public MenuHost(ISignIn owner, params MenuInfo[] extra)
        {
            _owner = owner;
            // A null params array becomes empty, so Init's loop needs no check.
            _extra = extra ?? new MenuInfo[0];
        }

        public void Init()
        {
            // Runs only once: a second call finds the table filled and returns, so no item is
            // added twice.
            if (_menus.Count > 0)
                return;
            // The owner hears the sign-in state changes and passes them on to EnableMenu.
            _signInHandler = new SignInHandler((ISignIn)_owner ?? this);

            Add(new MenuInfo(Menus.BelnoRenHome, "BelnoRen &Home", SeparatorInfo.None, ClientArtwork.home_16, RequestBelnoRenHomeEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.ShowClientView, "&Client View", ShowClientViewEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.Shoebox, "&Inbox", RequestViewInboxEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.SignIn, "&Sign In", SeparatorInfo.Before, ClientArtwork.signin_16, new EventDelgateDispatcher(_signInHandler.SignIn)));
            Add(new MenuInfo(Menus.SignOut, "Sign &Out", new EventDelgateDispatcher(SignOut)));
            Add(new MenuInfo(Menus.Actions, "&Actions", SeparatorInfo.Before));
            Add(new MenuInfo(Menus.ImportClients, "&Import Clients", Menus.Actions, RequestImportClientsEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.GettingStarted, "&Getting Started", Menus.Actions, GettingStartedEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.ShowPendingTransfers, "Pending &Transfers", Menus.Actions, RequestDownloadManagerEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.QBReport, "QuickBooks &Report", Menus.Actions, RequestQbReportEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.FujitsuIntegration, "Fujitsu ScanSnap", Menus.Actions, RequestFujitsuIntegrationEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.CanonIntegration, "Canon Scanner", Menus.Actions, RequestCanonIntegrationEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.PrintDriverConfiguration, "Print Driver", Menus.Actions, RequestPrintDriverConfigurationEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.MapSmartWebDrive, "Map " + Menus.SmartWebDriveText, SeparatorInfo.Before, RequestBelnoRenWebDriveEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.OpenSmartWebDrive, "Open " + Menus.SmartWebDriveText, RequestOpenWebDriveEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.CloseSmartWebDrive, "Close " + Menus.SmartWebDriveText, RequestCloseBelnoRenWebDriveEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.Notifications, "&Notifications", SeparatorInfo.Before, RequestClientNotifyEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.Options, "O&ptions...", OptionsRequestEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.CheckForUpdates, "Check for &Updates", CheckForUpdatesEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.FixAndRegisterBelnoRen, "&Repair BelnoRen", RequestFixAndRegisterBelnoRenEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.BelnoRenWebSite, "BelnoRen &Web Site", SeparatorInfo.Before, RequestBelnoRenWebSiteEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.BelnoRenSupport, "BelnoRen &Support", RequestBelnoRenSupportSiteEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.Help, "&Help", RequestHelpEventArgs.Dispatcher));
            Add(new MenuInfo(Menus.About, "&About", RequestAboutEventArgs.Dispatcher));
            // The owner's extra items go after About and before Exit, which keeps Exit last.
            foreach (MenuInfo extra in _extra)
                Add(extra);
            Add(new MenuInfo(Menus.Exit, "E&xit", SeparatorInfo.Before, ExitRequestEventArgs.Dispatcher));

            // Sets the starting state from the connection as it is now, before any change is
            // reported.
            ConnectionDetails cd = ServiceManager.Get<IConnectionManager>().ConnectionDetails;
            EnableMenu(cd.NetworkStatus, cd.SignInStatus);
        }

        private void Add(MenuInfo info)
        {
            _menus[info.Name] = info;
            _order.Add(info);
        }

        private void SignOut(object sender, EventArgs e)
        {
            ServiceManager.Get<IConnectionManager>().SignOff();
        }

        public bool TryGetMenu(string name, out MenuInfo info)
        {
            // A null name looks up the empty string, because the dictionary throws on a null key.
            return _menus.TryGetValue(name ?? string.Empty, out info);
        }

        public ContextMenuStrip ConstructMenu(IContainer container)
        {
            MenuStructure root = new MenuStructure();
            Dictionary<string, MenuStructure> nodes = new Dictionary<string, MenuStructure>(StringComparer.OrdinalIgnoreCase);
            // Every item gets a node first, hidden ones too, so a child finds its parent whatever
            // order they were added in.
            foreach (MenuInfo info in _order)
                nodes[info.Name] = new MenuStructure(info);
            foreach (MenuInfo info in _order)
            {
                // Items not meant for the menu keep their node but are attached nowhere.
                if (!info.ShowOnMenu)
                    continue;
                MenuStructure parent;
                // An item whose Parent names no item goes to the top level; Import Clients names
                // Actions and so lands under it.
                if (!nodes.TryGetValue(info.Parent, out parent))
                    parent = root;
                parent.AddToEnd(nodes[info.Name]);
            }

            _strip = container == null ? new ContextMenuStrip() : new ContextMenuStrip(container);
            _strip.Items.AddRange(root.Children);
            // Runs on every opening, so subscribers adjust the items just before the user sees
            // them. An exception from them is logged instead of escaping the handler.
            _strip.Opening += delegate
            {
                try
                {
                    MenuOpeningEvent.Publish(this, new UpdateMenuEvent(this));
                }
                catch (Exception ex)
                {
                    PelvaVio.Core.Log.LogManager.GetLogger().Error(ex);
                }
            };
            return _strip;
        }

        public EventHandler CreateDelegate(string name)
        {
            // The item is looked up at click time, so Enabled counts as it is then. An unknown
            // name or an item without a dispatcher does nothing.
            return delegate(object sender, EventArgs args)
            {
                MenuInfo info;
                if (TryGetMenu(name, out info) && info.Enabled && info.Dispatcher != null)
                    info.Dispatcher.Dispatch(sender, args);
            };
        }

        /// <summary>
        /// Unknown names are ignored, here and in SetText and ShowMenu.
        /// </summary>
        public void Enable(string name, bool enabled)
        {
            MenuInfo info;
            if (TryGetMenu(name, out info))
                info.Enabled = enabled;
        }

        public void SetText(string name, string text)
        {
            MenuInfo info;
            if (TryGetMenu(name, out info))
                info.Text = text;
        }

        public void ShowMenu(string name, bool show)
        {
            MenuInfo info;
            if (TryGetMenu(name, out info))
                info.Visible = show;
        }

        /// <summary>
        /// Signed in but offline: Sign In is hidden and Sign Out is shown, yet disabled, because it
        /// is in SignedInOnly; every other SignedInOnly item is disabled too. While signing in,
        /// Sign In stays visible but disabled and Sign Out is hidden.
        /// </summary>
        public void EnableMenu(NetworkStatus status, SignInStatus signIn)
        {
            bool signedIn = signIn == SignInStatus.SignedIn;
            bool online = status == NetworkStatus.Available;
            ShowMenu(Menus.SignIn, !signedIn);
            Enable(Menus.SignIn, signIn != SignInStatus.SigningIn);
            ShowMenu(Menus.SignOut, signedIn);
            foreach (string name in SignedInOnly)
                Enable(name, signedIn && online);
        }

        void ISignIn.SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
        {
            EnableMenu(status, signIn);
        }

        public void SubscribeMouseDown(Control control)
        {
            control.MouseDown += delegate(object sender, MouseEventArgs e)
            {
                // Before ConstructMenu there is no strip, so a right click does nothing.
                // Afterwards the latest strip opens at the click point, in the control's
                // coordinates.
                if (e.Button == MouseButtons.Right && _strip != null)
                    _strip.Show(control, e.Location);
            };
        }

        /// <summary>
        /// Fields are cleared after disposing, so a second Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_signInHandler != null)
                _signInHandler.Dispose();
            _signInHandler = null;
            if (_strip != null)
                _strip.Dispose();
            _strip = null;
        }
    }
}
