/*
 * Gives the column-mapped shapes of HomeBase rows. AllDbRecord holds the fields shared by every
 * client, and AllDbJoinsFdiDbRecord adds the fax, email and phone columns of the joined FDI table.
 * Every base column passes true as the attribute's second argument, and every added column passes
 * false.
 */
using System.Linq;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase
{
    /// <summary>
    /// Base column entities for records returned from the database
    /// </summary>
    internal class AllDbRecord
    {
        [Column("SSNEIN", true)]
        public string TaxId { get; set; }

        [Column("CLIENTNAME", true)]
        public string ClientName { get; set; }

        [Column("TXCLNTID", true)]
        public string TaxClientId { get; set; }

        /// <summary>
        /// Holds the raw code that GetHomeBaseReturnType parses; if the code is unknown it throws,
        /// and Client.GetClients then drops the row.
        /// </summary>
        [Column("RETURNTYPE", true)]
        public string ReturnType { get; set; }

        /// <summary>
        /// This is the join column named by the record factories.
        /// </summary>
        [Column("FILENAME", true)]
        public string DataFile { get; set; }

        [Column("EMAIL", true)]
        public string TaxPayerEmail { get; set; }

        [Column("TELEPHONE", true)]
        public string HomePhone { get; set; }
    }

    /// <summary>
    /// Column Entities for possible joins in query data sources for FDIDBF
    /// </summary>
    internal class AllDbJoinsFdiDbRecord : AllDbRecord
    {
        [Column("FINFOFAX", false)]
        public string FaxNumber { get; set; }

        [Column("FINFOSEML", false)]
        public string SpouseEmail { get; set; }

        [Column("FINFOSPHON", false)]
        public string SpouseWorkPhone { get; set; }

        [Column("FDISPCTele", false)]
        public string SpouseCellPhone { get; set; }

        [Column("FINFOTPHON", false)]
        public string TaxPayerWorkPhone { get; set; }

        [Column("FDITPCTele", false)]
        public string TaxPayerCellPhone { get; set; }
    }
}
