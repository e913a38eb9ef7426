/*
 * Reads client lists, per-client contact metadata and firm details from a desktop tax application
 * through its COM objects, and maps them onto the SDK client and firm types. Each entry point gets
 * its COM object from an injected setter or creates a fresh instance, and in a finally block
 * releases only an instance it created itself. GetClients parses the XML client list into bare
 * clients, then exports each client, decrypts its metadata and parses that DMS XML by schema
 * version into contact fields. IsProgramInstalled queries a separate product-information COM
 * component instead.
 */
using System;
using System.Linq;
using Intuit.Applications.PTDesktopSDK.Core.Interface;
using Intuit.Applications.PTDesktopSDK.Integrations.Lacerte.Interface;
using irsInt = WTax;
using System.Collections.Generic;
using PClient = Intuit.Applications.PTDesktopSDK.Core.PClient;
using System.Xml;

namespace Intuit.Applications.PTDesktopSDK.Integrations.Lacerte {
	public class PTDesktopLacerteAPI : IPTDesktopLacerteAPI {
		/// <summary>
		/// Core helper, used here only to decrypt exported client metadata.
		/// </summary>
		private Core.Interface.IPTCore _core = new Core.PTCore();		

		/// <summary>
		/// Optional injected application object; while it is null, each call creates its own COM
		/// instance and releases it afterwards.
		/// </summary>
		irsInt.ITaxApplication _TaxApplicationImpl;
		public irsInt.ITaxApplication TaxApplicationImpl {
			set { _TaxApplicationImpl = value; }
		}

		irsInt.IOBIRTaxApp _OBIRTaxApp;
		public irsInt.IOBIRTaxApp OBIRTaxAppImpl {
			set { _OBIRTaxApp = value; }
		}

		/// <summary>
		/// Returns null when the application gives no client list. Otherwise each listed client
		/// gets one metadata export. A client whose export reports a failure keeps only its ID and
		/// tax type and stays in the list.
		/// </summary>
		List<PClient> IPTDesktopBaseAPI.GetClients() {
			bool needComRelease = false;
			List<PClient> clientList = new List<PClient>();

			irsInt.ITaxApplication lacerteApp = GetTaxApplication(ref needComRelease);
			try {
				// The selection result is cast directly to string, so a non-string result throws
				// InvalidCastException here.
				string xmlClientList = (string)lacerteApp.Clients.Select(irsInt.TClientDataType.DataType_Client, true);
				if(xmlClientList == null) {
					return null;
				}

				clientList = PopulateClientList(xmlClientList);
				foreach(PClient client in clientList) {
					FetchClientMetaData(lacerteApp, client);
				}

			} finally {
				if(needComRelease) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(lacerteApp);
				}
			}

			return clientList;
		}

		private bool FetchClientMetaData(irsInt.ITaxApplication lacerteApp, PClient client) {
			string clientMetaData;
			// Export returns an object array: element 0 carries a status message and element 3 the
			// encrypted metadata.
			object[] exportValues = (object[])lacerteApp.Clients.Export(irsInt.TClientDataType.DataType_Client, client.ClientID, (irsInt.TTaxType)client.TaxType);
			// Only these two exact messages count as failure; any other text in element 0 is
			// treated as success.
			if(exportValues[0].ToString().Equals("Client(s) no longer exist:") ||
				exportValues[0].ToString().Equals("Unable to open table for client(s):")) {
				return false;
			}

			// Decrypts element 3 with a fixed key held in code; the result must be XML, which the
			// next call parses.
			clientMetaData = _core.DecryptString(@"+aPk6jFc¼?ïaL$?Q+1F0ï", exportValues[3].ToString());

			PopulateClientMetadata(client, clientMetaData);
			return true;
		}

		/// <summary>
		/// Only ever sets needComRelease to true, so callers must start it at false; true means the
		/// caller owns the new instance and must release it.
		/// </summary>
		private irsInt.ITaxApplication GetTaxApplication(ref bool needComRelease) {
			irsInt.ITaxApplication lacerteApp = null;

			if(_TaxApplicationImpl != null) {
				lacerteApp = _TaxApplicationImpl;
			} else {
				needComRelease = true;
				lacerteApp = new irsInt.TaxApplicationClass();
			}

			return lacerteApp;
		}


