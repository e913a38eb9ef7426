/*
 * Holds the string keys that identify menu items, along with one display text read from the
 * resources. Root is the default parent key in MenuInfo, so items built without a parent land on
 * the top level. Public constants can be used outside this assembly, while internal ones stay
 * inside it.
 */
namespace PelvaVio.Client.Common.UI.Menus
{
    /// <summary>
    /// This class is used to refer to menu items.
    /// </summary>
    public class Menus
    {
        public const string Actions = "actions";
        internal const string FixAndRegisterBelnoRen = "fixandregisterbelnoren";
        internal const string Options = "options";
        internal const string Shoebox = "shoebox";
        internal const string GettingStarted = "gettingstarted";
        public const string SignIn = "signin";
        internal const string SignOut = "signout";
        public const string MapSmartWebDrive = "mapwebdrive";
        public const string CloseSmartWebDrive = "closewebdrive";
        public const string OpenSmartWebDrive = "openwebdrive";
        public const string BelnoRenHome = "home";
        internal const string ShowClientView = "showclientview";
        internal const string BelnoRenWebSite = "belnorenwebsite";
        internal const string BelnoRenSupport = "belnorensupport";
        internal const string CheckForUpdates = "checkforupdates";
        internal const string FujitsuIntegration = "fujitsuintegration";
        internal const string CanonIntegration = "canonintegration";
        internal const string Help = "help";
        internal const string Notifications = "notify";
        internal const string About = "about";
        internal const string Backup = "backup";
        public const string ImportClients = "importclients";
        internal const string Restore = "restore";
        internal const string ShowPendingTransfers = "showpendingtransfers";
        internal const string Root = "root";
        public const string Exit = "exit";
        public const string QBReport = "qbreport";
        public const string PrintDriverConfiguration = "printdriverconfiguration";

        /// <summary>
        /// The value is looked up in the Resources class on every read, unlike the compile-time
        /// constants above.
        /// </summary>
        public static string SmartWebDriveText
        {
            get { return Resources.SmartWebDriveText; }
        }
    }
}
