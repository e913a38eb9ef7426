/*
 * Declares the Lacerte 2016 API contract on top of the base API: write-only slots for injected COM
 * application objects, plus a login probe.
 */
using Intuit.Applications.PTDesktopSDK.Core.Interface;

namespace Intuit.Applications.PTDesktopSDK.Integrations.Lacerte2016.Interface
{
    public interface IPTDesktopLacerteAPI : IPTDesktopBaseAPI
    {
        WTax.ITaxApplication TaxApplicationImpl { set; }

        WTax.IOBIRTaxApp OBIRTaxAppImpl { set; }

        void IsLoggedIn();
    }
}
