/*
 * Connects the desktop SDK to Lacerte 2016 through COM. Each operation gets an application object,
 * either one injected through the setters or a new COM instance created by CLSID; new instances
 * wait up to ten seconds on a named init event and are released in a finally block. Client lists
 * come from an XML selection that is parsed into PClient objects. Each client is then exported,
 * the fourth element of the export result is decrypted, and the resulting XML metadata is mapped
 * onto the client according to its version. Firm info uses the OBIR interface in the same way, and
 * the install check queries a separate product-information COM object.
 */
using Intuit.Applications.PTDesktopSDK.Core;
using Intuit.Applications.PTDesktopSDK.Core.Interface;
using Intuit.Applications.PTDesktopSDK.Integrations.Lacerte2016.Interface;

using ProdInformation;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK.Integrations.Lacerte2016
{
    public class PTDesktopLacerteAPI : IPTDesktopLacerteAPI
    {
        /// <summary>
        /// Used only to decrypt the metadata element returned by Export.
        /// </summary>
        IPTCore _core = new PTCore();
        /// <summary>
        /// Injected application object; while null, GetTaxApplication creates a fresh COM instance
        /// on every call.
        /// </summary>
        WTax.ITaxApplication _TaxApplicationImpl;
        WTax.IOBIRTaxApp _OBIRTaxApp;
        /// <summary>
        /// Name of the system-wide event that WaitForInitCompete opens and waits on after a COM
        /// instance is created.
        /// </summary>
        string InitCompleteEventName = "2016LacerteInitCompleteEvent";
        /// <summary>
        /// Reassigned on each IsLoggedIn call; the mutex is named, so login checks in other
        /// processes contend for the same lock.
        /// </summary>
        Mutex appMutex = null;

        public WTax.ITaxApplication TaxApplicationImpl
        {
            set { _TaxApplicationImpl = value; }
        }

        public WTax.IOBIRTaxApp OBIRTaxAppImpl
        {
            set { _OBIRTaxApp = value; }
        }

        /// <summary>
        /// Opens or creates a manual-reset named event, unsignaled if this call creates it, and
        /// blocks for up to 10000 ms. A timeout or any exception is swallowed, so callers continue
        /// whether or not initialization was signaled.
        /// </summary>
        private void WaitForInitCompete()
        {
            EventWaitHandle ewh = null;
            try
            {
                //just watch the event
                ewh = new EventWaitHandle(false, EventResetMode.ManualReset, this.InitCompleteEventName);
                ewh.WaitOne(10000);
            }
            catch
            {
            }
            finally
            {
                if (ewh != null)
                {
                    ewh.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns null when the selection yields no XML; otherwise every parsed client is enriched
        /// by FetchClientMetaData. Its boolean result is not checked here, so clients reported
        /// missing stay in the list with only ID and tax type set.
        /// </summary>
        List<PClient> IPTDesktopBaseAPI.GetClients()
        {
            bool taxAppNeedsComRelease = false;

            WTax.ITaxApplication lacerteApp = GetTaxApplication(ref taxAppNeedsComRelease);

            try
            {
                // With multi-select enabled, Select returns XML whose /DMSImport/Clients/Client
                // nodes are read by PopulateClientList; the cast throws if a non-string, non-null
                // result comes back.
                string xmlClients = (string)lacerteApp.Clients.Select(WTax.TClientDataType.cdtLacerteSDK, true);

                if (xmlClients == null)
                {
                    return null;
                }

                List<PClient> currentList = PopulateClientList(xmlClients);

                foreach (PClient currentClient in currentList)
                {
                    this.FetchClientMetaData(lacerteApp, currentClient);
                }

                return currentList;
            }
            finally
            {
                // Only objects this class created by CLSID are released; injected objects are left
                // to whoever set them.
                if (taxAppNeedsComRelease)
                {
                    Marshal.ReleaseComObject(lacerteApp);
                }
            }
        }

        /// <summary>
        /// Export returns an object array: element 0 carries a status text and element 3 the
        /// encrypted metadata. Returns false when element 0 reports the client missing or its table
        /// unopenable, and true after the metadata has been applied.
        /// </summary>
        private bool FetchClientMetaData(WTax.ITaxApplication lacerteApp, PClient client)
        {
            var clientobject = lacerteApp.Clients.Export(WTax.TClientDataType.cdtLacerteSDK, client.ClientID, (WTax.TTaxType)client.TaxType);

            object[] resultSet = (object[])clientobject;
            
            if (resultSet[0].ToString().Equals("Client(s) no longer exist:") || resultSet[0].ToString().Equals("Unable to open table for client(s):"))
            {
                return false; //client no longer present in the PDS
            }
            else
            {
                // The decrypted text is parsed as XML by PopulateClientMetadata.
                string csvClientData = _core.DecryptString("+aPk6jFc¼?ïaL$?Q+1F0ï", resultSet[3].ToString());
                this.PopulateClientMetadata(client, csvClientData);
            }
            return true;
        }

        /// <summary>
        /// Reports nothing on success; reading Clients forces the COM call, so a failure reaches
        /// the caller as an exception.
        /// </summary>
        public void IsLoggedIn()
        {
            bool taxAppNeedsComRelease = false;
            bool mutexAcquired = false;

            try
            {
                appMutex = new Mutex(false, "2016IsLoggedIn");
                // Waits up to 10 s; if the mutex is not acquired the check still runs, and the
                // finally block releases only a mutex that was acquired.
                mutexAcquired = appMutex.WaitOne(10000);

                WTax.ITaxApplication lacerteApp = GetTaxApplication(ref taxAppNeedsComRelease);

                try
                {
                    // hit some method to just see if logged in. Do nothing
                    var client = lacerteApp.Clients;
                }
                finally
                {
                    if (taxAppNeedsComRelease)
                    {
                        Marshal.ReleaseComObject(lacerteApp);
                    }
                }
            }
            finally
            {
                if (appMutex != null && mutexAcquired)
                {
                    appMutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Return the new lacerte TaxApplication object
        /// </summary>
        /// <param name="needComRelease"></param>
        private WTax.ITaxApplication GetTaxApplication(ref bool needComRelease)
        {
            // needComRelease is set to true only on the creation path, so callers must start it at
            // false.
            WTax.ITaxApplication lacerteApp = null;

            if (this._TaxApplicationImpl != null)
            {
                lacerteApp = this._TaxApplicationImpl;
            }
            else
            {
                needComRelease = true;

                lacerteApp = (WTax.TaxApplication)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("E3132625-DF52-4A8E-A45F-51110B1654F2")));
                // A newly created instance is not used until the init event is signaled or 10 s
                // pass.
                this.WaitForInitCompete();
            }

            return lacerteApp;
        }

        /// <summary>
        /// Return IOBIRTaxApp(Lacerte.Net)
        /// </summary>
        /// <param name="needComRelease"></param>
        private WTax.IOBIRTaxApp GetOBIRTaxApp(ref bool needComRelease)
        {
            // Unlike GetTaxApplication, this does not wait for the init event; GetFirmInfo waits
            // itself.
            WTax.IOBIRTaxApp obirLacerteApp = null;

            if (this._OBIRTaxApp != null)
            {
                obirLacerteApp = this._OBIRTaxApp;
            }
            else
            {
                needComRelease = true;
                obirLacerteApp = (WTax.OBIRTaxApp)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("82C1CD0C-8EF9-454D-941B-D9AC8A92E177")));
            }

            return obirLacerteApp;
        }

        /// <summary>
        /// Reads ClientID and the integer in Data, cast to TaxType; a missing element throws
        /// NullReferenceException and non-numeric Data throws FormatException.
        /// </summary>
        public static PClient PopulateClientFromXML(System.Xml.XmlNode xmlClient)
        {
            PClient currentClient = new PClient();

            currentClient.ClientID = xmlClient["ClientID"].InnerText;
            currentClient.TaxType = (TaxType)(int.Parse(xmlClient["Data"].InnerText));

            return currentClient;
        }

        /// <summary>
        /// The root name is compared case-insensitively with DMSDATACONTROL; any other root leaves
        /// the client unchanged. Versions 1.0 and 1.1 are mapped, and any other version throws.
        /// </summary>
        public void PopulateClientMetadata(PClient client, string clientMetaDataXML)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the XML are not fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(clientMetaDataXML);
            XmlElement root = xmlDoc.DocumentElement;

            bool isDMSMetaData = false;

            isDMSMetaData = root.Name.ToUpper().Equals("DMSDATACONTROL");

            if (isDMSMetaData)
            {
                //The Lacerte xml version we are expecting
                string xmlVersion = GetXSDVersion(xmlDoc);
                if ("1.0".Equals(xmlVersion))
                {
                    PopulateClientFromDMSMetaData_version1(client, xmlDoc);
                }
                else if ("1.1".Equals(xmlVersion))
                {
                    PopulateClientFromDMSMetaData_version1_1(client, xmlDoc);
                }
                else
                {
                    throw new System.Exception("unknown version of data coming out of Lacerte. Please update to latest version of application attempting to get data out of Lacerte");
                }
            }
        }

        private void PopulateClientFromDMSMetaData_version1_1(PClient client, XmlDocument doc)
        {
            XmlNodeList xmlClientList = doc.SelectNodes("/DMSDataControl/ClientInfo");
            ParseElementValuesVersion1(client, xmlClientList);
            ParseElementValuesVersion1_1(client, xmlClientList);
        }

        /// <summary>
        /// A document with no Version element is treated as 1.0.
        /// </summary>
        private string GetXSDVersion(XmlDocument doc)
        {
            XmlNodeList xmlElementVersion = doc.SelectNodes("/DMSDataControl/Version");
            if (xmlElementVersion != null && xmlElementVersion.Count == 0)
            {
                //No Element, meaning it is version 1.0
                return "1.0";
            }

            // With one or more Version elements, the first one's text is used; for example,
            // <Version>1.1</Version> gives "1.1".
            return xmlElementVersion[0].InnerText;
        }

        private static void PopulateClientFromDMSMetaData_version1(PClient client, XmlDocument doc)
        {
            XmlNodeList xmlClientList = doc.SelectNodes("/DMSDataControl/ClientInfo");
            ParseElementValuesVersion1(client, xmlClientList);
            ParseElementValuesVersion1_1(client, xmlClientList);
        }


        /// <summary>
        /// Elements suffixed 1 fill the client's own contact fields and those suffixed 2 fill the
        /// spouse fields; missing elements become empty strings.
        /// </summary>
        private static void ParseElementValuesVersion1(PClient client, XmlNodeList xmlClientList)
        {
            client.Email = GetElementValue(xmlClientList, "Email1");
            client.FaxNumber = GetElementValue(xmlClientList, "Fax1");
            client.PhoneNumber = GetElementValue(xmlClientList, "Phone1");

            client.SpouseEmail = GetElementValue(xmlClientList, "Email2");
            client.SpouseFaxNumber = GetElementValue(xmlClientList, "Fax2");
            client.SpousePhoneNumber = GetElementValue(xmlClientList, "Phone2");
            client.DisplayName = GetElementValue(xmlClientList, "DisplayName");
            client.TaxId = GetElementValue(xmlClientList, "TaxID");
            client.MultiYearGUID = GetElementValue(xmlClientList, "UniqueClientID");
        }

        /// <summary>
        /// PopulateClientFromDMSMetaData Version 1.1
        /// </summary>
        /// <param name="client"></param>
        /// <param name="xmlClientList"></param>
        private static void ParseElementValuesVersion1_1(PClient client, XmlNodeList xmlClientList)
        {
            client.WorkNumber = GetElementValue(xmlClientList, "WorkPhone");
            client.CellNumber = GetElementValue(xmlClientList, "CellNumber");
            client.SpouseWorkNumber = GetElementValue(xmlClientList, "SpouseWorkPhone");
            client.SpouseCellNumber = GetElementValue(xmlClientList, "SpouseCellNumber");
        }

        /// <summary>
        /// Reads only the first ClientInfo node. A null list, a missing element or an empty list
        /// gives an empty string; the empty list case works because the indexer yields null, and
        /// the resulting exception is caught.
        /// </summary>
        private static string GetElementValue(XmlNodeList xmlClientList, string elementName)
        {
            if (xmlClientList == null)
            {
                return string.Empty;
            }

            try
            {
                if (xmlClientList[0][elementName] != null)
                {
                    return xmlClientList[0][elementName].InnerText;
                }
            }
            catch
            {
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Each /DMSImport/Clients/Client node yields one PClient, in document order; no matching
        /// nodes gives an empty list.
        /// </summary>
        public static List<PClient> PopulateClientList(string clientInfo)
        {
            List<PClient> clientList = new List<PClient>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(clientInfo);
            XmlNodeList currentNodeList = xmlDoc.SelectNodes("/DMSImport/Clients/Client");

            foreach (XmlNode xmlClient in currentNodeList)
            {
                var currentClient = PopulateClientFromXML(xmlClient);
                clientList.Add(currentClient);
            }

            return clientList;
        }

        /// <summary>
        /// Builds a PClient from the arguments and returns it with metadata filled in, or null when
        /// Export reports the client missing.
        /// </summary>
        PClient IPTDesktopBaseAPI.GetClient(TaxType taxType, string clientID)
        {
            bool taxAppNeedsComRelease = false;

            WTax.ITaxApplication lacerteApp = GetTaxApplication(ref taxAppNeedsComRelease);

            try
            {
                PClient fetchClient = new PClient();
                fetchClient.ClientID = clientID;
                fetchClient.TaxType = taxType;

                bool clientPresent = this.FetchClientMetaData(lacerteApp, fetchClient);

                if (clientPresent)
                {
                    return fetchClient;
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                if (taxAppNeedsComRelease)
                {
                    Marshal.ReleaseComObject(lacerteApp);
                }
            }
        }

        /// <summary>
        /// Asks the product-information object for the "LSCTAX" list and returns true if any
        /// caption contains "LACERTE 2016", case-insensitively. If the product name has no "20",
        /// Substring throws and the catch returns false.
        /// </summary>
        bool IPTDesktopBaseAPI.IsProgramInstalled(ProductType product)
        {
            //Not a nice way of implementing this 
            //not getting other way to do this,
            //use these hideous code as final solution
            try
            {
                int startIndex = product.ToString().IndexOf("20");
                string yearString = product.ToString().Substring(startIndex);
                IProductInformation objProduct;
                ProductList productList;
                objProduct = (IProductInformation)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("8BB56009-2A32-43B5-B6BB-4DDFDA513022")));
                productList = objProduct["LSCTAX"];

                for (int i = 0; i < productList.Count; i++)
                {
                    var item = productList[i];
                    if (item.Caption.ToUpper().Contains("LACERTE 2016") )
                        return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Reads firm number and name from the OBIR application object; any COM failure propagates
        /// after the release in the finally block.
        /// </summary>
        Firm IPTDesktopBaseAPI.GetFirmInfo()
        {
            bool obirAppNeedsComRelease = false;
            Firm firm = new Firm();

            WTax.IOBIRTaxApp obirLacerteApp = GetOBIRTaxApp(ref obirAppNeedsComRelease);
            // The wait runs for injected objects too, unlike the wait in GetTaxApplication.
            WaitForInitCompete();
            try
            {
                firm.FirmID = obirLacerteApp.FirmNumber;
                firm.FirmName = obirLacerteApp.FirmName;
            }
            finally
            {
                if (obirAppNeedsComRelease)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(obirLacerteApp);
                }
            }
            return firm;
        }
    }
}
