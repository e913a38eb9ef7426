/*
 * Reads clients, one client by tax type and ID, firm details, and whether a product is installed.
 */
using System.Collections.Generic;

namespace Intuit.Applications.PTDesktopSDK.Core.Interface
{
    public interface IPTDesktopBaseAPI
    {
        List<PClient> GetClients();

        PClient GetClient(TaxType taxType, string clientID);

        Firm GetFirmInfo();

        bool IsProgramInstalled(ProductType product);
    }
}
