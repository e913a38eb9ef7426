namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    /// <summary>
    /// Represents a row in the Trust DB table.
    /// </summary>
    internal class EstateDbRecord : AllDbRecord
    {
        /// <summary>
        /// "FDREXFAX" must match the table field exactly; the property name may differ.
        /// </summary>
        [Column("FDREXFAX", isPrimary: false)]
        public string ExecutorFax { get; set; }
    }
}
