using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using BelnoRen.Client;
using global::Intuit.Applications.PTDesktopSDK;
using global::Intuit.Applications.PTDesktopSDK.Interface;
using SdkTaxType = global::Intuit.Applications.PTDesktopSDK.PTTaxType;

namespace PelvaVio.Client.Intuit.Interfaces
{
    /// <summary>
    /// One tax program (product and year) reached through the tax-program SDK (PTDesktopAPI): the
    /// SDK is activated with the licence key and client access is asked for on first use. Printed
    /// returns arrive in the SDK's print-integration folder; the tax program sets the named event
    /// of PrintIntegrationSignal after each one.
    /// </summary>
    public class PTSDK
    {
        private const int HResult_NOTLOGGEDIN = -2147219503;

        private readonly IPTDesktopAPI _api = new PTDesktopAPI();
        private readonly PTProductType _product;
        private readonly string _appId;
        private readonly string _appDisplayName;
        private readonly string _licenseKey;
        private readonly string _printEventName;
        private readonly EventWaitHandle _printSignal;
        private bool _connected;
        private string _printLocation;

        public PTSDK(PTProductType product, string appId, string appDisplayName, string licenseKey)
        {
            _product = product;
            _appId = appId;
            _appDisplayName = appDisplayName;
            _licenseKey = licenseKey;
            _printEventName = appId + "." + product + ".PrintComplete";
            _printSignal = new EventWaitHandle(false, EventResetMode.AutoReset, _printEventName);
        }

        private void Connect()
        {
            if (_connected)
                return;
            if (!_api.ActivateSDK(_licenseKey))
                throw new ApplicationException("The tax program SDK did not accept the licence key.");
            if (!_api.HaveClientAccess(_product, _appId))
            {
                IPTClientDataAccess access = _api.RequestClientAccess(_product, _appId, _appDisplayName);
                if (access == null || !access.ClientAccessGranted)
                    throw new ApplicationException(_appDisplayName + " has not been granted access to the clients of " + _product + ".");
            }
            _connected = true;
        }

        public TaxFirm GetFirmInfo()
        {
            Connect();
            IPTFirm firm = _api.GetFirmInfo(_product, _appId);
            return firm == null ? null : new TaxFirm { FirmID = firm.FirmID, FirmName = firm.FirmName };
        }

        /// <summary>
        /// Null when the program has no such client; a program that wants its user logged on
        /// gives ProConnectLogonRequiredException.
        /// </summary>
        public TaxClient GetClient(string taxType, string clientId)
        {
            Connect();
            try
            {
                IPTClient client = _api.GetClient(_product, _appId, (SdkTaxType)Enum.Parse(typeof(SdkTaxType), taxType), clientId);
                return client == null ? null : new TaxClient(client);
            }
            catch (COMException x)
            {
                if (x.ErrorCode == HResult_NOTLOGGEDIN)
                    throw new ProConnectLogonRequiredException(x);
                throw;
            }
        }

        public IEnumerable<TaxClient> GetClients()
        {
            Connect();
            IPTClients clients;
            try
            {
                clients = _api.GetClients(_product, _appId);
            }
            catch (COMException x)
            {
                if (x.ErrorCode == HResult_NOTLOGGEDIN)
                    throw new ProConnectLogonRequiredException(x);
                throw;
            }
            var list = new List<TaxClient>();
            for (int i = 0; clients != null && i < clients.Count; i++)
                list.Add(new TaxClient(clients.GetClient(i)));
            return list;
        }

        /// <summary>
        /// The folder the tax program prints returns to for this application (print integration is
        /// activated on first use).
        /// </summary>
        public string PrintIntegrationLocation
        {
            get
            {
                if (_printLocation == null)
                {
                    Connect();
                    IPTPrintIntegration integration = _api.ActivatePrintIntegration(_product, _appId, System.Diagnostics.Process.GetCurrentProcess().ProcessName, _printEventName);
                    if (integration == null)
                        throw new ApplicationException("Print integration with " + _product + " could not be activated.");
                    _printLocation = integration.PrintIntegrationLocation;
                }
                return _printLocation;
            }
        }

        public WaitHandle PrintIntegrationSignal
        {
            get { return _printSignal; }
        }
    }
}
