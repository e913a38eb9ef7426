/*
 * Data holder for one client's identifying and contact details, including spouse contacts.
 * DisplayName and ClientID are fields that default to empty; the rest are auto-properties that
 * default to null.
 */
using System;

namespace Intuit.Applications.PTDesktopSDK.Core
{
    public class PClient
    {
        public string DisplayName = String.Empty;

        public TaxType TaxType { get; set; }

        public string ClientID = String.Empty;

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public string FaxNumber { get; set; }

        public string SpouseEmail { get; set; }

        public string SpousePhoneNumber { get; set; }

        public string SpouseFaxNumber { get; set; }

        public string TaxId { get; set; }
        
        public string MultiYearGUID { get; set; }
        
        public string WorkNumber { get; set; }

        public string CellNumber { get; set; }

        public string SpouseWorkNumber { get; set; }

        public string SpouseCellNumber { get; set; }
    }
}
