/*
 * Declares the dual COM interface exposed to other programs. It encrypts and decrypts strings
 * under a key the caller supplies. It makes a print request that names a file location, a target
 * app id, and client and firm details. It also looks up integration entries for a product and
 * starts a third-party signup from a CAN and contact details.
 */
using System.Runtime.InteropServices;
using System;

using System.Security.Permissions;
using System.Windows.Forms;
using System.Security;

namespace Intuit.Applications.PTDesktopSDK.Core.Interface
{
    [Guid("372B5EF2-C432-4F15-A964-D3B9A29637D2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IPTCore
    {
        string EncryptString(string key, string data);

        string DecryptString(string key, string encryptedData);

        void SDKPrintRequest(
            ProductType callingApplication,
            //taxtype maps to entity type
            //in lacerte and proseries. 
            //EnityType is a filter for the client list in desktop.
            string fileLocation,
            string sendToAppId,
            TaxType taxType,
            string clientID,
            string firmName,
            string firmNumber,
            string clientMultiGUID,
            string TaxReturn
            );

        IPTIntegrationInfos GetIntegrationInfos(ProductType productType);

        void ThirdPartySignUp(
            ProductType callingApplication,
            string can,
            string email,
            string firstName,
            string lastName,
            string firmName);
    }
}
