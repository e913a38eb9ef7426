using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NLog;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.Interface;

namespace Intuit.Applications.ProSeries.HomeBaseDataAccess
{
    /// <summary>
    /// A client built from one HomeBase database record. Which contact fields get filled depends on
    /// the runtime type of the record.
    /// </summary>
    public class Client : IClient
    {
        /// <summary>
        /// For logging and debugging
        /// </summary>
        private static Logger _Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The name of the data file for this client
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// A unique identifier for this client
        /// </summary>
        public string ClientUniqueId { get; set; }

        /// <summary>
        /// The display name of this client
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// The return type of the client
        /// </summary>
        public ReturnType ReturnType { get; set; }

        /// <summary>
        /// The home or business phone of the client
        /// </summary>
        public string HomePhone { get; set; }
        /// <summary>
        /// The Fax Number of the client
        /// </summary>
        public string FaxNumber { get; set; }
        /// <summary>
        /// The Email Address of the client
        /// </summary>
        public string TaxPayerEmail { get; set; }
        /// <summary>
        /// The Spouse's e-mail address of the client
        /// </summary>
        public string SpouseEmail { get; set; }
        /// <summary>
        /// The Spouse's work phone number of the client
        /// </summary>
        public string SpouseWorkPhone { get; set; }
        /// <summary>
        /// Cell phone of the Spouse
        /// </summary>
        public string SpouseCellPhone { get; set; }

        /// <summary>
        /// The Tax ID of the client. Must be unique to a specific client
        /// </summary>
        public string TaxId { get; set; }
        /// <summary>
        /// The TaxPayer's cell phone number of the client
        /// </summary>
        public string TaxPayerCellPhone { get; set; }
        /// <summary>
        /// The TaxPayer's work phone number of the client
        /// </summary>
        public string TaxPayerWorkPhone { get; set; }

        #region Static Methods to get list of clients
        /// <summary>
        /// Builds a collection of clients from the given database records
        /// </summary>
        internal static IList<IClient> GetClients(ReturnType returnType, IList<AllDbRecord> list)
        {
            // The input count is the upper bound on the result, reached when returnType is All.
            List<IClient> ListOfClients = new List<IClient>(list.Count);

            // Records whose code does not match the requested type are skipped silently. With All,
            // every record is converted.
            foreach (var item in list)
            {
                // are we requesting ALL records, or should we only select matches?
                if (returnType == ReturnType.All || returnType.IsMatchedReturnType(item.ReturnType))
                {
                    var client = new Client();
                    try
                    {
                        // The dynamic cast picks the GetClient overload for the record's runtime
                        // type, so joined records fill their extra fields. A record subclass
                        // without its own overload falls back to the closest base-type overload.
                        client.GetClient((dynamic)item);
                        ListOfClients.Add(client);
                    }
                    catch (ArgumentOutOfRangeException aoore)
                    {
                        // Only ArgumentOutOfRangeException, raised for an unknown return type
                        // code, is caught. That client is dropped and the loop continues. Any
                        // other exception aborts the whole list.
                        _Logger.ErrorException("Failed to get client in Client::GetClients, bad codebase record perhaps?", aoore);
                    }
                }
            }
            return ListOfClients;
        }

        #endregion

        /// <summary>
        /// Fills the fields shared by every record type. Every overload calls this first. If
        /// parsing the return type throws here, the half-filled client is discarded by GetClients.
        /// </summary>
        private void GetClient(AllDbRecord joinedRecord)
        {
            ClientId = joinedRecord.DataFile;
            DisplayName = joinedRecord.ClientName;
            ClientUniqueId = joinedRecord.TaxClientId;
            ReturnType = joinedRecord.ReturnType.GetHomeBaseReturnType();
            HomePhone = joinedRecord.HomePhone;
            TaxPayerEmail = joinedRecord.TaxPayerEmail;
            TaxId = joinedRecord.TaxId;
        }

        private void GetClient(AllDbJoinsFdiDbRecord joinedRecord)
        {
            // The cast forces the base overload. Without it, the call would bind to this same
            // overload and recurse forever.
            GetClient((AllDbRecord)joinedRecord);
            TaxPayerCellPhone = joinedRecord.TaxPayerCellPhone;
            TaxPayerWorkPhone = joinedRecord.TaxPayerWorkPhone;
            FaxNumber = joinedRecord.FaxNumber;
            SpouseEmail = joinedRecord.SpouseEmail;
            SpouseWorkPhone = joinedRecord.SpouseWorkPhone;
            SpouseCellPhone = joinedRecord.SpouseCellPhone;
        }

        private void GetClient(AllDbJoinsPtpDbRecord joinedRecord)
        {
            GetClient((AllDbRecord)joinedRecord);
            FaxNumber = joinedRecord.FaxNumber;
        }

        private void GetClient(NonResidentialDbRecord joinedRecord)
        {
            GetClient((AllDbRecord)joinedRecord);
            FaxNumber = joinedRecord.ClientFax;
            TaxPayerCellPhone = joinedRecord.ClientCellPhone;
            TaxPayerWorkPhone = joinedRecord.ClientWorkPhone;
        }

        private void GetClient(FiduciaryDbRecord joinedRecord)
        {
            GetClient((AllDbRecord)joinedRecord);
            FaxNumber = joinedRecord.Fax;
        }

        private void GetClient(CorporationDbRecord joinedRecord)
        {
            GetClient((AllDbRecord)joinedRecord);
            FaxNumber = joinedRecord.ClientFax;
        }

        private void GetClient(SCorporationDbRecord joinedRecord)
        {
            GetClient((AllDbRecord)joinedRecord);
            FaxNumber = joinedRecord.SCorpFax;

        }

        private void GetClient(EstateDbRecord joinedRecord)
        {
            GetClient((AllDbRecord)joinedRecord);
            FaxNumber = joinedRecord.ExecutorFax;
        }

        private void GetClient(GiftDbRecord joinedRecord)
        {
            GetClient((AllDbRecord)joinedRecord);
            // The gift record has a single taxpayer phone, which is stored as the work phone.
            TaxPayerWorkPhone = joinedRecord.TaxPayerPhone;
            FaxNumber = joinedRecord.TaxPayerFax;
            TaxPayerCellPhone = joinedRecord.TaxPayerCellPhone;
            SpouseEmail = joinedRecord.SpouseEmail;
        }

        private void GetClient(TaxExemptOrganizationDbRecord joinedRecord)
        {
            GetClient((AllDbRecord)joinedRecord);
            FaxNumber = joinedRecord.FaxNumber;
        }

        private void GetClient(OrganizerDbRecord joinedRecord)
        {
            GetClient((AllDbRecord)joinedRecord);
            TaxPayerWorkPhone = joinedRecord.ClientWorkPhone;
            TaxPayerCellPhone = joinedRecord.ClientCellPhone;
            SpouseWorkPhone = joinedRecord.SpousetWorkPhone;
            SpouseCellPhone = joinedRecord.SpouseCellPhone;
            FaxNumber = joinedRecord.ClientFax;
            SpouseEmail = joinedRecord.SpouseEmail;
        }
    }
}
