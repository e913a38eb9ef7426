using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using PelvaVio.Client.DataModel;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DMS;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Core;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The DMS import source (028) as the import wizard drives it: Lacerte's DMS database read by
    /// DmsDatabase over ODBC through the "BelnoRen DBISAM 4 Driver" (the stand-in of stubs/DBISAM,
    /// registered by the build's odbcinst.ini that ODBCSYSINI names), its clients exported offline
    /// for the signed-in account into encrypted per-client files with the job's .svimport file.
    /// </summary>
    [Collection("Services")]
    public class DmsImportTests : IDisposable
    {
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.ClientOnly | ServiceLocation.Firm | ServiceLocation.LocalFileSystem | ServiceLocation.Service);

        public void Dispose()
        {
            _client.Dispose();
        }

        /// <summary>
        /// A DMS data folder as Lacerte's DMS keeps it: one table file per table (here SQLite
        /// files, as the stand-in driver reads them) and the documents under Detail by record id.
        /// </summary>
        private string CreateDmsFolder()
        {
            string dir = Path.Combine(_client.Home, "DMS");
            Directory.CreateDirectory(Path.Combine(dir, "Detail", "000", "000"));
            File.WriteAllText(Path.Combine(dir, "Detail", "000", "000", "00000001.000"), "%PDF-1.4 return of Ann Smith");
            DbProviderFactory sqlite = DbProviderFactories.GetFactory("Mono.Data.Sqlite");
            var tables = new Dictionary<string, string>
            {
                { "DATA01A", "(Folder_ID INTEGER, Parent_ID INTEGER, RootFolder_ID INTEGER, PidPath VARCHAR(255), Folder_Name VARCHAR(100), Folder_Type INTEGER, Ext_Folder_Type INTEGER, Folder_Pwd VARCHAR(20), Deleted BIT);"
                    + "INSERT INTO DATA01A VALUES (1,-1,1,'1','Smith, Ann',2,1,NULL,0),(2,1,1,'1/2','2016 Tax Return',3,0,NULL,0),(3,-1,3,'3','Bolt',2,1,NULL,0),(4,-1,4,'4','Old Client',2,1,NULL,1)" },
                { "DATA02A", "(Folder_ID INTEGER, Full_Name VARCHAR(100), Client_ID VARCHAR(20), Tax_ID VARCHAR(20), Email VARCHAR(60));"
                    + "INSERT INTO DATA02A VALUES (1,'Ann Smith','A1','111-11-1111','ann@smith.example'),(3,'Bolt, Nut & Sons','B2','22-2222222',NULL),(4,'Old Client','C3',NULL,NULL)" },
                { "DATA11A", "(Folder_ID INTEGER, City VARCHAR(40));INSERT INTO DATA11A VALUES (1,'Springfield'),(3,'Shelbyville'),(4,'Ogdenville')" },
                { "DATA03A", "(Document_ID INTEGER, Folder_ID INTEGER, Document_Name VARCHAR(50), Document_Filename VARCHAR(255), Document_Type INTEGER, Deleted BIT);"
                    + "INSERT INTO DATA03A VALUES (1,2,'Return','return.pdf',0,0)" },
                { "DATA06A", "(Issue_ID INTEGER, Folder_ID INTEGER, Create_Date TIMESTAMP, Issue VARCHAR(255), Resolved BIT, Resolve_Date TIMESTAMP, Resolution VARCHAR(255))" },
                { "DATA07A", "(Owner_ID INTEGER, Owner_Type INTEGER, Category_ID INTEGER);INSERT INTO DATA07A VALUES (1,0,1)" },
                { "DATA08A", "(Category_ID INTEGER, Category_Name VARCHAR(40));INSERT INTO DATA08A VALUES (1,'Individual')" },
                { "DATA10A", "(Name VARCHAR(40), Value BLOB);INSERT INTO DATA10A VALUES ('foldertemplate[2]', CAST('<Folder><Name>Client</Name></Folder>' AS BLOB))" },
            };
            foreach (KeyValuePair<string, string> table in tables)
            {
                using (DbConnection con = sqlite.CreateConnection())
                {
                    con.ConnectionString = "Data Source=" + Path.Combine(dir, table.Key + ".dat");
                    con.Open();
                    using (DbCommand command = con.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE " + table.Key + " " + table.Value;
                        command.ExecuteNonQuery();
                    }
                }
            }
            return dir;
        }

        /// <summary>
        /// The DMS source as the wizard lists it, with the data folder browsed to on its source
        /// page (no DMS is installed here to name it), and the clients it discovers there.
        /// </summary>
        private static PerformImport DmsImport(string dataFolder, AccountNode account, out List<ClientInfo> clients)
        {
            var type = new DmsImportType();
            var import = new PerformImport(new ImportContext(type) { Account = account.Id });
            type.DataFolder = dataFolder;
            clients = ImportTests.Discover(import);
            return import;
        }

        [Fact]
        public void TheClientsOfADmsDatabaseAreImportedWithTheirDocuments()
        {
            AccountNode account = ImportTests.Account();
            List<ClientInfo> clients;
            PerformImport import = DmsImport(CreateDmsFolder(), account, out clients);
            // the deleted client folder is left out
            Assert.Equal(new[] { "Ann Smith", "Bolt, Nut & Sons" }, clients.Select(c => c.DisplayName).ToArray());

            var done = new List<ClientUploadStatus>();
            import.CreateImportClients(2, "dms-job", clients.Count, clients, s => { if (s.IsComplete) lock (done) done.Add(s); }).PerformOperation(p => { });
            Assert.True(done.All(s => s.IsSuccess), String.Join("; ", done.Select(s => s.FailureMessage)));

            using (var conn = new RestConnection(ServiceManager.Get<IHttpRestService>()))
            {
                var names = conn.AccountingRoot.GetFirm(account.Id).GetClients(false).Select(c => c.Name).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { "Ann Smith", "Bolt, Nut & Sons" }, names);
                // Ann Smith's return is in her vault's folder as it was in DMS.
                VaultNode vault = conn.PathRoot.GetAccountById(account.Id).GetVaults(false).Single(v => v.Name == "Ann Smith");
                FolderNode folder = vault.GetFolders(false).Single(f => f.Name == "2016 Tax Return");
                FileNode file = folder.GetFiles(false).Single();
                Assert.Equal("Return.pdf", file.Name);
                Assert.Equal("%PDF-1.4 return of Ann Smith".Length, file.Size);
            }
        }

        [Fact]
        public void AnOfflineDmsJobExportsEachClientIntoAnEncryptedFileAndKeepsItsStatus()
        {
            List<ClientInfo> clients;
            PerformImport import = DmsImport(CreateDmsFolder(), ImportTests.Account(), out clients);
            // the deleted client folder is left out
            Assert.Equal(new[] { "Ann Smith", "Bolt, Nut & Sons" }, clients.Select(c => c.DisplayName).ToArray());

            // the job as the import options define it: offline, into a folder, with a password
            string jobs = Path.Combine(_client.Home, "SVImport"), target = Path.Combine(_client.Home, "offline");
            Directory.CreateDirectory(target);
            var firm = import.Context.Importer.Firm.Aliases.First().ToIdentity();
            ImportState state = new ImportStateList(jobs, firm).CreateNew();
            var definition = state.ImportDefinition;
            definition.SetOfflineStore(target, "s3cret");
            state.ImportDefinition = definition;
            state.SelectedClients = clients;

            var done = new List<ClientUploadStatus>();
            var progress = new List<string>();
            import.CreateOfflineImportClients(state.ImportJobId, clients.Count, clients, state.StoreUpdloadFileRequest,
                s => { progress.Add(s.LastProgressMessage); if (s.IsComplete) { done.Add(s); state.UpdateClientStatus(s); } }).PerformOperation(p => { });
            Assert.True(done.All(s => s.IsSuccess), String.Join("; ", done.Select(s => s.FullExceptionText)));
            // Ann Smith's return, from her client folder's subfolder, went into her zip.
            Assert.Contains(progress, m => m != null && m.Contains("2016 Tax Return/Return.pdf"));

            Assert.Equal(new[] { "A1.svce", "B2.svce" }, Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(n => n).ToArray());
            Assert.DoesNotContain("return of Ann Smith", File.ReadAllText(Path.Combine(target, "A1.svce")));
            // The job comes back from its .svimport file with each client done.
            ImportState again = new ImportStateList(jobs, firm).Single();
            Assert.Equal(state.ImportJobId, again.ImportJobId);
            Assert.True(again.IsOfflineImport);
            Assert.Equal(target, again.ImportDefinition.OfflineLocation);
            Assert.Equal("s3cret", again.ImportDefinition.OfflinePassword);
            foreach (ClientInfo c in clients)
                again.AddClientInfo(c);
            Assert.Equal(2, again.SuccessCount());
        }
    }
}
