using System;
using System.IO;
using System.Linq;
using BelnoRen.Proto;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Intuit.Interfaces;
using PelvaVio.Client.Lacerte.Implementation;
using PelvaVio.Core;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The importer's jobs: the Lacerte/ProSeries importers of 040 over the tax-program SDK (their
    /// print pickup and the tax year of a picked-up return), and 037's offline export of an import
    /// job into encrypted per-client files with its .svimport job file, against the signed-in
    /// client and the stand-in vault server.
    /// </summary>
    [Collection("Services")]
    public class ImporterTests : IDisposable
    {
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.ClientOnly | ServiceLocation.Firm);

        public void Dispose()
        {
            _client.Dispose();
        }

        [Fact]
        public void TheTaxProgramPickupFindsNothingWhileTheSdkIsNotLicensed()
        {
            // As the pickup watcher creates it: the importer type, its importer, its pickup.
            IClientImporter importer = new Lacerte2016Types().Create();
            IFilePickup pickup = importer.CreateFilePickup();

            Assert.NotNull(pickup.WakeHandle);
            // The print folder is known only to an activated SDK: no licence key, no files.
            Assert.False(pickup.HasFiles);
            Assert.Empty(pickup.Files);
            Assert.Throws<ArgumentException>(() => importer.Firm);
        }

        [Theory]
        [InlineData("Lacerte2016", "Organizer", "Individual", "2017", "Individual")]
        [InlineData("Lacerte2016", "TaxReturn", "Partnership", "2016", "Partnership")]
        [InlineData("ProSeries2016", "Organizer", "Organizer", "2016", "Individual")]
        public void APrintedReturnBelongsToTheEngagementOfItsTaxYear(string source, string returnType, string taxType, string period, string qualifier)
        {
            IClientImporterTypes type = source.StartsWith("Lacerte") ? new Lacerte2016Types() : (IClientImporterTypes)new ProSeries2016Types();
            var app = (PTDesktopApp)type.Create();
            var meta = new TaxReturnMetaData { SourceApplication = source, PrintReturnType = returnType, TaxType = taxType, ClientID = "1001" };

            Engagement engagement = app.GetEngagement(null, meta);

            Assert.Equal(period, engagement.Period);
            Assert.Equal(qualifier, engagement.TypeQualifier);
            Assert.Equal(period, engagement.Identity.Value);
        }

        [Fact]
        public void AnOfflineJobStoresEachClientEncryptedAndIsListedAgainAsOffline()
        {
            // The job as the import wizard defines it: offline, into a folder, with a password.
            string jobs = Path.Combine(_client.Home, "SVImport");
            string target = Path.Combine(_client.Home, "offline");
            Directory.CreateDirectory(target);
            Identity firm = new NamedValue("belnorencsv.com", "firm", "F1").ToIdentity();
            ImportState state = new ImportStateList(jobs, firm).CreateNew();
            var definition = new ImportDefinition();
            definition.SetOfflineStore(target, "s3cret");
            state.ImportDefinition = definition;

            // What the offline export hands over for each client: its zip, as a silent upload.
            var client = new ClientInfo(new NamedValue("belnorencsv.com", "client", "A1"), false, "Ann Smith");
            string zip = Path.Combine(_client.Home, "export.zip");
            File.WriteAllText(zip, "PLAIN CONTENT OF THE CLIENT ZIP");
            state.StoreUpdloadFileRequest(client, new FilePickupInfo { PDFFile = zip, Client = client, SilentUpload = true, AppSource = "belnorencsv.com", UploadFileName = "DMS Import for Client A1.zip" });

            string stored = Path.Combine(target, "A1.svce");
            Assert.True(File.Exists(stored));
            Assert.DoesNotContain("PLAIN CONTENT", File.ReadAllText(stored));

            // The saved job comes back from its .svimport file as the same offline job.
            ImportState again = new ImportStateList(jobs, firm).Single();
            Assert.Equal(state.ImportJobId, again.ImportJobId);
            Assert.True(again.IsOfflineImport);
            Assert.Equal(target, again.ImportDefinition.OfflineLocation);
            Assert.Equal("s3cret", again.ImportDefinition.OfflinePassword);
        }
    }
}
