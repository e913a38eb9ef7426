using Interop.QBFC7;

namespace PelvaVio.Client.QuickBooks
{
    /// <summary>
    /// The edition requests are built for and the connection used when the caller names none.
    /// </summary>
    internal static class Defaults
    {
        public const ENEdition EDITION = ENEdition.edUS;
        public const ENConnectionType CONNECTION_TYPE = ENConnectionType.ctLocalQBD;
    }
}
