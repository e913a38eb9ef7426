/*
 * Adds six non-primary organizer columns to the AllDbRecord set: work phone, cell phone and email
 * fields for the client and spouse, plus the client's fax.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

    /// <summary>
    /// Represents a row in the organizer DB table.
    /// </summary>
    class OrganizerDbRecord : AllDbRecord
    {
        [Column("OGMTPWTele", isPrimary: false)]
        public string ClientWorkPhone { get; set; }

        [Column("OGMSPWTele", isPrimary: false)]
        public string SpousetWorkPhone { get; set; }

        [Column("OGMTPCTele", isPrimary: false)]
        public string ClientCellPhone { get; set; }

        [Column("OGMSPCTele", isPrimary: false)]
        public string SpouseCellPhone { get; set; }

        /// <summary>
        /// The column name mixes case (OGMCLFax), as do the other OGM columns, and it must stay
        /// exactly as written.
        /// </summary>
        [Column("OGMCLFax", isPrimary: false)]
        public string ClientFax { get; set; }

        [Column("OGMSPEmail", isPrimary: false)]
        public string SpouseEmail { get; set; }
    }
}
