namespace PelvaVio.Client.Common.UI
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings of PelvaVio.Client.Common.UI, read from the embedded
    /// PelvaVio.Client.Common.UI.Resources.resources.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PelvaVio.Client.Common.UI.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Looks up a localized string similar to BelnoRen Home.</summary>
        internal static string TaskpadTitle { get { return ResourceManager.GetString("TaskpadTitle"); } }

        /// <summary>Looks up a localized string similar to Next &gt;.</summary>
        internal static string NextPageLabel { get { return ResourceManager.GetString("NextPageLabel"); } }

        /// <summary>Looks up a localized string similar to Smart WebDrive.</summary>
        internal static string SmartWebDriveText { get { return ResourceManager.GetString("SmartWebDriveText"); } }

        /// <summary>Looks up a localized string similar to BelnoRen is in read-only mode.</summary>
        internal static string ReadOnlyTitle { get { return ResourceManager.GetString("ReadOnlyTitle"); } }

        /// <summary>Looks up a localized string similar to BelnoRen is being maintained. ...</summary>
        internal static string ReadOnlyMessage { get { return ResourceManager.GetString("ReadOnlyMessage"); } }

        /// <summary>"{0}" is still working. Cancel it or wait until it has finished before you exit BelnoRen.</summary>
        internal static string CancelOperationBeforeShutdown(object title)
        {
            return string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("CancelOperationBeforeShutdown"), title);
        }
    }
}
