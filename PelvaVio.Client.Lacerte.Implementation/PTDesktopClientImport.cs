using System;
using System.IO;
using System.Linq;
using BelnoRen.Proto;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Import.Interfaces.Visitor;
using PelvaVio.Client.Intuit.Interfaces;

namespace PelvaVio.Client.Lacerte.Implementation
{
    using Client = BelnoRen.Proto.Client;

    /// <summary>
    /// One import run over a tax program's clients: each client record is turned into a client by
    /// the importer's createClient, and each imported client gets the engagement of the tax year.
    /// The program's own files are not imported (returns come through the print pickup).
    /// </summary>
    internal class PTDesktopClientImport : IClientInfoImporter
    {
        private readonly PTSDK _sdk;
        private readonly FirmInfo _firm;
        private readonly string _taxYear;
        private readonly Func<TaxClient, Client> _createClient;

        public PTDesktopClientImport(PTSDK sdk, FirmInfo firm, string taxYear, Func<TaxClient, Client> createClient)
        {
            _sdk = sdk;
            _firm = firm;
            _taxYear = taxYear;
            _createClient = createClient;
        }

        public bool HasExternalUI
        {
            get { return false; }
        }

        public string StateDirectory
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BelnoRen"); }
        }

        public FirmInfo Firm
        {
            get { return _firm; }
        }

        /// <summary>
        /// Tax program imports supply no template.
        /// </summary>
        public bool TryGetTemplate(out TemplateItem item)
        {
            item = null;
            return false;
        }

        public void DiscoverClients(Action<ClientInfo> client, Action<int> progress)
        {
            // Materialised once, so the count used for progress stays fixed during the loop.
            var clients = _sdk.GetClients().ToList();
            for (int ix = 0; ix < clients.Count; ix++)
            {
                client(ClientInfo.ParseFrom(_createClient(clients[ix])));
                // Integer percent of clients done; 3 clients report 33, 66, 100. With no clients
                // the loop never runs, so no progress is reported and nothing divides by zero.
                progress((ix + 1) * 100 / clients.Count);
            }
        }

        public void CreateEngagement(ClientEntity client)
        {
            // The year identity is both the engagement's identity and its alias. Period and Name
            // are the same tax year text, e.g. "2016".
            var year = new Identity.Builder
            {
                Domain = "core.belnoren.com",
                Type = "year",
                Value = _taxYear
            }.Build();

            var engagement = new Engagement.Builder
            {
                Period = _taxYear,
                Name = _taxYear,
                Identity = year,
                Type = "Tax"
            };
            engagement.AddAliases(year);
            client.UpsertTaxEngagement(EngagementInfo.ParseFrom(engagement.Build()));
        }

        public void GetClientFiles(ClientInfo client, ImportManifestInfo manifest)
        {
        }

        public void VisitClient(IClientImportVisitor visitor, ClientInfo client)
        {
        }

        public void Dispose()
        {
        }
    }
}
