namespace PelvaVio.Core.Constants
{
    /// <summary>
    /// Partners append a from parameter naming themselves to this sign-up address.
    /// </summary>
    public static class ExternalURLs
    {
        // Integration partners can sign up via the following method:
        // <RootDomain>/<SignupNotificationUrl>?from=<PartnerName>

        public const string SignUpNotificationUrl = "http://www.storage-vendor.example/startfree/";
    }
}
