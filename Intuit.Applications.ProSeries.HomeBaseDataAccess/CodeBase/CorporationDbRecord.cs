namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    /// <summary>
    /// Represents a row in a C/Corp DB table.
    /// </summary>
    internal class CorporationDbRecord : AllDbRecord
    {
        /// <summary>
        /// "FINFOFAX" must match the table field exactly; the property name may differ.
        /// </summary>
        [Column("FINFOFAX", isPrimary: false)]
        public string ClientFax { get; set; }
    }
}
