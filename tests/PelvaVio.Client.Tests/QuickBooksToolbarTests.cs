using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Interop.QBFC7;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.QuickbookReport.UI.Dialogs;
using PelvaVio.Client.QuickbookReport.UI.Panels;
using PelvaVio.Client.QuickBooks;
using PelvaVio.Client.QuickBooks.Interfaces;
using PelvaVio.Client.QuickBooks.QBQueries;
using PelvaVio.Client.Toolbar.UI.Backup;
using PelvaVio.Client.Toolbar.UI.State;
using PelvaVio.Client.Toolbar.UI.State.ToolbarStates;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using StandIn.Vault;
using Xunit;
using Assert = Xunit.Assert;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The QuickBooks side of the client (044's host context and data layer, 058's company backup,
    /// 025's item details, 044's report queries; services of Load.Profile.Group.Test) signed in to
    /// the stand-in vault server, with the stand-in QuickBooks having a company file of the test's
    /// own open. The host context is the one the context manager gives for a QuickBooks host once
    /// 058's QuickBooksUICreator has registered 044's QBHostContextManager, as the program joins them;
    /// the report's request handler and task UI are the lines of the program's own profile.
    /// </summary>
    [Collection("Services")]
    public class QuickBooksToolbarTests : IDisposable
    {
        private const string Invoice1 = "1A-1200000010", Invoice2 = "1B-1200000011";
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.LocalFileSystem | ServiceLocation.ClientOnly | ServiceLocation.Service | ServiceLocation.Group);
        private readonly string _companyFile;
        private readonly QBHostInfo _host = new QBHostInfo(IntPtr.Zero, IntPtr.Zero, "QuickBooks", "QuickBooks Pro", 19, 0, "US");
        private readonly QuickBooksDetails _details;
        private readonly QBHostContext _hostContext;
        private readonly List<ILoadStrategy> _reportServices;

        public QuickBooksToolbarTests()
        {
            try
            {
                string folder = Path.Combine(_client.Home, "Company Files");
                Directory.CreateDirectory(folder);
                _companyFile = Path.Combine(folder, "Rock Ridge.QBW");
                File.WriteAllText(_companyFile, "<QBCompanyFile><CompanyRet><CompanyName>Rock Ridge Landscaping</CompanyName></CompanyRet>"
                    + Invoice(Invoice1, "1001") + Invoice(Invoice2, "1002") + "</QBCompanyFile>");
                QuickBooksCompany.SetRunning(_companyFile);
                _details = new QuickBooksDetails(_companyFile, _host);
                // the program's QuickBooks start: the UI provider registers 044's host context manager
                ServiceManager.Get<IContextUIProvider>();
                _hostContext = (QBHostContext)ServiceManager.Get<IContextManager>()[_host];
                _reportServices = SignedInClient.LoadProgramServices(l => l.Contains("QuickbookReport.UI."));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        private static string Invoice(string id, string number)
        {
            return string.Format("<InvoiceRet><TxnID>{0}</TxnID><CustomerRef><FullName>Hillcrest HOA</FullName></CustomerRef><TxnDate>2026-11-03</TxnDate><RefNumber>{1}</RefNumber><Subtotal>100.00</Subtotal></InvoiceRet>", id, number);
        }

        public void Dispose()
        {
            QuickBooksCompany.SetStopped();
            if (_reportServices != null)
                _reportServices.ForEach(s => s.Unload());
            _client.Dispose();
        }

        private VaultStore Store { get { return _client.Server.Store; } }

        /// <summary>Links the open company to a new vault context, as the Add Company dialog's OK does.</summary>
        private IApplicationContext Provision(bool backupOnEveryClose)
        {
            string name;
            _details.ReadAssociation(out name);
            var provision = new ProvisonCompanyContext(_host, _details.CreateNew(name));
            provision.BackupOn = backupOnEveryClose;
            provision.BackupTimes = 1;
            return _hostContext.ProvisionDatabase(provision);
        }

        /// <summary>Attaches a file to a transaction of the linked company, as the toolbar's attach does.</summary>
        private IItemDataDetails AttachReceipt(string txnId)
        {
            IItemDataDetails invoice = ServiceManager.Get<IItemDataDetailsFactory>().Create(_details, new ItemObjectIdentifier(_details, "Invoice", txnId));
            Assert.Equal(DataState.Existing, invoice.State);

            string file = Path.Combine(_client.Home, "receipt.pdf");
            File.WriteAllText(file, "%PDF-1.4 receipt");
            DocUpload upload = invoice.CreateDocUpload();
            upload.Name = "receipt";
            upload.FileExtension = ".pdf";
            upload.DocAttachments.Add(DocAttachment.New(file));
            Assert.Equal(CompleteStatus.Success, SignedInClient.Run(status => ServiceManager.Get<IQueueManager>().Upload(status, new ImmediateQueue().MakeSilent(), upload)).Success);

            // (the queue completes when the transfer manager has the upload; the server files it after)
            Assert.True(SpinWait.SpinUntil(() => Store.DocumentsIn(invoice.Folder).Any(), SignedInClient.Timeout), "waiting for the upload");
            return invoice;
        }

        [Fact]
        public void ProvisioningTheOpenCompanyLinksItToAVaultContextWithFoldersForItsTransactions()
        {
            string name;
            Assert.Null(_details.ReadAssociation(out name));
            Assert.Equal("Rock Ridge Landscaping", name);

            IApplicationContext linked = Provision(false);

            Assert.Same(linked, _hostContext.Current);
            Assert.True(_hostContext.Access.HasAccess);
            // the link is kept in the company file, and the vault knows the company by it
            Assert.Equal(linked.Id, _details.ReadAssociation(out name));
            StoreAppContext context = Store.FindAppContexts(null, null, null, "QuickBooks", linked.Id).Single();
            Assert.Equal("Rock Ridge Landscaping", Store.GetFolder(context.FolderId).Name);
            string invoices;
            Assert.True(_hostContext.Access.TryGetAssociationFolder(new ItemObjectIdentifier(_details, "Invoice", Invoice1).ObjectType, out invoices));
            Assert.Equal("Invoices", Store.GetFolder(invoices).Name);
            Assert.Equal(context.FolderId, Store.GetFolder(invoices).ParentId);
        }

        [Fact]
        public void AfterAReconnectTheAccessStillReadsTheLinkedCompany()
        {
            // another company linked before: the reconnect must look this one up by its lookup id
            Store.CreateAppContext(null, "Hillcrest HOA", "QuickBooks", null);
            IApplicationContext linked = Provision(false);
            Assert.Equal(linked.Id, _hostContext.Access.AppContextInfo.LookupId);

            ServiceManager.Get<IEventBroker>().Publish<ConnectionChangedEventArgs.EventDelegate>(ConnectionChangedEventArgs.EventTopic, this,
                new ConnectionChangedEventArgs(ServiceManager.Get<IConnectionManager>().ConnectionDetails), false);
            Assert.True(_hostContext.Access.HasAccess);
            Assert.Equal("Rock Ridge Landscaping", _hostContext.Access.AppContextInfo.Name);
        }

        [Fact]
        public void AFileAttachedToATransactionGoesToItsFolderAndIsListedForThatTransactionOnly()
        {
            Provision(false);
            var factory = ServiceManager.Get<IItemDataDetailsFactory>();
            IItemDataDetails invoice = AttachReceipt(Invoice1);
            Assert.Equal("Invoices", Store.GetFolder(Store.DocumentsIn(invoice.Folder).Single().ParentId).Name);
            Assert.Equal(new[] { "receipt" }, factory.Create(_details, invoice.Id).Documents.Select(d => Path.GetFileNameWithoutExtension(d.Name)));
            Assert.Empty(factory.Create(_details, new ItemObjectIdentifier(_details, "Invoice", Invoice2)).Documents);
        }

        [Fact]
        public void ClosingACompanyThatBacksUpOnEveryCloseUploadsItsFilesAsAZipToTheBackupsFolder()
        {
            Provision(true);
            var requests = new BackupRequests();
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(requests);
            try
            {
                _hostContext.CloseDatabase();
                IApplicationContextBackup backup;
                Assert.True(requests.Taken.TryTake(out backup, SignedInClient.Timeout), "waiting for the backup request");

                // what 058's BackupManager does with the request (without its progress dialog)
                Assert.True(backup.Context.ShouldBackup());
                using (var item = new BackupItem(backup))
                {
                    Assert.True(item.CanBackupNow);
                    ExecuteTaskDelegate task = item.CreateBackupTask("On close", false, true);
                    Assert.Equal(CompleteStatus.Success, SignedInClient.Run(status => task(status)).Success);
                }
                Assert.True(SpinWait.SpinUntil(() => Store.DocumentsIn(backup.Folder).Any(), SignedInClient.Timeout), "waiting for the upload");
                StoreDocument zip = Store.DocumentsIn(backup.Folder).Single();
                Assert.Equal("Backups", Store.GetFolder(backup.Folder).Name);
                Assert.StartsWith("On close", zip.Name);
                using (var archive = new ZipArchive(new MemoryStream(Store.ReadBytes(zip.Id))))
                    Assert.Contains(archive.Entries, e => e.Name == "Rock Ridge.QBW");
            }
            finally
            {
                ServiceManager.Get<IEventBroker>().UnregisterSubscriber(requests);
            }
        }

        [Fact]
        public void TheInvoiceReportQueryListsTheCompanysInvoices()
        {
            QBVersion version = null;
            using (IQBDataAccess data = ServiceManager.Get<IQBDataLayer>().Create(_companyFile, ref version))
            {
                // the report's options without dates: all of them
                var query = new QBInvoiceQuery(data, "Invoice", null);
                query.Execute(new SVQBDateTimeInfo());
                Assert.Equal(new[] { Invoice1, Invoice2 }, query.GetElements().Select(e => e.qbID));
                Assert.Contains("1002", query.GetElements()[1].description);
            }
        }

        [Fact]
        public void ASessionClosedOnAnotherThreadLetsTheNextOneStart()
        {
            QBVersion version = null;
            IQBDataAccess first = ServiceManager.Get<IQBDataLayer>().Create(_companyFile, ref version);
            // closed on another thread, as the finalizer closes a session that nobody disposed
            Task.Factory.StartNew(first.Dispose, TaskCreationOptions.LongRunning).Wait();
            var next = Task.Factory.StartNew(() => ServiceManager.Get<IQBDataLayer>().Create(_companyFile, ref version), TaskCreationOptions.LongRunning);
            Assert.True(next.Wait(SignedInClient.Timeout), "waiting for the next session");
            next.Result.Dispose();
        }

        [Fact]
        public void TheAttachmentReportWritesTheChosenTypesLinesWithTheirDocumentCountsFilteredAsThePanelShows()
        {
            Provision(false);
            AttachReceipt(Invoice1);
            string[] lines = Report("with", true);
            Assert.Matches(@"^1001 .* 1$", Assert.Single(lines, l => l.StartsWith("100")));
            Assert.Contains("Bills", lines);

            Assert.Matches(@"^1002 .* 0$", Assert.Single(Report("without", false), l => l.StartsWith("100")));
        }

        /// <summary>
        /// Asks for the report as the tray's item does, fills in the options of the dialog that its
        /// task opens and presses OK; the lines of the written file.
        /// </summary>
        private string[] Report(string file, bool withAttachedDocuments)
        {
            RequestQbReportEventArgs.Dispatcher.Dispatch(this, EventArgs.Empty);
            QBReportDlg dialog = null;
            Assert.True(SpinWait.SpinUntil(() => (dialog = Application.OpenForms.OfType<QBReportDlg>().FirstOrDefault(f => f.Visible)) != null, SignedInClient.Timeout), "waiting for the dialog");
            dialog.Invoke(new MethodInvoker(() =>
            {
                var options = (QBReportPanel)dialog.DialogBody;
                options.SelectedQBTransactionTypes = "Invoice, Bill";
                options.SaveResultsDirectory = _client.Home;
                options.SaveResultsFileName = file;
                options.ShowWithAttachedDocuments = withAttachedDocuments;
                dialog.AcceptButton.PerformClick();
            }));
            Assert.True(SpinWait.SpinUntil(() => dialog.IsDisposed, SignedInClient.Timeout), "waiting for the report");
            return File.ReadAllLines(Path.Combine(_client.Home, file + ".txt"));
        }

        [Fact]
        public void WithNoCompanyCurrentTheHostContextHasNoAccessAndTransactionsNoDetails()
        {
            // nothing current: reading the link fails inside and is kept as an access error
            _hostContext.RefreshUserRights();
            Assert.True(_hostContext.Access.Error);
            Assert.False(_hostContext.Access.HasAccess);
            Assert.Equal(DataState.None, ServiceManager.Get<IItemDataDetailsFactory>().Create(_details, new ItemObjectIdentifier(_details, "Invoice", Invoice1)).State);

            // after a close, the context stays without access until a company opens
            Provision(false);
            _hostContext.CloseDatabase();
            Assert.Null(_hostContext.Current);
            Assert.True(_hostContext.Access.Error);
        }

        [Fact]
        public void ACompanyFileOtherThanTheOpenOneIsRefusedWithTheFirstErrorAndFreesTheDataLayer()
        {
            string other = Path.Combine(Path.GetDirectoryName(_companyFile), "Other.QBW");
            File.Copy(_companyFile, other);
            QBVersion version = null;
            // the retry on the open company finds another file: the first session's error is thrown
            var refused = Assert.Throws<COMException>(() => ServiceManager.Get<IQBDataLayer>().Create(other, ref version));
            Assert.Equal(QBSessionManager.DifferentCompanyOpen, refused.ErrorCode);
            // ... and the one-session-at-a-time lock was let go: another thread gets a session
            Assert.True(Task.Run(() => { QBVersion v = null; ServiceManager.Get<IQBDataLayer>().Create(_companyFile, ref v).Dispose(); }).Wait(SignedInClient.Timeout));

            QuickBooksCompany.SetStopped();
            string name;
            Assert.Equal(QBSessionManager.CouldNotStartQuickBooks, Assert.Throws<COMException>(() => _details.ReadAssociation(out name)).ErrorCode);
        }

        [Fact]
        public void SigningOffTurnsTheToolbarOfACompanyNotYetLinkedToItsSignedOffLook()
        {
            // the unread-message count that a signed-in toolbar shows, as the program's own profile registers it
            List<ILoadStrategy> poll = SignedInClient.LoadProgramServices(l => l.Contains("IClientNotificationPoll"));
            try
            {
                using (var toolbar = new Toolbar.UI.Toolbar())
                {
                    ToolbarState notLinked = new SignedInNotProvisoned(toolbar, null);
                    Assert.True(toolbar.AttachButton.Enabled);
                    Assert.IsType<SignedOffState>(notLinked.SetNetworkStatus(NetworkStatus.Accessible, SignInStatus.SignedOff));
                    Assert.False(toolbar.AttachButton.Enabled);
                }
            }
            finally { poll.ForEach(s => s.Unload()); }
        }

        private sealed class BackupRequests
        {
            public readonly BlockingCollection<IApplicationContextBackup> Taken = new BlockingCollection<IApplicationContextBackup>();

            [EventSubscription(RequestBackupNowEventArgs.EventTopic)]
            public void OnBackupNow(object sender, RequestBackupNowEventArgs args)
            {
                Taken.Add(args.Data);
            }
        }
    }
}
