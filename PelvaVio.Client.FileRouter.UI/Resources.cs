namespace PelvaVio.Client.FileRouter.UI
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings of PelvaVio.Client.FileRouter.UI, read from the embedded
    /// PelvaVio.Client.FileRouter.UI.Resources.resources.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PelvaVio.Client.FileRouter.UI.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Looks up a localized string similar to Upload Document</summary>
        internal static string DialogTitle { get { return ResourceManager.GetString("DialogTitle"); } }

        /// <summary>Looks up a localized string similar to Choose the client and engagement, tag the document and upload it to BelnoRen.</summary>
        internal static string DialogSubTitle { get { return ResourceManager.GetString("DialogSubTitle"); } }

        /// <summary>Looks up a localized string similar to The document could not be attached in QuickBooks. Open the QuickBooks transaction with the BelnoRen toolbar and try again, or choose another destination.</summary>
        internal static string FailedToAttachQuickBooks { get { return ResourceManager.GetString("FailedToAttachQuickBooks"); } }

        /// <summary>Looks up a localized string similar to Attach to QuickBooks</summary>
        internal static string FailedToAttachTitle { get { return ResourceManager.GetString("FailedToAttachTitle"); } }

        /// <summary>Looks up a localized string similar to ConnectedDesktop</summary>
        internal static string RouteDC_Action { get { return ResourceManager.GetString("RouteDC_Action"); } }

        /// <summary>Looks up a localized string similar to Attach to client {0}, folder {1}.</summary>
        internal static string RouteDC_Description_ClientFolder { get { return ResourceManager.GetString("RouteDC_Description_ClientFolder"); } }

        /// <summary>Looks up a localized string similar to Attach to client {0}.</summary>
        internal static string RouteDC_Description_ClientNoFolder { get { return ResourceManager.GetString("RouteDC_Description_ClientNoFolder"); } }

        /// <summary>Looks up a localized string similar to Attach to the selected client</summary>
        internal static string RouteDC_Link { get { return ResourceManager.GetString("RouteDC_Link"); } }

        /// <summary>Looks up a localized string similar to The document is uploaded to the client selected in BelnoRen.</summary>
        internal static string RouteDC_SubTitle { get { return ResourceManager.GetString("RouteDC_SubTitle"); } }

        /// <summary>Looks up a localized string similar to QuickBooks</summary>
        internal static string RouteDefault_Action { get { return ResourceManager.GetString("RouteDefault_Action"); } }

        /// <summary>Looks up a localized string similar to Attach the document to the open QuickBooks transaction.</summary>
        internal static string RouteDefault_Description { get { return ResourceManager.GetString("RouteDefault_Description"); } }

        /// <summary>Looks up a localized string similar to Attach to QuickBooks</summary>
        internal static string RouteDefault_Link { get { return ResourceManager.GetString("RouteDefault_Link"); } }

        /// <summary>Looks up a localized string similar to Inbox</summary>
        internal static string RouteInbox_Action { get { return ResourceManager.GetString("RouteInbox_Action"); } }

        /// <summary>Looks up a localized string similar to Upload the document to your BelnoRen Inbox.</summary>
        internal static string RouteInbox_Description { get { return ResourceManager.GetString("RouteInbox_Description"); } }

        /// <summary>Looks up a localized string similar to Upload to my Inbox</summary>
        internal static string RouteInbox_Link { get { return ResourceManager.GetString("RouteInbox_Link"); } }

        /// <summary>Looks up a localized string similar to ScanWindow</summary>
        internal static string RouteScan_Action { get { return ResourceManager.GetString("RouteScan_Action"); } }

        /// <summary>Looks up a localized string similar to Attach in the Scan window</summary>
        internal static string RouteScan_Link { get { return ResourceManager.GetString("RouteScan_Link"); } }

        /// <summary>Looks up a localized string similar to TagDocument</summary>
        internal static string RouteTagDoc_Action { get { return ResourceManager.GetString("RouteTagDoc_Action"); } }

        /// <summary>Looks up a localized string similar to Choose the client and engagement, tag the document and upload it.</summary>
        internal static string RouteTagDoc_Description { get { return ResourceManager.GetString("RouteTagDoc_Description"); } }

        /// <summary>Looks up a localized string similar to Tag and upload</summary>
        internal static string RouteTagDoc_Link { get { return ResourceManager.GetString("RouteTagDoc_Link"); } }

        /// <summary>Looks up a localized string similar to Uploaded to client {0}, folder {1}.</summary>
        internal static string Route_ClientFolderToClient { get { return ResourceManager.GetString("Route_ClientFolderToClient"); } }

        /// <summary>Looks up a localized string similar to Sent to the Scan window for client {0}, folder {1}.</summary>
        internal static string Route_ClientFolderToScan { get { return ResourceManager.GetString("Route_ClientFolderToScan"); } }

        /// <summary>Looks up a localized string similar to Use previous values</summary>
        internal static string UsePreviousValuesTitle { get { return ResourceManager.GetString("UsePreviousValuesTitle"); } }

        /// <summary>Looks up a localized string similar to Fills in the account, client, engagement, period, tag and description you chose last time.</summary>
        internal static string UsePreviousValuesTip { get { return ResourceManager.GetString("UsePreviousValuesTip"); } }

        /// <summary>Looks up a localized string similar to Upload to BelnoRen</summary>
        internal static string RouterDialogTitle { get { return ResourceManager.GetString("RouterDialogTitle"); } }

        /// <summary>Where should "{0}" go?</summary>
        internal static string RouterDialogSubTitle(object fileName)
        {
            return string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("RouterDialogSubTitle"), fileName);
        }

    }
}
