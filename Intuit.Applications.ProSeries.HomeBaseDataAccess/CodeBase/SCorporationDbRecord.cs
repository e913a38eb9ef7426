namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    /// <summary>
    /// Represents a row in an S-Corp DB table.
    /// </summary>
    class SCorporationDbRecord : AllDbRecord
    {
        /// <summary>
        /// "SPSFAX" must match the table field exactly; the property name may differ.
        /// </summary>
        [Column("SPSFAX", isPrimary: false)]
        public string SCorpFax { get; set; }
    }
}
