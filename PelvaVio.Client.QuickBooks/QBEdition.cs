namespace PelvaVio.Client.QuickBooks
{
    /// <summary>
    /// The QuickBooks edition (country) a request set is built for, as the country code QBFC's
    /// CreateMsgSetRequest expects.
    /// </summary>
    internal static class QBEdition
    {
        public static string GetEdition(ENEdition edition)
        {
            switch (edition)
            {
                case ENEdition.edCA:
                    return "CA";
                case ENEdition.edUK:
                    return "UK";
                default:
                    return "US";
            }
        }
    }
}
