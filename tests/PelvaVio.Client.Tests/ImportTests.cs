using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PelvaVio.Client.DataModel;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Controllers;
using PelvaVio.Client.DataModel.GettingStarted;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Client.Import.Implementation.CsvImport.BelnoRenImport;
using PelvaVio.Client.Import.Implementation.CsvImport.EFileCabinetImport;
using PelvaVio.Client.Import.Implementation.CsvImport.OutlookImport;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Core;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// 037's client import as the import wizard drives it: a CSV source read through its importer
    /// type (with the LumenWorks CSV reader stand-in), the clients discovered, then imported through
    /// PerformImport into the firm of the signed-in account on the stand-in vault server (REST service from Load.Profile.ClientOnly.Test,
    /// the adapter registry and the CSV adapter from Load.Profile.Firm.Test).
    /// </summary>
    [Collection("Services")]
    public class ImportTests : IDisposable
    {
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.ClientOnly | ServiceLocation.Firm);

        public void Dispose()
        {
            _client.Dispose();
        }

        private static RestConnection Connect()
        {
            return new RestConnection(ServiceManager.Get<IHttpRestService>());
        }

        /// <summary>The signed-in user's account, once the REST service has the connection (DmsImportTests uses it too).</summary>
        internal static AccountNode Account()
        {
            AccountNode account = null;
            Exception last = null;
            // The REST service takes the new connection from the (asynchronous) sign-in event.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                try { using (RestConnection conn = Connect()) account = conn.PathRoot.GetAccounts(false).Single(); return true; }
                catch (BelnoRen.Client.NetworkUnavailableException e) { last = e; return false; }
            }, SignedInClient.Timeout), "waiting for the REST service: " + last);
            return account;
        }

        private string WriteCsv(params string[] lines)
        {
            string path = Path.Combine(_client.Home, "clients.csv");
            File.WriteAllLines(path, lines);
            return path;
        }

        internal static List<ClientInfo> Discover(PerformImport import)
        {
            var found = new List<ClientInfo>();
            import.CreateDiscoverClients(found.Add).PerformOperation(p => { });
            return found;
        }

        [Fact]
        public void ImportsTheClientsOfABelnoRenCsvFileIntoTheFirm()
        {
            string csv = WriteCsv(
                "Client ID,FEIN/SSN,Client Type,First Name,Last Name,Company Name,Email,Tags",
                "A1,111-11-1111,Individual,Ann,Smith,,ann@smith.example,VIP;vip",
                "B2,22-2222222,Partnership,,,\"Bolt, Nut & Sons\",office@bolt.example,",
                "A1,,Individual,Bob,Smith,,,");
            AccountNode account = Account();
            // The source as the wizard offers it: the CSV adapter registered by Load.Profile.Firm.Test.
            IClientImporterTypes type = ServiceManager.Get<IClientImporterFactory>().Enumerate.Single(t => t.Name == "belnoren");
            type.DataFile = csv;
            var context = new ImportContext(type) { Account = account.Id };
            var import = new PerformImport(context);

            List<ClientInfo> clients = Discover(import);
            // The second A1 row is the spouse of the first: one client of two persons.
            Assert.Equal(new[] { "Smith, Ann and Bob", "Bolt, Nut & Sons" }, clients.Select(c => c.DisplayName).ToArray());

            // Imported as the wizard starts it: in a migration batch of the account, each client
            // upserted into the firm of the account; the batch is closed at the end.
            var done = new List<ClientUploadStatus>();
            import.CreateImportClients(2, "job-1", clients.Count, clients, s => { if (s.IsComplete) lock (done) done.Add(s); }).PerformOperation(p => { });
            Assert.True(done.All(s => s.IsSuccess), String.Join("; ", done.Select(s => s.FailureMessage)));
            Assert.Equal(2, done.Count);

            using (RestConnection conn = Connect())
            {
                var names = conn.AccountingRoot.GetFirm(account.Id).GetClients(false).Select(c => c.Name).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { "Bolt, Nut & Sons", "Smith, Ann and Bob" }, names);
                // each client has its vault
                Assert.Equal(names, conn.PathRoot.GetAccountById(account.Id).GetVaults(false).Select(v => v.Name).Where(names.Contains).OrderBy(n => n).ToArray());
            }
            Assert.Null(import.GetExistingBatch("job-1"));
        }

        [Fact]
        public void AClientPastTheTrialsImportAllowanceIsRefusedWithThePurchaseLink()
        {
            _client.Server.Store.Account.TrialImportAllowance = 1;
            string csv = WriteCsv("Client ID,FEIN/SSN,Client Type,First Name,Last Name,Company Name", "A1,,Individual,Ann,Smith,", "B2,,Partnership,,,Bolt");
            AccountNode account = Account();
            Assert.Equal(1, account.RemainingClientsAvailable());
            var import = new PerformImport(new ImportContext(new BelnoRenType { DataFile = csv }) { Account = account.Id });
            List<ClientInfo> clients = Discover(import);

            var done = new List<ClientUploadStatus>();
            import.CreateImportClients(1, "job-1", clients.Count, clients, s => { if (s.IsComplete) done.Add(s); }).PerformOperation(p => { });
            Assert.Equal(new[] { true, false }, done.Select(s => s.IsSuccess).ToArray());
            // as 020's status page reads it: the trial-limit code and its corrective link
            var refusal = Assert.IsAssignableFrom<BelnoRen.Core.SVException>(done[1].Exception.GetBaseException());
            Assert.Equal(unchecked((int)0xE1010027), refusal.ErrorCode);
            Assert.Equal(_client.Server.BaseUrl + "purchase", refusal.CorrectiveLink);
            account.Refresh();
            Assert.Equal(0, account.RemainingDmsImports());
        }

        [Fact]
        public void GettingStartedReplacesTheAccountsTemplatesWithTheClientAndTaxYearTemplates()
        {
            AccountNode account = Account();
            // The final template of the wizard: a permanent file folder and a tax engagement
            // folder per year holding the tax returns and the client's copies.
            var final = new TemplateInfo();
            final.Template.AddFolder("Permanent").FolderType = TemplateItem.FolderTypes.Miscellaneous;
            TemplateItem year = final.Template.AddFolder("replace:%YEAR% Tax");
            year.FolderType = TemplateItem.FolderTypes.TaxEngagement;
            year.AddFolder("Returns").FolderType = TemplateItem.FolderTypes.TaxReturns;
            year.AddFolder("Client Tax Returns").FolderType = TemplateItem.FolderTypes.ClientTaxReturns;
            var controller = new GettingStartedController(account.Id) { FinalTemplate = final };

            // the wizard's Save, Previous, then Save again: the wizard's own template keeps its folders
            controller.Save();
            controller.Save();
            Assert.Same(year, final.Template.Folders[1]);

            TemplateList templates = account.GetTemplates();
            ITemplateInfo client = templates.GetTemplatesFor("BelnoRen.Accounting.Client").Single();
            Assert.Equal("Intuit.Accounting.DMS.ClientTemplate2", client.Id);
            Assert.Equal(new[] { "replace:%DISPLAYNAME%" }, client.Folders.Select(f => f.Name).ToArray());
            Assert.Equal(new[] { "Permanent" }, client.Folders[0].Folders.Select(f => f.Name).ToArray());
            ITemplateInfo tax = templates.GetTemplatesFor("BelnoRen.Accounting.TaxEngagement").Single();
            Assert.Equal(new[] { "replace:%YEAR% Tax" }, tax.Folders.Select(f => f.Name).ToArray());
            // the import's folder mapping for DMS sources and the engagement names' pattern
            Assert.Equal(2, account.GetMigrationSettings("dms.intuit.com").MigrationControl.EntitiesCount);
            Assert.Equal(@"^(?<Year>\d\d\d\d)\ Tax$", account.GetProperty("dms.migration.belnoren.com", "tax_engagement_expression", false));

            // A client created now gets its vault laid out by the client template.
            using (RestConnection conn = Connect())
            {
                conn.AccountingRoot.GetFirm(account.Id).UpsertClient(new ClientInfo(new NamedValue("belnorencsv.com", "client", "E5"), false, "Eve Park"));
                VaultNode vault = conn.PathRoot.GetAccountById(account.Id).GetVaults(false).Single(v => v.Name == "Eve Park");
                Assert.Equal(new[] { "Permanent" }, vault.GetFolders(false).Select(f => f.Name).ToArray());
            }
        }

        [Fact]
        public void AMalformedRowIsSkippedAndTheRowAfterItMarkedInvalid()
        {
            string csv = WriteCsv(
                "Client ID,FEIN/SSN,Client Type,First Name,Last Name,Company Name",
                "A1,,Individual,Ann,Smith,",
                "B2,,Individual,\"Bea\"x,Bad,",
                "C3,,Individual,Cy,Low,",
                "D4,,Martian,Dan,Odd,");
            var import = new PerformImport(new ImportContext(new BelnoRenType { DataFile = csv }));
            var state = new ImportState(Path.Combine(_client.Home, "job.svimport"));

            List<ClientInfo> clients = Discover(import);
            Assert.Equal(new[] { "Smith, Ann", "Low, Cy", "Odd, Dan" }, clients.Select(c => c.DisplayName).ToArray());
            // the row read after the skipped one, and the row of an unknown client type
            Assert.Equal(new[] { false, true, true }, clients.Select(state.IsInvalid).ToArray());
        }

        [Theory]
        [InlineData("efilecabinet", "Customer #,Company Name,First Name,Last Name,Federal ID # (SSN)|E1,,Ann,Smith,111-11-1111|E2,Bolt LLC,,,22-2222222|E1,,Bob,Smith,|E3,,\"Cy\"x,Bad,|E4,,Dan,Odd,",
            "Smith, Ann and Bob|Bolt LLC|Odd, Dan", "tax_id_client_id")]
        [InlineData("outlook", "First Name,Last Name,Company,E-mail Address|Ann,Smith,,ann@smith.example|,,Bolt LLC,|\"Cy\"x,Bad,,|Dan,Odd,,",
            "Smith, Ann|Bolt LLC|Odd, Dan", "outlookImportId")]
        public void TheEFileCabinetAndOutlookFormatsAreReadByTheirOwnColumns(string format, string lines, string names, string identity)
        {
            IClientImporterTypes type = format == "outlook" ? (IClientImporterTypes)new OutlookType() : new EFileCabinetType();
            type.DataFile = WriteCsv(lines.Split('|'));
            var import = new PerformImport(new ImportContext(type));
            var state = new ImportState(Path.Combine(_client.Home, "job.svimport"));

            List<ClientInfo> clients = Discover(import);
            // eFileCabinet merges a repeated customer number as the spouse; the company column makes an organization
            Assert.Equal(names.Split('|'), clients.Select(c => c.DisplayName).ToArray());
            // the malformed row is skipped and the row read after it marked invalid
            Assert.Equal(new[] { false, false, true }, clients.Select(state.IsInvalid).ToArray());
            // each format files its clients under its own import's identity
            Assert.All(clients, c => Assert.Equal(identity, c.Identity.Key));
        }

        [Theory]
        [InlineData("2015_C0001_Smith John_1040_Individual.pdf", null, "1040.taxreturn.tags.accounting.belnoren.com")]
        [InlineData("Complete Return for C0001.pdf", null, "complete.taxreturn.tags.accounting.belnoren.com")]
        [InlineData("E-file Acceptance Letter C0001.pdf", "Final", "acceptanceletter.efile.tags.accounting.belnoren.com")]
        [InlineData("Complete Return for C0001.pdf", "Organizer", "organizer.tags.accounting.belnoren.com")]
        [InlineData("scan 17.pdf", null, "misc.tags.core.belnoren.com")]
        public void APickedUpTaxFileIsTaggedByWhatItsNameTells(string name, string returnType, string tag)
        {
            var file = new FilePickupInfo { PDFFile = Path.Combine(_client.Home, name), ReturnType = returnType, AppSource = "lacerte" };
            Assert.Equal(new[] { tag }, file.GetDocProperties().Tags.ToArray());
        }

        [Fact]
        public void AnImportJobKeepsItsSelectionAndClientStatusAcrossRuns()
        {
            string file = Path.Combine(_client.Home, "job.svimport");
            var clients = new[]
            {
                new ClientInfo(new NamedValue("belnorencsv.com", "client", "A1"), false, "Ann Smith"),
                new ClientInfo(new NamedValue("belnorencsv.com", "client", "B2"), true, "Bolt"),
            };
            var state = new ImportState(file);
            string job = state.ImportJobId;
            state.SelectedClients = clients;
            var failed = new ClientUploadStatus(clients[1]);
            failed.SetFailure(new InvalidOperationException("no vault"));
            state.UpdateClientStatus(failed);

            var again = new ImportState(file);
            foreach (ClientInfo c in clients)
                again.AddClientInfo(c);
            Assert.Equal(job, again.ImportJobId);
            Assert.Equal(new[] { "Ann Smith" }, again.SelectedClients.Select(c => c.DisplayName).ToArray());
            ImportStatus status;
            DateTime when;
            string message;
            Assert.True(again.GetClientStatus(clients[1], out status, out when, out message));
            Assert.Equal(ImportStatus.STATUS_FAILED, status);
            Assert.Equal("no vault", message);
        }
    }
}
