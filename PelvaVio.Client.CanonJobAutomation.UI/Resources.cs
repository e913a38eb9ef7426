namespace PelvaVio.Client.CanonJobAutomation.UI
{
    /// <summary>
    /// The registration messages of the Canon job automation (Resources.resx).
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("PelvaVio.Client.CanonJobAutomation.UI.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>Looks up a localized string similar to Could not read the scanner's jobs: {0}</summary>
        internal static string FailedToLoadSetting(object arg0)
        {
            return string.Format(ResourceManager.GetString("FailedToLoadSetting"), arg0);
        }

        /// <summary>Looks up a localized string similar to The jobs could not be registered: {0}</summary>
        internal static string FailedWithUnknownError(object arg0)
        {
            return string.Format(ResourceManager.GetString("FailedWithUnknownError"), arg0);
        }

        /// <summary>Looks up a localized string similar to The scanner has no room for two more jobs.</summary>
        internal static string FailedWithMaxLimitReached
        {
            get { return ResourceManager.GetString("FailedWithMaxLimitReached"); }
        }

        /// <summary>Looks up a localized string similar to The BelnoRen jobs were registered.</summary>
        internal static string RegistrationSuccessful
        {
            get { return ResourceManager.GetString("RegistrationSuccessful"); }
        }
    }
}
