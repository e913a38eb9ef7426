/*
 * Serves the fixer's user-facing strings from the embedded resources. The resource manager is
 * created on first use and then reused. Each property looks up its string by name every time it is
 * read, using the current UI culture, so a change of that culture takes effect on the next read.
 */
using System.Globalization;
using System.Resources;

namespace VistaQBFix
{
    /// <summary>
    /// The fixer's strings (Resources.resx, embedded as VistaQBFix.Resources).
    /// </summary>
    internal static class Resources
    {
        static ResourceManager _manager;

        static ResourceManager Manager
        {
            get
            {
                // The manager is created lazily on the first string request rather than when the
                // class loads. Later calls reuse the same instance.
                if (_manager == null)
                    _manager = new ResourceManager("VistaQBFix.Resources", typeof(Resources).Assembly);
                return _manager;
            }
        }

        static string Get(string name)
        {
            // The culture is read at call time. A name with no entry in the resources makes
            // GetString return null, and that null is passed on to the caller.
            return Manager.GetString(name, CultureInfo.CurrentUICulture);
        }

        internal static string InitMsg { get { return Get("InitMsg"); } }
        internal static string Title { get { return Get("Title"); } }
        internal static string Cancel { get { return Get("Cancel"); } }
        internal static string Close { get { return Get("Close"); } }
        internal static string ShuttingDown { get { return Get("ShuttingDown"); } }
        internal static string ShutDown { get { return Get("ShutDown"); } }
        internal static string Registering { get { return Get("Registering"); } }
        internal static string Registered { get { return Get("Registered"); } }
        internal static string Unregistering { get { return Get("Unregistering"); } }
        internal static string Unregistered { get { return Get("Unregistered"); } }
        internal static string ClientNotFound { get { return Get("ClientNotFound"); } }
        internal static string RegistrationFailed { get { return Get("RegistrationFailed"); } }
        internal static string CheckingQuickBooks { get { return Get("CheckingQuickBooks"); } }
        internal static string QuickBooksNotFound { get { return Get("QuickBooksNotFound"); } }
        /// <summary>
        /// This is a format string. QB.FixAcl fills it in with the folder path through the status
        /// delegate's arguments.
        /// </summary>
        internal static string FixingFolder { get { return Get("FixingFolder"); } }
        internal static string QuickBooksFixed { get { return Get("QuickBooksFixed"); } }
    }
}
