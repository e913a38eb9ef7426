// Stand-in for Lacerte's tax program COM objects (a host program), written for this project.
namespace WTax
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Stand-in for Lacerte's tax program (its TaxApplication / OBIRTaxApp COM objects). It answers
    /// from a small client list of its own: Select lists the clients as DMSImport XML, Export gives
    /// a client's record (element 3: the ClientInfo XML, encrypted as the program hands it out).
    /// </summary>
    public class TaxApplicationClass : TaxApplication
    {
        public static string FirmNumber = "LT-10442";
        public static string FirmName = "Stand-in Tax Practice";

        /// <summary>The host's clients: number, tax type, name, e-mail.</summary>
        public static List<string[]> ClientList = new List<string[]>
        {
            new[] { "1001", "0", "Ada Lovelace", "ada@example.com" },
            new[] { "2001", "1", "Babbage Partners", "office@babbage.example" },
        };

        /// <summary>The key the host program shares with the SDK for the exported ClientInfo.</summary>
        private const string SharedKey = "+aPk6jFc¼?ïaL$?Q+1F0ï";

        /// <summary>
        /// Like the program, signals once it has started (the 2016 adapter waits for this).
        /// </summary>
        public TaxApplicationClass()
        {
            _InitComplete.Set();
        }

        private static readonly System.Threading.EventWaitHandle _InitComplete =
            new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset, "2016LacerteInitCompleteEvent");

        public IClients Clients { get { return new ClientsStandIn(); } }

        private class ClientsStandIn : IClients
        {
            public object Select(TClientDataType ClientDataType, bool AllowMultiSelect)
            {
                return "<DMSImport><Clients>" + string.Concat(ClientList.Select(c =>
                    "<Client><ClientID>" + c[0] + "</ClientID><Data>" + c[1] + "</Data></Client>")) + "</Clients></DMSImport>";
            }

            public object Export(TClientDataType ClientDataType, string ClientNum, TTaxType Tax)
            {
                var c = ClientList.FirstOrDefault(x => x[0] == ClientNum && x[1] == ((int)Tax).ToString());
                if (c == null)
                    return new object[] { "Client(s) no longer exist:", ClientNum, "", "" };
                string info = "<DMSDataControl><Version>1.1</Version><ClientInfo><DisplayName>" + c[2] + "</DisplayName><Email1>" + c[3] + "</Email1></ClientInfo></DMSDataControl>";
                return new object[] { "", ClientNum, "", Intuit.Applications.PTDesktopSDK.Core.PEncryptionManager.EncryptString(SharedKey, info) };
            }
        }
    }

    public class OBIRTaxAppClass : TaxApplicationClass, OBIRTaxApp
    {
        string IOBIRTaxApp.FirmNumber { get { return TaxApplicationClass.FirmNumber; } }

        string IOBIRTaxApp.FirmName { get { return TaxApplicationClass.FirmName; } }
    }
}

namespace WTax
{
    using Intuit.Applications.PTDesktopSDK.Core.Interface;

    /// <summary>
    /// Connects an adapter to the stand-in program in place of the objects Windows would create
    /// by CLSID (COM activation does not exist under Mono). The interop types are embedded in the
    /// SDK assembly, so only code inside it can hand them over.
    /// </summary>
    public static class LacerteHost
    {
        public static IPTDesktopBaseAPI Attach(IPTDesktopBaseAPI adapter)
        {
            var current = adapter as Intuit.Applications.PTDesktopSDK.Integrations.Lacerte2016.Interface.IPTDesktopLacerteAPI;
            if (current != null)
            {
                current.TaxApplicationImpl = new TaxApplicationClass();
                current.OBIRTaxAppImpl = new OBIRTaxAppClass();
            }
            var older = adapter as Intuit.Applications.PTDesktopSDK.Integrations.Lacerte.Interface.IPTDesktopLacerteAPI;
            if (older != null)
            {
                older.TaxApplicationImpl = new TaxApplicationClass();
                older.OBIRTaxAppImpl = new OBIRTaxAppClass();
            }
            return adapter;
        }
    }
}
