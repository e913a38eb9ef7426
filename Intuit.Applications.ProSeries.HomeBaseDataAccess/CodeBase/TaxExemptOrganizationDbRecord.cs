namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    /// <summary>
    /// Represents a row in the Tax-Exempt Organization DB table.
    /// </summary>
    class TaxExemptOrganizationDbRecord : AllDbRecord
    {
        /// <summary>
        /// The column name is lower case, unlike the other tables; keep it as written.
        /// </summary>
        [Column("fax", isPrimary: false)]
        public string FaxNumber { get; set; }
    }
}
