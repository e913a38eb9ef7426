using System;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.Common.UI.Taskpad
{
    /// <summary>
    /// The launch pad of BelnoRen Home: which buttons stand on its two sides, with the menus or
    /// web pages they open. Fetch builds the view once and keeps it; refresh builds it anew
    /// (the portal address comes from the PortalUrl setting).
    /// </summary>
    public static class TaskpadHomeView
    {
        private static readonly object _lock = new object();
        private static TaskpadView _view;

        public static TaskpadView Fetch(bool refresh)
        {
            lock (_lock)
            {
                if (_view == null || refresh)
                    _view = Build();
                return _view;
            }
        }

        /// <summary>The e-mail (user name) of the signed-in user; null when nobody is signed in.</summary>
        public static string CurrentUserEmail
        {
            get
            {
                IConnectionManager connection = ServiceManager.Get<IConnectionManager>();
                return connection.ConnectionDetails.SignInStatus == SignInStatus.SignedIn ? connection.CurrentUser : null;
            }
        }

        private static TaskpadView Build()
        {
            string portal = ServiceManager.Get<PelvaVio.Core.Configuration.IConfigurationManager>().GetAppProperty("PortalUrl");

            TaskpadSide left = new TaskpadSide(
                new TaskpadGroup("Client View", "Open your clients and their documents.", "menu://showclientview", TaskpadIcons.connected_desktop_48),
                new TaskpadGroup("Import Clients", "Bring your clients in from your tax or accounting program.", "menu://importclients", TaskpadIcons.import_48),
                new TaskpadGroup("Getting Started", "Set up the folder templates of your engagements.", "menu://gettingstarted", TaskpadIcons.Template_48),
                new TaskpadGroup("Transfers", "See the uploads and downloads in progress.", "menu://showpendingtransfers", TaskpadIcons.transfer_48));

            TaskpadSide right = new TaskpadSide(
                new TaskpadGroup("Notifications", "Read the messages BelnoRen sent you.", "menu://notify", TaskpadIcons.notify_48),
                new TaskpadGroup("Web Portal", "Open BelnoRen in your web browser.", string.IsNullOrEmpty(portal) ? null : portal, TaskpadIcons.webportal_48),
                new TaskpadGroup("Options", "Change your BelnoRen settings.", "menu://options", TaskpadIcons.options_48),
                new TaskpadGroup("Help", "Help and support.", "menu://help", TaskpadIcons.help_48,
                    new TaskpadItem("BelnoRen Support", "Ask BelnoRen support for help.", "menu://belnorensupport"),
                    new TaskpadItem("Check for Updates", "Look for a newer BelnoRen.", "menu://checkforupdates"),
                    new TaskpadItem("About", null, "menu://about")));

            return new TaskpadView(left, right, null);
        }
    }
}
