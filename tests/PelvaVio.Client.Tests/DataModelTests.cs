/*
 * Runs the REST data model end to end against an in-process vault server that serves both the SOAP
 * web service and the REST node API on one port. The constructor points the configuration at that
 * port, loads two service profiles together, signs in, and polls until a REST connection can read
 * its root. Each test then opens its own RestConnection or seeds the server's store directly, so
 * it can compare what the client sees with what the server holds. Dispose undoes the setup in
 * reverse and restores the environment.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using BelnoRen.Core;
using BelnoRen.Proto;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.DataModel;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Events;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Notification;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;
using StandIn.Vault;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// 027's REST data model as the program joins it: the signed-in client (the services of
    /// Load.Profile.InProc.Test) and the registered REST service (CachedRestService, from
    /// Load.Profile.ClientOnly.Test) against the stand-in vault server run in this process, whose
    /// REST node API the client's setting BelnoRenRestUri points at.
    /// </summary>
    [Collection("Services")]
    public class DataModelTests : IDisposable
    {
        private const string User = "dora@firm.example";
        private const string Password = "Pa55word";
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        /// <summary>
        /// A fresh folder per test instance, so caches and uploaded files from one test never leak
        /// into another; Dispose deletes it.
        /// </summary>
        private readonly string _home = Path.Combine(Path.GetTempPath(), "dm-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can put the variable back; it may be null when the variable was unset.
        /// </summary>
        private readonly string _oldHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly VaultServer _server;
        private readonly SignInListener _events = new SignInListener();

        public DataModelTests()
        {
            // The user's caches live under the application data folder: a folder of this test.
            Directory.CreateDirectory(_home);
            // Set before the profile loads, and for the whole process, which is one reason this
            // class runs in the non-parallel collection.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _home);
            // The SOAP and REST settings share this port because the one server answers both; they
            // are written before LoadProfile so the loaded services see them.
            int port = VaultServer.FreePort();
            ConfigManager.Instance.SetTransientAppProperty("WebServicesUrl", "http://127.0.0.1:" + port + "/WebService.asmx");
            ConfigManager.Instance.SetTransientAppProperty("BelnoRenRestUri", "http://127.0.0.1:" + port + "/");
            ConfigManager.Instance.SetTransientAppProperty("DetectNetwork", "false");
            // The two flags are combined so that the connection services and the REST service come
            // from one load.
            Loader.Instance.LoadProfile(ServiceLocation.InProc | ServiceLocation.ClientOnly, ServiceConfiguration.Test);
            // The account name set here is the one the tests find under the path root and use in
            // node paths.
            _server = VaultServer.Start(new ServerSettings { Port = port, UserName = User, Password = Password, AccountName = "Dora CPA" });

            // Registered before SignIn so that no ConnectionChanged publication is missed.
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(_events);
            ServiceManager.Get<IConnectionManager>().SignIn();
            _events.WaitForSignedIn();
            // The REST service takes the new connection from the same (asynchronous) event.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                // The connection is disposed on every attempt; only NetworkUnavailableException
                // means the REST service is not ready yet, and any other exception ends the wait
                // and fails the constructor.
                try { using (RestConnection conn = Connect()) return conn.PathRoot != null; }
                catch (BelnoRen.Client.NetworkUnavailableException) { return false; }
            }, Timeout));
        }

        /// <summary>
        /// Teardown runs in reverse order: the exit request goes out before the server stops, and
        /// the temporary folder is removed last, after the services are unloaded.
        /// </summary>
        public void Dispose()
        {
            ServiceManager.Get<IEventBroker>().Publish<ExitRequestEventArgs.EventDelegate>(ExitRequestEventArgs.EventTopic, this, new ExitRequestEventArgs(), false);
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(_events);
            _server.Dispose();
            Loader.Instance.Unload();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldHome);
            // An IOException, for example from a file still held open, is ignored so that cleanup
            // cannot fail the test.
            try { Directory.Delete(_home, true); }
            catch (IOException) { }
        }

        /// <summary>
        /// Each call builds a new connection over the registered service, and the caller owns and
        /// disposes it.
        /// </summary>
        private static RestConnection Connect()
        {
            return new RestConnection(ServiceManager.Get<IHttpRestService>());
        }

        [Fact]
        public void BrowsesAccountsClientsFoldersAndFilesOfTheVault()
        {
            // The local content to upload; its size and hash are checked against the server's
            // record later.
            string source = Path.Combine(_home, "return.pdf");
            File.WriteAllText(source, "2015 tax return");
            using (RestConnection conn = Connect())
            {
                // Single also checks that the signed-in user sees exactly one account.
                AccountNode account = conn.PathRoot.GetAccounts(false).Single();
                Assert.Equal("Dora CPA", account.Name);
                // A paid account: the server sends -1, no limit on the number of clients.
                _server.Store.Account.Paid = true;
                Assert.Equal(int.MaxValue, account.RemainingClientsAvailable());

                // A client made through the firm of the account gets its own vault.
                FirmEntity firm = conn.AccountingRoot.GetFirm(account.Id);
                // The client's name becomes the name of its vault, which the second connection
                // finds by that name.
                ClientEntity client = firm.UpsertClient(new ClientInfo(new NamedValue("accounting.belnoren.com", "client", "c-17"), true, "Smith & Co"));
                FolderNode year = client.Vault.CreateFolder("2015");
                // UploadFile creates the file node and UploadVersion sends the content;
                // ReplaceOnConflict.Fail makes a clash with an existing name an error instead of a
                // replacement.
                FileNode file = year.UploadFile(ReplaceOnConflict.Fail, "return.pdf", "signed copy");
                Assert.True(file.UploadVersion(source));
            }

            // A second connection browses what the first one made.
            using (RestConnection conn = Connect())
            {
                // Passing false to each listing asks the server again instead of reusing what the
                // first connection read.
                AccountNode account = conn.PathRoot.GetAccounts(false).Single();
                ClientEntity client = conn.AccountingRoot.GetFirm(account.Id).GetClients(false).Single();
                Assert.Equal("Smith & Co", client.Name);

                VaultNode vault = account.GetVaults(false).Single(v => v.Name == "Smith & Co");
                FolderNode year = vault.GetFolders(false).Single();
                FileNode file = year.GetFiles(false).Single();
                Assert.Equal("2015", year.Name);
                Assert.Equal("return.pdf", file.Name);
                // "2015 tax return" is 15 characters, written as 15 bytes, so the stored size must
                // be 15.
                Assert.Equal(new FileInfo(source).Length, file.Size);
                using (var md5 = MD5.Create())
                    Assert.Equal(Convert.ToBase64String(md5.ComputeHash(File.ReadAllBytes(source))), file.MD5ChecksumBase64);
            }
        }

        [Fact]
        public void ChangingADocumentsPropertiesKeepsItsAssociations()
        {
            // The vault is made directly in the server's store, so the client first meets it when
            // listing.
            _server.Store.CreateFolder(_server.Store.Account.RootFolderId, "Smith", FolderKind.Vault);
            using (RestConnection conn = Connect())
            {
                VaultNode vault = conn.PathRoot.GetAccounts(false).Single().GetVaults(false).Single(v => v.Name == "Smith");
                FileNode file = vault.CreateFolder("2015").UploadFile(ReplaceOnConflict.Fail, "return.pdf");
                var client = new NamedValue("accounting.belnoren.com", "client", "c-17");
                // Two separate SetProperties calls: the assertions show that the second one, which
                // adds a tag, keeps the client association the first one stored.
                file.SetProperties(p => p["client.accounting.belnoren.com"].Add(client));
                file.SetProperties(p => p.Tags.Add("signed"));

                // Passing false reads the properties back from the server rather than from what
                // this node holds.
                DocPropertyInfo stored = file.GetProperites(false);
                Assert.Equal(new[] { client }, stored["client.accounting.belnoren.com"]);
                Assert.Equal(new[] { "signed" }, stored.Tags);
            }
        }

        [Fact]
        public void CachedListingIsServedUntilTheServerReportsTheChange()
        {
            StoreFolder root = _server.Store.GetFolder(_server.Store.Account.RootFolderId);
            StoreFolder archive = _server.Store.CreateFolder(root.Id, "Archive", FolderKind.Vault);
            _server.Store.CreateFolder(archive.Id, "2014");
            // 2014 is created before 2013, yet the listing expects 2013 first, so the listing
            // comes back ordered by name.
            StoreFolder old = _server.Store.CreateFolder(archive.Id, "2013");

            // The cached flag applies at every level, from accounts down to the folders of the
            // Archive vault.
            Func<bool, string[]> list = cached =>
            {
                using (RestConnection conn = Connect())
                    return conn.PathRoot.GetAccounts(cached).Single().GetVaults(cached).Single(v => v.Name == "Archive")
                        .GetFolders(cached).Select(f => f.Name).ToArray();
            };
            Assert.Equal(new[] { "2013", "2014" }, list(false));

            // Removed behind the client's back: the cached listing still has it, a fresh one not.
            _server.Store.DeleteFolder(old.Id);
            Assert.Equal(new[] { "2013", "2014" }, list(true));
            Assert.Equal(new[] { "2014" }, list(false));

            // A removal the server reports (activity log) drops the child from the cached listing.
            _server.Store.CreateFolder(archive.Id, "2012");
            // A fresh listing puts 2012 into the cache, so the later removal has an entry to drop.
            Assert.Equal(new[] { "2012", "2014" }, list(false));
            StoreFolder gone = _server.Store.ChildFolders(archive.Id).Single(f => f.Name == "2012");
            _server.Store.DeleteFolder(gone.Id);
            // The store ids are turned into the Vault: and Folder: ids that an activity log entry
            // carries, as the server would report them.
            RestObjectChangedEventArgs.Publish(this, new RestObjectChangedEventArgs(new[]
            {
                new RestObjectChange(new ActivityLogUpdate
                {
                    EventCategory = ActivityLogEventCategory.CategoryDelete,
                    ParentFolderIsVault = true,
                    VaultId = "Vault:" + Uuid(archive.Id),
                    ElementId = "Folder:" + Uuid(gone.Id),
                })
            }));
            // The change event is handled asynchronously, so the test polls until the cached
            // listing has dropped 2012.
            Assert.True(SpinWait.SpinUntil(() => list(true).SequenceEqual(new[] { "2014" }), Timeout));
        }

        [Fact]
        public void MissingNodeIsReportedAsObjectNotFound()
        {
            using (RestConnection conn = Connect())
            {
                // ThrowsAny accepts any exception, and the next line pins down its exact type.
                var error = Assert.ThrowsAny<Exception>(() => conn.GetFromPath("/nodes/pth/Dora CPA/No such vault"));
                Assert.IsType<SV_ObjectNotFound>(error);
                Assert.True(error.IsObjectNotFound());
                RestObject node;
                // The Try form reports the same missing node by returning false instead of
                // throwing.
                Assert.False(conn.TryCreateObject("/nodes/pth/Dora CPA/No such vault", out node));
            }
        }

        [Fact]
        public void NodeArrayRoundTripsWithoutChildren()
        {
            // The vault node carries one child, which serialization is expected to strip.
            var folder = new NodeResponse.Types.Message.Builder { Uri = "/nodes/pth/A/V", Name = "V", NodeType = NodeType.VaultNode, TotalChildren = 1 }
                .AddChildren(new NodeResponse.Types.Message.Builder { Uri = "/nodes/pth/A/V/x.pdf", Name = "x.pdf", NodeType = NodeType.FileNode })
                .Build();
            var file = new NodeResponse.Types.Message.Builder { Uri = "/nodes/pth/A/y.pdf", Name = "y.pdf", NodeType = NodeType.FileNode, Size = 300 }.Build();

            // There is no service behind this connection: serializing and deserializing need no
            // server.
            using (var conn = new RestConnection((IHttpRestService)null))
            {
                byte[] bytes = RestConnection.SerializeArray(new RestObject[] { new VaultNode(conn, folder), new FileNode(conn, file) });
                RestObject[] back = conn.DeserializeArray(bytes).ToArray();

                // Each node is its varint length and its bytes; a zero length ends the list.
                Assert.Equal(0, bytes[bytes.Length - 1]);
                Assert.IsType<VaultNode>(back[0]);
                Assert.IsType<FileNode>(back[1]);
                Assert.Equal(new[] { "/nodes/pth/A/V", "/nodes/pth/A/y.pdf" }, back.Select(o => o.NodePath));
                Assert.Equal(300, ((FileNode)back[1]).Size);
                // Children are stripped: only the selected nodes travel.
                int stripped = folder.ToBuilder().ClearChildren().Build().SerializedSize;
                // Every node here is shorter than 128 bytes, so each varint length takes one byte;
                // if the stripped vault were 40 bytes and the file 35, the total would be
                // 1+40+1+35+1 = 78.
                Assert.Equal(1 + stripped + 1 + file.SerializedSize + 1, bytes.Length);
            }
        }

        /// <summary>
        /// Store ids are GUID strings; the encoded form is what the activity log ids carry after
        /// their prefix.
        /// </summary>
        private static string Uuid(string storeId)
        {
            return PelvaVio.Core.Utils.UniqueId.Encode(new Guid(storeId));
        }

        /// <summary>Answers the login request with the account's password and waits for the signed-in state.</summary>
        private sealed class SignInListener
        {
            /// <summary>
            /// Unlike the listener in the connection tests, this one always answers with the right
            /// password and only waits for the signed-in state.
            /// </summary>
            private readonly BlockingCollection<SignInStatus> _states = new BlockingCollection<SignInStatus>();

            [EventSubscription("event://PelvaVio/LoginRequest")]
            public void OnLoginRequest(object sender, VaultLoginEventArgs args)
            {
                args.Data.Username = User;
                args.Data.Password = Password;
            }

            [EventSubscription("event://PelvaVio/ConnectionChanged")]
            public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
            {
                _states.Add(args.Data.SignInStatus);
            }

            public void WaitForSignedIn()
            {
                // States that come before SignedIn are taken and dropped; each take waits up to
                // the 30-second timeout.
                SignInStatus state;
                do
                    Assert.True(_states.TryTake(out state, Timeout), "waiting for sign-in");
                while (state != SignInStatus.SignedIn);
            }
        }
    }
}
