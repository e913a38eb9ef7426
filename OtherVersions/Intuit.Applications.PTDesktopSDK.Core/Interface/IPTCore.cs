/*
 * COM-visible dual interface for the SDK core: keyed string encryption and decryption, a print
 * request carrying product, file, tax type, client and firm details, per-product integration
 * lookup, and a third-party signup with user and firm details.
 */
using System.Runtime.InteropServices;

namespace Intuit.Applications.PTDesktopSDK.Core.Interface
{
    [ComVisible(true)]
    [Guid("372B5EF2-C432-4F15-A964-D3B9A29637D2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPTCore
    {
        string EncryptString(string key, string data);

        string DecryptString(string key, string encryptedData);

        void SDKPrintRequest(ProductType callingApplication, string fileLocation, string sendToAppId, TaxType taxType,
                             string clientID, string firmName, string firmNumber, string clientMultiGUID,
                             string TaxReturn);
        
        IPTIntegrationInfos GetIntegrationInfos(ProductType productType);

        void ThirdPartySignUp(ProductType callingApplication, string can, string email, string firstName,
                              string lastName, string firmName);
    }
}
