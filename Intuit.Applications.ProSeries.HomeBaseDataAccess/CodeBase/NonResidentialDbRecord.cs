/*
 * Adds three non-primary columns to the AllDbRecord set: FDNTPWTel and FDNTPCTele for the client's
 * work and cell phones, and FINFNFAX for the client's fax.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    /// <summary>
    /// Represents a row in the nrInd DB table.
    /// </summary>
    class NonResidentialDbRecord : AllDbRecord
    {
        [Column("FDNTPWTel", isPrimary: false)]
        public string ClientWorkPhone { get; set; }

        [Column("FDNTPCTele", isPrimary: false)]
        public string ClientCellPhone { get; set; }

        [Column("FINFNFAX", isPrimary: false)]
        public string ClientFax { get; set; }
    }
}
