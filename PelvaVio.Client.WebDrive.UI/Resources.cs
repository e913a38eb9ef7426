namespace PelvaVio.Client.WebDrive.UI.Dialog
{
    using System.Resources;

    /// <summary>
    /// The strings of PelvaVio.Client.WebDrive.UI.Dialog, read from the embedded
    /// PelvaVio.Client.WebDrive.UI.Dialog.Resources.resources.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PelvaVio.Client.WebDrive.UI.Dialog.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Looks up a localized string similar to Map BelnoRen Drive.</summary>
        internal static string CreateWebDriveTitle { get { return ResourceManager.GetString("CreateWebDriveTitle"); } }

        /// <summary>Looks up a localized string similar to Connect a drive letter to your BelnoRen documents.</summary>
        internal static string CreateWebDriveSubTitle { get { return ResourceManager.GetString("CreateWebDriveSubTitle"); } }
    }
}
