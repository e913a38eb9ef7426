namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    /// <summary>
    /// Represents a row in the ALLDB table.
    /// </summary>
    internal class AllDbJoinsPtpDbRecord : AllDbRecord
    {
        /// <summary>
        /// "PTPFAX" must match the table field exactly; the property name may differ.
        /// </summary>
        [Column("PTPFAX", isPrimary: false)]
        public string FaxNumber { get; set; }
    }
}
