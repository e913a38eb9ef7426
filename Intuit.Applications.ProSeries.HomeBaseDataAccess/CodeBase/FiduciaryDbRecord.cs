namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    /// <summary>
    /// Represents a row in the Fiduciary DB table.
    /// </summary>
    internal class FiduciaryDbRecord : AllDbRecord
    {
        /// <summary>
        /// "FINFOFAX" must match the table field exactly; the property name may differ.
        /// </summary>
        [Column("FINFOFAX", isPrimary: false)]
        public string Fax { get; set; }
    }
}
