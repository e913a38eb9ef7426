using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Local;
using PelvaVio.Client.Misc.UI.Dialogs;
using PelvaVio.Core;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using StandIn.Vault;
using Xunit;
using Assert = Xunit.Assert;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// 021's encrypted local store (SQLite database, key from the account's encryption key
    /// property, folder from its local storage property) for the account the client is signed in
    /// to on the stand-in vault server, whose LocalStoragePath makes the account LOCAL. The
    /// store's services and the Account Properties dialog's handler are the program's: the lines
    /// of its own profile (016 Load.Profile.Client.Production) that register them. The account's
    /// folder is missing at first, and the store is made in an empty folder chosen in the dialog.
    /// </summary>
    [Collection("Services")]
    public class LocalStorageTests : IDisposable
    {
        private static readonly string[] LocalServices = { "ILocalMetadata,", "ILocalEncryption,", "ILocalDatabase,", "ILocalDataProcessor,", "AccountPropertiesHandler," };

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "local-" + Guid.NewGuid().ToString("N"));
        private readonly SignedInClient _client;
        private readonly List<ILoadStrategy> _programServices;

        public LocalStorageTests()
        {
            Directory.CreateDirectory(_folder);
            _client = new SignedInClient(ServiceLocation.LocalFileSystem | ServiceLocation.ClientOnly | ServiceLocation.Service, _folder + "-missing");
            _programServices = SignedInClient.LoadProgramServices(l => LocalServices.Any(l.Contains));
        }

        public void Dispose()
        {
            _programServices.ForEach(s => s.Unload());
            _client.Dispose();
            try { Directory.Delete(_folder, true); }
            catch (IOException) { }
        }

        /// <summary>Once the program opens Account Properties, chooses the empty folder in it and clicks OK.</summary>
        private void ChooseTheFolderInAccountProperties()
        {
            new Thread(() =>
            {
                AccountPropertiesDlg dialog;
                while ((dialog = Application.OpenForms.OfType<AccountPropertiesDlg>().FirstOrDefault(f => f.Visible)) == null)
                    Thread.Sleep(100);
                dialog.Invoke(new MethodInvoker(() =>
                {
                    dialog.DialogBody.Controls.OfType<TextBox>().Single().Text = _folder;
                    dialog.AcceptButton.PerformClick();
                }));
            }) { IsBackground = true }.Start();
        }

        private string[] FilesOfTheFolder()
        {
            return Directory.GetFiles(_folder, "*", SearchOption.AllDirectories);
        }

        [Fact]
        public void ValueIsKeptEncryptedAndReturnedForTheAccount()
        {
            ChooseTheFolderInAccountProperties();
            ILocalDatabase store = ServiceManager.Get<ILocalDatabase>();
            store.EstablishConnection(_client.Server.Settings.AccountName);

            string hash = store.GetHash("123-45-6789");

            Assert.Equal(hash, store.GetHash("123-45-6789"));
            Assert.Equal("123-45-6789", store.GetSsn(hash));
            // Neither the database nor any other file of the folder holds the value in clear.
            Assert.NotEmpty(FilesOfTheFolder());
            Assert.DoesNotContain(FilesOfTheFolder(), f => Encoding.UTF8.GetString(File.ReadAllBytes(f)).Contains("123-45-6789"));
        }

        [Fact]
        public void UploadOfALocalAccountIsKeptEncryptedInItsFolderAndDownloadsAsSent()
        {
            ChooseTheFolderInAccountProperties();
            // Compressible and over the compression threshold, so the client keeps it gzipped.
            byte[] content = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("Client 1040 worksheet line; ", 800)));
            string file = Path.Combine(_client.Home, "worksheet.txt");
            File.WriteAllBytes(file, content);
            DocUpload upload = DocUpload.New();
            upload.Name = "worksheet.txt";
            upload.FileExtension = ".txt";
            upload.ParentId = _client.Server.Store.Account.RootFolderId;
            upload.DocAttachments.Add(DocAttachment.New(ServiceManager.Get<IManagedTempFileService>().CreateFrom(file, true)));

            Assert.Equal(CompleteStatus.Success, SignedInClient.Run(status => ServiceManager.Get<ITransferManager>().CreateUploadTask(new[] { upload }, true)(status)).Success);

            // The server lists the document and holds none of its bytes; the folder holds them encrypted.
            StoreDocument listed = _client.Server.Store.DocumentsIn(upload.ParentId).Single(d => d.Name == "worksheet.txt");
            Assert.Empty(_client.Server.Store.ReadBytes(listed.Id));
            byte[] kept = File.ReadAllBytes(Assert.Single(FilesOfTheFolder(), f => f.EndsWith(".enc")));
            Assert.False(kept[0] == 0x1f && kept[1] == 0x8b, "the kept file is plain gzip");
            Assert.DoesNotContain("worksheet line", Encoding.UTF8.GetString(kept));

            // Save As: the download task decrypts the kept file into the chosen path.
            string saved = Path.Combine(_client.Home, "saved.txt");
            CompleteDetail detail = SignedInClient.Run(status => ServiceManager.Get<ITransferManager>().CreateDownloadTask(DocInfoInfo.GetDocumentById(listed.Id), ServiceManager.Get<IManagedTempFileService>().Create(saved), false)(status));
            Assert.Equal(CompleteStatus.Success, detail.Success);
            Assert.Equal(content, File.ReadAllBytes(saved));
        }
    }
}
