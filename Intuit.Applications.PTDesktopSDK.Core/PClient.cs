/*
 * Plain data holder for one client's identity, tax type, and contact numbers and emails for the
 * client and spouse.
 */
namespace Intuit.Applications.PTDesktopSDK.Core
{
    using System;

    public class PClient
    {
        /// <summary>
        ///  Intentionally exposing them as member variables.
        ///  Similar style to AppInfo class
        /// </summary>
        public String DisplayName = String.Empty;
        /// <summary>
        /// DisplayName and ClientID start as empty strings, while every property below starts null
        /// until assigned.
        /// </summary>
        public String ClientID = String.Empty;

        public TaxType TaxType { get; set; }
        public String Email { get; set; }
        public String PhoneNumber { get; set; }
        public String FaxNumber { get; set; }
        public String SpouseEmail { get; set; }
        public String SpousePhoneNumber { get; set; }
        public String SpouseFaxNumber { get; set; }
        public String TaxId { get; set; }
        public String MultiYearGUID { get; set; }

        public String WorkNumber { get; set; }
        public String CellNumber { get; set; }
        public String SpouseWorkNumber { get; set; }
        public String SpouseCellNumber { get; set; }
    }
}
