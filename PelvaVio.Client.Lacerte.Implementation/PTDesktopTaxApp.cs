using System.Collections.Generic;
using BelnoRen.Proto;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Intuit.Interfaces;

namespace PelvaVio.Client.Lacerte.Implementation
{
    using Client = BelnoRen.Proto.Client;

    /// <summary>
    /// The importer of one Lacerte or ProSeries year: a client is known by its id in the program
    /// (identity "clientid" in the importer's domain) and, when the program keeps one, by its
    /// multi-year id.
    /// </summary>
    internal class PTDesktopTaxApp : PTDesktopApp
    {
        private readonly string _taxYear;

        internal PTDesktopTaxApp(IClientImporterTypes clientType, PTSDK sdk, string taxYear)
            : base(clientType, sdk)
        {
            _taxYear = taxYear;
        }

        protected override string TaxYear
        {
            get { return _taxYear; }
        }

        protected override IEnumerable<Identity> CreateClientIdList(TaxClient clientInfo)
        {
            yield return new Identity.Builder
            {
                Domain = Domain,
                Type = "clientid",
                Value = MakeDMSClientId(clientInfo)
            }.Build();

            if (!string.IsNullOrWhiteSpace(clientInfo.MultiYearGuid))
                yield return MultiYearGuidId(clientInfo.MultiYearGuid);
        }

        protected override string ClientDisplayName(Client client)
        {
            return ClientInfo.ParseFrom(client).DisplayName;
        }

        protected override string MakeDMSClientId(TaxClient input)
        {
            return input.ClientId;
        }
    }
}
