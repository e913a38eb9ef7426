/*
 * Implements IPTDesktopProSeriesAPI by passing each call to a lazily created HomeBase and
 * converting its results with the HomeBaseExtension methods. The product type given to the
 * constructor fixes the tax product and tax year in the HomeBase configuration, and the HomeBase
 * setter lets another instance take its place. The client list calls pass ReturnType.NA and return
 * an empty list, never null, when HomeBase returns none. The single-client and firm lookups return
 * null in that case instead.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Intuit.Applications.PTDesktopSDK.Core;
using Intuit.Applications.PTDesktopSDK.Integrations.ProSeries.Interface;
using Intuit.Applications.ProSeries.HomeBaseDataAccess;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.Interface;

namespace Intuit.Applications.PTDesktopSDK.Integrations.ProSeries
{
	public class PTDesktopProSeriesAPI : IPTDesktopProSeriesAPI
	{
		private IHomeBase _HomeBase = null;

		/// <summary>
		/// Calling both mapping methods here makes an unsupported product type throw
		/// ArgumentOutOfRangeException when the object is constructed, rather than on first use of
		/// HomeBase.
		/// </summary>
		public PTDesktopProSeriesAPI(ProductType productType)
		{
			var homebaseTaxProduct = productType.GetHomeBaseTaxProduct();
			var homebaseTaxYear = productType.GetHomeBaseTaxYear();
			MyProducType = productType;
		}

		public Intuit.Applications.ProSeries.HomeBaseDataAccess.Interface.IHomeBase HomeBase
		{
			get
			{
				// Built on first read from MyProducType; later reads reuse the same instance
				// unless the setter has replaced it.
				return _HomeBase ?? (_HomeBase = new Intuit.Applications.ProSeries.HomeBaseDataAccess.HomeBase(
					new Intuit.Applications.ProSeries.HomeBaseDataAccess.Configuration()
					{TaxProduct = MyProducType.GetHomeBaseTaxProduct(), TaxYear = MyProducType.GetHomeBaseTaxYear()}));
			}
			set { _HomeBase = value; }
		}

		public ProductType MyProducType { get; private set; }

		public List<PClient> GetClients()
		{
			var clientList = new List<PClient>();

			var returnClients = HomeBase.GetClients(ReturnType.NA);

			if (returnClients != null)
				foreach (var client in returnClients)
				{
					// GetPClient throws for a client whose return type has no TaxType mapping, and
					// that exception ends the whole listing.
					clientList.Add(client.GetPClient());
				}
			return clientList;
		}

		public List<PClient> GetClientsWithPrompt(IWin32Window owner)
		{
			var clientList = new List<PClient>();

			var returnClients = HomeBase.GetClientsWithPrompt(ReturnType.NA, owner);

			if (returnClients != null)
				foreach (var client in returnClients)
				{
					clientList.Add(client.GetPClient());
				}
			return clientList;
		}

		public PClient GetClient(TaxType taxType, string clientId)
		{
			// GetProSeriesTaxType throws before HomeBase is queried when taxType has no mapping.
			var client = HomeBase.GetClientByClientId(taxType.GetProSeriesTaxType(), clientId);

			return client != null
				? client.GetPClient()
				: null;
		}

		public bool IsProgramInstalled()
		{
			return HomeBase.IsProSeriesInstalled();
		}

		public Firm FirmInfo
		{
			get
			{
				var olacFirmInfo = HomeBase.OlacFirmInfo;

                return olacFirmInfo != null
                    ? olacFirmInfo.GetFirmInfo()
                    : null;
			}
		}
	}
}
