/*
 * Converts between HomeBase data-access types and the SDK's Core types: client records into
 * PClient, firm info into Firm, and return types in both directions. It also derives the HomeBase
 * tax product and tax year from a ProductType. Each switch-based mapping throws
 * ArgumentOutOfRangeException for any value without a case, so no input silently falls back to a
 * default.
 */
using System;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.Interface;
using Intuit.Applications.PTDesktopSDK.Core;

namespace Intuit.Applications.PTDesktopSDK.Integrations.ProSeries
{
	public static class HomeBaseExtension
	{
		/// <summary>
		/// Copies the client's fields one to one into a new PClient, with HomePhone becoming
		/// PhoneNumber and ClientUniqueId becoming MultiYearGUID. Only the tax type is converted,
		/// through GetTaxType, so a client whose ReturnType has no case makes this method throw.
		/// </summary>
		public static PClient GetPClient(this IClient client)
		{
			
			var pClient = new PClient
			{
				ClientID = client.ClientId,
				DisplayName = client.DisplayName,
				TaxId = client.TaxId,
				TaxType = client.ReturnType.GetTaxType(),
				Email = client.TaxPayerEmail,
				FaxNumber = client.FaxNumber,
				PhoneNumber = client.HomePhone,
				SpouseEmail = client.SpouseEmail,
				MultiYearGUID = client.ClientUniqueId,
				WorkNumber = client.TaxPayerWorkPhone,
				CellNumber = client.TaxPayerCellPhone,
				SpouseWorkNumber = client.SpouseWorkPhone,
				SpouseCellNumber = client.SpouseCellPhone
			};

			return pClient;

		}

		/// <summary>
		/// Maps the ten listed return types to the TaxType of the same name. GetProSeriesTaxType
		/// covers the same ten values in reverse, so converting a value one way and back returns
		/// the value you started with.
		/// </summary>
		public static TaxType GetTaxType(this ReturnType returnType)
		{
			switch(returnType)
			{
				case ReturnType.F709:
					return TaxType.F709;
				case ReturnType.F706:
					return TaxType.F706;
				case ReturnType.F7213:
					return TaxType.F7213;
				case ReturnType.F7216:
					return TaxType.F7216;
				case ReturnType.F990:
					return TaxType.F990;
				case ReturnType.F990PF:
					return TaxType.F990PF;
				case ReturnType.F990T:
					return TaxType.F990T;
				case ReturnType.F1041:
					return TaxType.F1041;
				case ReturnType.F1041QFT:
					return TaxType.F1041QFT;
				case ReturnType.F1120:
					return TaxType.F1120;
				default:
					// A type not mapped here, such as ReturnType.NA (the client listing's filter,
					// which no client carries), ends up in this branch.
					throw new ArgumentOutOfRangeException("Unexpected homebase return type: " + returnType);
			}
		}

		/// <summary>
		/// PTDesktopProSeriesAPI.GetClient uses this to turn the caller's TaxType into the
		/// ReturnType that HomeBase looks clients up by.
		/// </summary>
		public static ReturnType GetProSeriesTaxType(this TaxType taxType)
		{
			switch (taxType)
			{
				case TaxType.F709:
					return ReturnType.F709;
				case TaxType.F706:
					return ReturnType.F706;
				case TaxType.F7213:
					return ReturnType.F7213;
				case TaxType.F7216:
					return ReturnType.F7216;
				case TaxType.F990:
					return ReturnType.F990;
				case TaxType.F990PF:
					return ReturnType.F990PF;
				case TaxType.F990T:
					return ReturnType.F990T;
				case TaxType.F1041:
					return ReturnType.F1041;
				case TaxType.F1041QFT:
					return ReturnType.F1041QFT;
				case TaxType.F1120:
					return ReturnType.F1120;
				default:
					throw new ArgumentOutOfRangeException("Unexpected TaxType: " + taxType);
			}
		}

		/// <summary>
		/// Five product types resolve to Fiduciary and only FPART resolves to Corporate; any other
		/// value throws. PTDesktopProSeriesAPI passes this result, together with
		/// GetHomeBaseTaxYear, into the HomeBase Configuration.
		/// </summary>
		public static TaxProduct GetHomeBaseTaxProduct(this ProductType productType)
		{
			switch (productType)
			{
				case ProductType.FIEF:
				case ProductType.FCORP:
				case ProductType.FFID:
				case ProductType.FPYMT:
				case ProductType.FNP:
					return TaxProduct.Fiduciary;
				case ProductType.FPART:
					return TaxProduct.Corporate;
				default:
					throw new ArgumentOutOfRangeException("Invalid ProducType: " + productType);
			}
		}

		/// <summary>
		/// Pairs each supported product type with a tax year: for example, FCORP gives Year2014,
		/// and FIEF and FPART both give Year2013. It accepts the same six values as
		/// GetHomeBaseTaxProduct, so for any product type the two methods either both succeed or
		/// both throw.
		/// </summary>
		public static TaxYear GetHomeBaseTaxYear(this ProductType productType)
		{
			switch (productType)
			{
				case ProductType.FIEF:
				case ProductType.FPART:
					return TaxYear.Year2013;
				case ProductType.FCORP:
					return TaxYear.Year2014;
				case ProductType.FFID:
					return TaxYear.Year2015;
				case ProductType.FPYMT:
					return TaxYear.Year2016;
				case ProductType.FNP:
					return TaxYear.Year2017;
				default:
					throw new ArgumentOutOfRangeException("Invalid ProducType: " + productType);
			}
		}

		/// <summary>
		/// CustomerNumber becomes FirmID and FirmName is copied; no other field of the firm info is
		/// carried over.
		/// </summary>
		public static Firm GetFirmInfo(this IOlacFirmInfo olacFirmInfo)
		{
			var firm = new Firm
			{
                FirmID = olacFirmInfo.CustomerNumber,
                FirmName = olacFirmInfo.FirmName
			};

			return firm;
		}
        
	}
}
