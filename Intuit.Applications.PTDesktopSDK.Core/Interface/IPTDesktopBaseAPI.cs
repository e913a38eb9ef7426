/*
 * Lists the firm's clients, finds one by tax type and id, reads the firm's details, and checks
 * whether a product is installed.
 */
using System.Collections.Generic;

namespace Intuit.Applications.PTDesktopSDK.Core.Interface
{
    public interface IPTDesktopBaseAPI
    {
        List<PClient> GetClients();

        PClient GetClient(TaxType taxType,string clientID);

        Firm GetFirmInfo();

        bool IsProgramInstalled(ProductType product);
    }
}
