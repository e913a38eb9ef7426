using System;
using System.IO;
using System.Linq;
using System.Text;
using PelvaVio.Client.Common.Interfaces.Local;
using PelvaVio.Core;
using PelvaVio.Core.Services;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// 021's encrypted local store (SQLite database, key from the account's encryption key
    /// property, folder from its local storage property) for the account the client is signed in
    /// to on the stand-in vault server.
    /// </summary>
    [Collection("Services")]
    public class LocalStorageTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "local-" + Guid.NewGuid().ToString("N"));
        private readonly SignedInClient _client;

        public LocalStorageTests()
        {
            Directory.CreateDirectory(_folder);
            _client = new SignedInClient(ServiceLocation.LocalFileSystem, _folder);
        }

        public void Dispose()
        {
            _client.Dispose();
            try { Directory.Delete(_folder, true); }
            catch (IOException) { }
        }

        [Fact]
        public void ValueIsKeptEncryptedAndReturnedForTheAccount()
        {
            string account = _client.Server.Settings.AccountName;
            ServiceManager.Get<ILocalMetadata>().WriteMetadata(account);
            ILocalDatabase store = ServiceManager.Get<ILocalDatabase>();
            store.EstablishConnection(account, false);

            string hash = store.GetHash("123-45-6789");

            Assert.Equal(hash, store.GetHash("123-45-6789"));
            Assert.Equal("123-45-6789", store.GetSsn(hash));
            // Neither the database nor any other file of the folder holds the value in clear.
            Assert.NotEmpty(Directory.GetFiles(_folder, "*", SearchOption.AllDirectories));
            Assert.DoesNotContain(Directory.GetFiles(_folder, "*", SearchOption.AllDirectories),
                f => Encoding.UTF8.GetString(File.ReadAllBytes(f)).Contains("123-45-6789"));
        }
    }
}
