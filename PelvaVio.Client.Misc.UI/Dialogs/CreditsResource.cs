namespace PelvaVio.Client.Misc.UI.Dialogs
{
    using System.Resources;

    /// <summary>
    /// The credits text (RTF), read from the embedded PelvaVio.Client.Misc.UI.Dialogs.CreditsResource.resources.
    /// </summary>
    internal static class CreditsResource
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PelvaVio.Client.Misc.UI.Dialogs.CreditsResource", typeof(CreditsResource).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Looks up the RTF text listing the third-party software used by the program.</summary>
        internal static string CreditsInfo { get { return ResourceManager.GetString("CreditsInfo"); } }
    }
}