		/// <summary>
		/// Same ownership rule as GetTaxApplication, for the firm object.
		/// </summary>
		private irsInt.IOBIRTaxApp GetOBIRTaxApp(ref bool needComRelease) {
			irsInt.IOBIRTaxApp lacerteFirm = null;

			if(_OBIRTaxApp != null) {
				lacerteFirm = _OBIRTaxApp;
			} else {
				needComRelease = true;
				lacerteFirm = new irsInt.OBIRTaxAppClass();
			}

			return lacerteFirm;
		}

		/// <summary>
		/// Needs ClientID and Data child elements. A missing element throws NullReferenceException,
		/// and non-numeric Data throws FormatException. Data's integer is cast straight to TaxType,
		/// so &lt;Data&gt;0&lt;/Data&gt; gives the member with value 0.
		/// </summary>
		public static PClient PopulateClientFromXML(XmlNode xmlClient) {
			PClient client = new PClient();
			client.ClientID = xmlClient["ClientID"].InnerText;
			client.TaxType = (Core.TaxType)int.Parse(xmlClient["Data"].InnerText);
			return client;
		}

		public void PopulateClientMetadata(PClient client, string clientMetaDataXML) {
			XmlDocument doc = new XmlDocument();
			// A null resolver keeps the parser from fetching external DTDs or entities.
			doc.XmlResolver = null;
			doc.LoadXml(clientMetaDataXML);
			XmlElement root = doc.DocumentElement;
			bool isDMSDataControl = false;
			// The root name is matched case-insensitively; any other root leaves the client
			// unchanged without error.
			isDMSDataControl = root.Name.ToUpper().Equals("DMSDATACONTROL");
			if(isDMSDataControl) {
				// Only "1.0" and "1.1" are accepted; any other Version text throws.
				string xsdVersion = GetXSDVersion(doc);
				if("1.0".Equals(xsdVersion)) {
					PopulateClientFromDMSMetaData_version1(client, doc);
				} else if("1.1".Equals(xsdVersion)) {
					PopulateClientFromDMSMetaData_version1_1(client, doc);
				} else {
					throw new Exception("unknown version of data coming out of Lacerte. Please update to latest version of application attempting to get data out of Lacerte");
				}
			}
		}

		/// <summary>
		/// Reads the same ClientInfo node as version 1.0 and runs both field parsers.
		/// </summary>
		private void PopulateClientFromDMSMetaData_version1_1(PClient client, XmlDocument doc) {
			XmlNodeList xmlClientList = doc.SelectNodes("/DMSDataControl/ClientInfo");
			ParseElementValuesVersion1(client, xmlClientList);
			ParseElementValuesVersion1_1(client, xmlClientList);
		}

		private string GetXSDVersion(XmlDocument doc) {
			XmlNodeList xmlVersionList = doc.SelectNodes("/DMSDataControl/Version");
			// No Version element means schema 1.0; otherwise the first Version element's text is
			// used, e.g. <Version>1.1</Version> gives "1.1".
			if(xmlVersionList != null
				&& xmlVersionList.Count == 0) {
				return "1.0";
			}
			return xmlVersionList[0].InnerText;
		}

		/// <summary>
		/// Runs the 1.1 parser as well, so the work and cell fields are always assigned, to empty
		/// strings when the elements are absent.
		/// </summary>
		private static void PopulateClientFromDMSMetaData_version1(PClient client, XmlDocument doc) {
			XmlNodeList xmlClientList = doc.SelectNodes("/DMSDataControl/ClientInfo");
			ParseElementValuesVersion1(client, xmlClientList);
			ParseElementValuesVersion1_1(client, xmlClientList);
		}

