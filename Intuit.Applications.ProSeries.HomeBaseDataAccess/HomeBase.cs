/*
 * Turns HomeBase dBase tables into client objects. A factory chosen by return type names the
 * primary table, the optional secondary table and the join column. Each primary row becomes a
 * record filled by reflection from its column attributes, and a matching secondary row supplies
 * the remaining columns before the records go to Client.GetClients. Each lookup rereads the files
 * through the locator built from the configuration, so nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NLog;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.Interface;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

namespace Intuit.Applications.ProSeries.HomeBaseDataAccess
{
    /// <summary>
    /// Reads the clients and the firm of one ProSeries product's HomeBase: the ALL table, joined on
    /// its FILENAME column with the table of the requested return type.
    /// </summary>
    public class HomeBase : IHomeBase
    {
        private static Logger _Logger = LogManager.GetCurrentClassLogger();

        private readonly HomeBaseLocator _Locator;

        public HomeBase(IConfiguration configuration)
        {
            _Locator = new HomeBaseLocator(configuration);
        }

        public IList<IClient> GetClients(ReturnType returnType)
        {
            var factory = GetFactory(returnType);
            var records = new List<AllDbRecord>();
            List<Dictionary<string, string>> secondary = null;
            // The secondary table is read only when the factory's record type is something other
            // than AllDbRecord and its file exists. Otherwise records carry primary columns only.
            if (factory.RecordType() != typeof(AllDbRecord) && File.Exists(factory.GetSecondaryTableName(_Locator)))
                secondary = global::CodeBase.DbfTable.Read(factory.GetSecondaryTableName(_Locator));

            foreach (var row in global::CodeBase.DbfTable.Read(factory.GetPrimaryTableName(_Locator)))
            {
                var record = factory.NewRecord();
                Fill(record, row, true);
                if (secondary != null)
                {
                    // Each primary row must hold the join column, or the dictionary indexer throws
                    // KeyNotFoundException. The match is an exact, case-sensitive string
                    // comparison, and the first matching secondary row wins.
                    string key = row[factory.GetJoinColumnName()];
                    var joined = secondary.FirstOrDefault(s => s.ContainsKey(factory.GetJoinColumnName()) && s[factory.GetJoinColumnName()] == key);
                    if (joined != null)
                        Fill(record, joined, false);
                }
                records.Add(record);
            }
            return Client.GetClients(returnType, records);
        }

        public IList<IClient> GetClientsWithPrompt(ReturnType returnType, IWin32Window owner)
        {
            return GetClients(returnType);
        }

        public IClient GetClientByClientId(ReturnType returnType, string clientId)
        {
            // The id match ignores case. Null is returned when no client matches, and on duplicate
            // ids the first one listed wins.
            return GetClients(returnType).FirstOrDefault(c => string.Equals(c.ClientId, clientId, StringComparison.OrdinalIgnoreCase));
        }

        public bool IsProSeriesInstalled()
        {
            return File.Exists(_Locator.AllDbfFullPath);
        }

        public IOlacFirmInfo OlacFirmInfo
        {
            get
            {
                if (!File.Exists(_Locator.OlacFirmInfoFullPath))
                    return null;
                var row = global::CodeBase.DbfTable.Read(_Locator.OlacFirmInfoFullPath).FirstOrDefault();
                // Only the first row is used, and the CUSTNUM and FIRMNAME columns must exist or
                // the indexer throws.
                return row == null ? null : new OlacFirm { CustomerNumber = row["CUSTNUM"], FirmName = row["FIRMNAME"] };
            }
        }

        private class OlacFirm : IOlacFirmInfo
        {
            public string CustomerNumber { get; set; }
            public string FirmName { get; set; }
        }

        private static void Fill(AllDbRecord record, Dictionary<string, string> row, bool primary)
        {
            foreach (var property in record.GetType().GetProperties())
            {
                var column = property.GetCustomAttribute<ColumnAttribute>();
                string value;
                // A property is set only when its column flag matches the pass, so the secondary
                // pass cannot overwrite primary columns. Columns absent from the row leave the
                // property unchanged. SetValue is given a string, so mapped properties must accept
                // one.
                if (column != null && column.IsPrimary == primary && row.TryGetValue(column.Name, out value))
                    property.SetValue(record, value);
            }
        }

        private static AllDbRecordFactory GetFactory(ReturnType returnType)
        {
            // The F-form aliases share these values, so ReturnType.F709 selects the Individual
            // factory. All, and values with no case such as 8, fall to the base factory.
            switch (returnType)
            {
                case ReturnType.Individual: return new AllDbJoinsFdiDbRecordFactory();
                case ReturnType.Partnership: return new AllDbJoinsPtpDbRecordFactory();
                case ReturnType.Corporate: return new CorporationDbRecordFactory();
                case ReturnType.SCorporate: return new SCorporationDbRecordFactory();
                case ReturnType.Fiduciary: return new FiduciaryDbRecordFactory();
                case ReturnType.Exempt: return new TaxExemptOrganizationDbRecordFactory();
                case ReturnType.Estate: return new EstateDbRecordFactory();
                case ReturnType.Gift: return new GiftDbRecordFactory();
                case ReturnType.NonResident: return new NonResidentialDbRecordFactory();
                case ReturnType.Organizer: return new OrganizerDbRecordFactory();
                default: return new AllDbRecordFactory();
            }
        }
    }
}
