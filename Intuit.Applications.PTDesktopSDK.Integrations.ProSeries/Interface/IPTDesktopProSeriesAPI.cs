/*
 * Declares the client lookup, install check and firm info operations of a ProSeries integration,
 * all returning Core types such as PClient and Firm.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Intuit.Applications.PTDesktopSDK.Core;

namespace Intuit.Applications.PTDesktopSDK.Integrations.ProSeries.Interface
{
	public interface IPTDesktopProSeriesAPI
	{
		List<PClient> GetClients();
		List<PClient> GetClientsWithPrompt(IWin32Window owner);
		PClient GetClient(TaxType returnType, string clientId);
		bool IsProgramInstalled();
		Firm FirmInfo { get; }
	}
}
