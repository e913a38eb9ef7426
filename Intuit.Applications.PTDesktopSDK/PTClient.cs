/*
 * Wraps one core PClient record as a COM-visible object: the constructor copies each of its fields
 * once, and the properties then hold that snapshot for COM callers reached through IPTClient.
 */
using Intuit.Applications.PTDesktopSDK.Interface;
using System;
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("DC85CF0C-BFBB-4A25-B43A-84C6BD4D3EEA")]
    public class PTClient : IPTClient
    {

        public String DisplayName
        {
            get;
            set;
        }

        public String ClientID
        {
            get;
            set;
        }
        public PTTaxType TaxType
        {
            get;
            set;
        }
        public String Email
        {
            get;
            set;
        }

        public string PhoneNumber
        {
            get;
            set;
        }
        public string FaxNumber
        {
            get;
            set;
        }
        public string SpouseEmail
        {
            get;
            set;
        }

        public string SpousePhoneNumber
        {
            get;
            set;
        }
        public string SpouseFaxNumber
        {
            get;
            set;
        }

        public string TaxId
        {
            get;
            set;
        }

        public string MultiYearGUID
        {
            get;
            set;
        }

        public string WorkNumber
        {
            get;
            set;
        }
        public string CellNumber
        {
            get;
            set;
        }
        public string SpouseWorkNumber
        {
            get;
            set;
        }
        public string SpouseCellNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Copies values rather than keeping pclient, so setting a property afterwards does not
        /// write back to the core record; a null pclient throws NullReferenceException on the first
        /// read.
        /// </summary>
        public PTClient(Core.PClient pclient)
        {
            this.ClientID = pclient.ClientID;
            this.DisplayName = pclient.DisplayName;
            // An explicit enum cast keeps the numeric value without checking it, so a value with
            // no matching PTTaxType member passes through unchanged.
            this.TaxType = (PTTaxType)pclient.TaxType;
            this.Email = pclient.Email;
            this.PhoneNumber = pclient.PhoneNumber;
            this.FaxNumber = pclient.FaxNumber;
            this.SpouseEmail = pclient.SpouseEmail;
            this.SpousePhoneNumber = pclient.SpousePhoneNumber;
            this.SpouseFaxNumber = pclient.SpouseFaxNumber;
            this.TaxId = pclient.TaxId;

            this.MultiYearGUID = pclient.MultiYearGUID;
            this.WorkNumber = pclient.WorkNumber;
            this.CellNumber = pclient.CellNumber;
            this.SpouseWorkNumber = pclient.SpouseWorkNumber;
            this.SpouseCellNumber = pclient.SpouseCellNumber;


        }
    }
}
