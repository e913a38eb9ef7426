using global::Intuit.Applications.PTDesktopSDK.Interface;

namespace PelvaVio.Client.Intuit.Interfaces
{
    /// <summary>
    /// One client record of a tax program; TaxType is the tax type's name (see PTTaxType).
    /// </summary>
    public class TaxClient
    {
        /// <summary>
        /// Copies the SDK record's fields once. The properties are settable, so they can differ
        /// from the record afterwards.
        /// </summary>
        internal TaxClient(IPTClient client)
        {
            ClientId = client.ClientID;
            DisplayName = client.DisplayName;
            // Stores the enum member's name, not its numeric value.
            TaxType = client.TaxType.ToString();
            Email = client.Email;
            PhoneNumber = client.PhoneNumber;
            FaxNumber = client.FaxNumber;
            WorkNumber = client.WorkNumber;
            CellNumber = client.CellNumber;
            SpouseEmail = client.SpouseEmail;
            SpousePhoneNumber = client.SpousePhoneNumber;
            SpouseFaxNumber = client.SpouseFaxNumber;
            SpouseWorkNumber = client.SpouseWorkNumber;
            SpouseCellNumber = client.SpouseCellNumber;
            TaxId = client.TaxId;
            // Kept as a string, as the other identifiers are.
            MultiYearGuid = client.MultiYearGUID;
        }

        public string ClientId { get; set; }
        public string DisplayName { get; set; }
        public string TaxType { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }
        public string WorkNumber { get; set; }
        public string CellNumber { get; set; }
        public string SpouseEmail { get; set; }
        public string SpousePhoneNumber { get; set; }
        public string SpouseFaxNumber { get; set; }
        public string SpouseWorkNumber { get; set; }
        public string SpouseCellNumber { get; set; }
        public string TaxId { get; set; }
        public string MultiYearGuid { get; set; }
    }
}
