/*
 * Declares the SDK API for the tax application, adding setters that inject the two COM objects it
 * uses.
 */
using Intuit.Applications.PTDesktopSDK.Core.Interface;
using irsInt = WTax;

namespace Intuit.Applications.PTDesktopSDK.Integrations.Lacerte.Interface {
	public interface IPTDesktopLacerteAPI : IPTDesktopBaseAPI {
		irsInt.ITaxApplication TaxApplicationImpl { set; }
		irsInt.IOBIRTaxApp OBIRTaxAppImpl { set; }
	}
}
