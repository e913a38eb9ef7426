namespace PelvaVio.Client.Misc.UI
{
    using System;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings of PelvaVio.Client.Misc.UI, read from the embedded
    /// PelvaVio.Client.Misc.UI.Resources.resources. Format strings are exposed as methods.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PelvaVio.Client.Misc.UI.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        private static string Format(string name, params object[] args)
        {
            return String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString(name), args);
        }

        /// <summary>Looks up a localized string similar to Misc.</summary>
        internal static string TabMisc { get { return ResourceManager.GetString("TabMisc"); } }

        /// <summary>Looks up a localized string similar to Preferences.</summary>
        internal static string TabPreferences { get { return ResourceManager.GetString("TabPreferences"); } }

        /// <summary>Looks up a localized string similar to Extensions.</summary>
        internal static string TabExtensions { get { return ResourceManager.GetString("TabExtensions"); } }

        /// <summary>Looks up a localized string similar to Confirmations.</summary>
        internal static string SecMisc { get { return ResourceManager.GetString("SecMisc"); } }

        /// <summary>Looks up a localized string similar to Toolbar.</summary>
        internal static string SecToolbar { get { return ResourceManager.GetString("SecToolbar"); } }

        /// <summary>Looks up a localized string similar to Product Extensions.</summary>
        internal static string SecProductExtensions { get { return ResourceManager.GetString("SecProductExtensions"); } }

        /// <summary>Looks up a localized string similar to Notifications.</summary>
        internal static string NotifyTitle { get { return ResourceManager.GetString("NotifyTitle"); } }

        /// <summary>Looks up a localized string similar to Messages from BelnoRen.</summary>
        internal static string NotifySubTitle { get { return ResourceManager.GetString("NotifySubTitle"); } }

        /// <summary>Looks up a localized string similar to Mark as urgent.</summary>
        internal static string MarkUrgent { get { return ResourceManager.GetString("MarkUrgent"); } }

        /// <summary>Looks up a localized string similar to {0} - BelnoRen.</summary>
        internal static string MakeDlgTitle(string title) { return Format("MakeDlgTitle", title); }

        /// <summary>Looks up a localized string similar to Last modified {0:g} by {1}.</summary>
        internal static string LastModified(DateTime when, string who) { return Format("LastModified", when, who); }

        /// <summary>Looks up a localized string similar to Unable to save the note: {0}.</summary>
        internal static string UnableToSaveNote(string message) { return Format("UnableToSaveNote", message); }

        /// <summary>Looks up a localized string similar to &amp;Send.</summary>
        internal static string ErrorSendBtnText { get { return ResourceManager.GetString("ErrorSendBtnText"); } }

        /// <summary>Looks up a localized string similar to The support request could not be sent ({1}). It was saved as {0} and will be sent later.</summary>
        internal static string SupportReqFailed(string file, string message) { return Format("SupportReqFailed", file, message); }

        /// <summary>Looks up a localized string similar to Credits.</summary>
        internal static string CreditsTitle { get { return ResourceManager.GetString("CreditsTitle"); } }

        /// <summary>Looks up a localized string similar to Third-party software used by BelnoRen.</summary>
        internal static string AboutSubTitle { get { return ResourceManager.GetString("AboutSubTitle"); } }
    }
}
