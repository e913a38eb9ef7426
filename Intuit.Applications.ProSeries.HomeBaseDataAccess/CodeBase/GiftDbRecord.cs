/*
 * Extends the AllDbRecord columns with four Gift DB columns, all flagged non-primary through the
 * Column attribute: FDGWRKPH, FDGTCELL and FDGTFAX for the taxpayer, and FDGSEMAIL for the spouse.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    /// <summary>
    /// Represents a row in the Gift DB table.
    /// </summary>
    internal class GiftDbRecord : AllDbRecord
    {
        [Column("FDGWRKPH", isPrimary: false)]
        public string TaxPayerPhone { get; set; }

        [Column("FDGTCELL", isPrimary: false)]
        public string TaxPayerCellPhone { get; set; }

        [Column("FDGTFAX", isPrimary: false)]
        public string TaxPayerFax { get; set; }

        [Column("FDGSEMAIL", isPrimary: false)]
        public string SpouseEmail { get; set; }
    }
}
