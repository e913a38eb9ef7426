namespace PelvaVio.Core.Constants
{
    using System;

    /// <summary>
    /// Keys shared with stored mapping records; changing a value breaks matches against existing
    /// data.
    /// </summary>
    public static class Mappings
    {
        public const string Version = "Version";

        // GLOBAL mapping record to get the current version of all mappings
        public const string DomainRecordGlobal = "Global";

        // MappingDomain OutRecord Constants for Postal Plugin
        public const string DomainRecordQuickBooks = "QB";
        /// <summary>
        /// QuickBooks Online uses its own domain record, separate from desktop QuickBooks.
        /// </summary>
        public const string DomainRecordQuickBooksOnline = "QBO";
        /// <summary>
        /// The IPP domain record is stored under the code NG, not IPP.
        /// </summary>
        public const string DomainRecordIPP = "NG";

        // Mapping alias types for Postal plugin
        public const string IPPAliasType = "IPP";
        /// <summary>
        /// Alias type equals the QuickBooks Online application type string below; keep both in
        /// step.
        /// </summary>
        public const string QuickBooksOnlineAliasType = "QuickBooksOnline";

        // Shoeboxed object type
        public const string ShoeboxedObjectType = "Shoeboxed";
        public const string QuickbooksApplicationType = "QuickBooks";
        public const string QuickbooksOnlineApplicationType = "QuickBooksOnline";

        // Mapping Transaction Association Type
        public const string TransactionAssociationType = "Transaction";
        public const string BackupAssociationType = "Backup";

        /// <summary>
        /// Inbox association carries a service prefix, unlike the Transaction and Backup types.
        /// </summary>
        public const string InboxAssociationType = "PelvaVio-Inbox";

        // Mapping Object type
        public const string ApplicationId = "Quickbooks.TransactionId";
        /// <summary>
        /// Both object-type keys share the Quickbooks prefix with lowercase b.
        /// </summary>
        public const string QuickbookTransactionType = "Quickbooks.TransactionType";

        // Mapping ApplicationType
        public const string PeachtreeApplicationType = "Peachtree";

        // Filer properties
        public const string UsesAutoName = "autoName";
    }
}