		/// <summary>
		/// A missing element yields an empty string, which overwrites any value the client already
		/// had.
		/// </summary>
		private static void ParseElementValuesVersion1(PClient client, XmlNodeList xmlClientList) {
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

		private static void ParseElementValuesVersion1_1(PClient client, XmlNodeList xmlClientList) {
			client.WorkNumber = GetElementValue(xmlClientList, "WorkPhone");
			client.CellNumber = GetElementValue(xmlClientList, "CellNumber");
			client.SpouseWorkNumber = GetElementValue(xmlClientList, "SpouseWorkPhone");
			client.SpouseCellNumber = GetElementValue(xmlClientList, "SpouseCellNumber");
		}

		/// <summary>
		/// Reads only the first ClientInfo node. With an empty node list the indexer returns null,
		/// the lookup throws, and the catch returns an empty string.
		/// </summary>
		private static string GetElementValue(XmlNodeList xmlClientList, string elementName) {
			if(xmlClientList == null) {
				return string.Empty;
			}

			try {
				if(xmlClientList[0][elementName] != null) {
					return xmlClientList[0][elementName].InnerText;
				}
			} catch {
				return string.Empty;
			}

			return string.Empty;
		}

		/// <summary>
		/// The XMLClientList has the following form:
		/// <DMSImport>
		///			<Clients>
		///					<Client>
		///						<ClientID>123456789</ClientID>
		///						<Data>0</Data>
		///					</Client>
		///			</Clients>
		/// </DMSImport>
		/// 
		/// doc.SelectNodes("/DMSImport/Clients/Client") gives me each client Node
		/// </summary>
		public static List<PClient> PopulateClientList(string clientInfo) {
			// Clients keep document order, and duplicate IDs stay as separate entries.
			List<PClient> clientList = new List<PClient>();

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(clientInfo);
			XmlNodeList xmlClientList = doc.SelectNodes("/DMSImport/Clients/Client");
			foreach(XmlNode xmlClient in xmlClientList) {
				PClient pClient = PopulateClientFromXML(xmlClient);
				clientList.Add(pClient);
			}
			return clientList;
		}

		/// <summary>
		/// Fills in the given ID and tax type without listing clients. Returns null when the export
		/// reports the client missing or its table unopenable.
		/// </summary>
		PClient IPTDesktopBaseAPI.GetClient(Core.TaxType taxType, string clientID) {
			bool needComRelease = false;

			irsInt.ITaxApplication lacerteApp = GetTaxApplication(ref needComRelease);
			try {
				PClient retVal = new PClient();
				retVal.ClientID = clientID;
				retVal.TaxType = taxType;

				bool success = FetchClientMetaData(lacerteApp, retVal);
				if(success) {
					return retVal;
				}
				return null;
			} finally {
				if(needComRelease) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(lacerteApp);
				}
			}
		}

		bool IPTDesktopBaseAPI.IsProgramInstalled(Core.ProductType product) {
			try {
				// The year is the substring from the first "20" in the enum name, so a member
				// named Tax2019 gives "2019". A name without "20" gives -1, Substring throws, and
				// the catch returns false.
				int yearIndex = product.ToString().IndexOf("20");
				string prodYear = product.ToString().Substring(yearIndex);
				Type productInfoType = Type.GetTypeFromCLSID(new Guid("8BB56009-2A32-43B5-B6BB-4DDFDA513022"));
				ProdInformation.IProductInformation prodInfo = (ProdInformation.IProductInformation)Activator.CreateInstance(productInfoType);
				// A product matches when its upper-cased caption contains both the application
				// name and the year found above.
				ProdInformation.ProductList arrInfo = prodInfo["LSCTAX"];

				for(int i = 0; i < arrInfo.Count; i++) {
					ProdInformation.Product prod = arrInfo[i];
					if(prod.Caption.ToUpper().Contains("LACERTE") && prod.Caption.ToUpper().Contains(prodYear)) {
						return true;
					}
				}
			} catch {
				// If the product information component is not installed in the system, an exception will be thrown
				// we should return false
				return false;
			}

			return false;
		}

		/// <summary>
		/// The firm number and name are read directly; a COM error propagates to the caller after
		/// any release.
		/// </summary>
		Core.Firm IPTDesktopBaseAPI.GetFirmInfo() {
			bool needComRelease = false;
			Core.Firm firm = new Core.Firm();
			irsInt.IOBIRTaxApp lacerteFirm = GetOBIRTaxApp(ref needComRelease);

			try {
				firm.FirmID = lacerteFirm.FirmNumber;
				firm.FirmName = lacerteFirm.FirmName;
			} finally {
				if(needComRelease) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(lacerteFirm);
				}
			}
			return firm;
		}
	}
}
