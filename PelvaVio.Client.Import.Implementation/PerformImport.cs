/*
 * Drives client and document imports into a firm's account over the REST service. The target firm
 * is resolved lazily on first use and cached, and every operation works against it: uploading
 * picked-up files, upserting clients and engagements, and building import tasks. Those tasks
 * either export each client as a zip handed to a caller-supplied saver, or upload each client's
 * files into an import batch on several worker threads. Progress and per-client outcomes are
 * reported through callbacks, and a cancellation in one client stops the clients that have not
 * started yet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelnoRen.Core;
using PelvaVio.Client.DataModel;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.Import.Implementation {
    public class PerformImport {
        static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Imports of at most this many clients get a high-priority batch.
        /// </summary>
        private const int HIGH_PRIORITY = 10;

        readonly ImportContext _context;
        FirmEntity _firmEntity;

        public PerformImport(ImportContext context) {
            _context = context;
        }

        public ImportContext Context {
            get { return _context; }
        }

        public TemplateList GetTemplateList() {
            var account = FirmEntity.Account;
            return account.GetTemplates();
        }

        FirmEntity GetFirmFromAccount() {
            // Note: _context.Account must be a valid id for a firm
            var cn = new RestConnection(ServiceManager.Get<IHttpRestService>());
            return cn.AccountingRoot.GetFirm(_context.Account);
        }

        FirmEntity UpsertFirm(FirmInfo firm) {
            var cn = new RestConnection(ServiceManager.Get<IHttpRestService>());
            var account = cn.PathRoot.GetAccountById(_context.Account);
            return account.UpsertFirm(firm);
        }

        ClientEntity UpsertClient(FirmEntity firm, ClientInfo client) {
            return firm.UpsertClient(client);
        }

        public void UploadDocument(FilePickupInfo file) {
            UploadDocument(FirmEntity, file);
        }

        /// <summary>
        /// The document node is created first with its name, description and properties, then the
        /// PDF contents are uploaded as a version of it. An existing file with the same name is
        /// replaced.
        /// </summary>
        private FileNode UploadDocument(FirmEntity firm, FilePickupInfo file) {
            var folder = firm.IntegrationFolder;
            // The explicit upload name wins; otherwise the PDF's own file name is used, adjusted
            // to be file-system compatible.
            var filename = FileSystemCompatibleName.FixName(file.UploadFileName ?? Path.GetFileName(file.PDFFile));
            var props = file.GetDocProperties();
            var uploaded = folder.UploadFile(ReplaceOnConflict.Replace, filename, file.UploadDescription ?? String.Empty, props);
            uploaded.UploadVersion(file.PDFFile);
            return uploaded;
        }

        /// <summary>
        /// Resolves the firm once and caches it; the lock keeps concurrent callers, such as worker
        /// threads, from resolving it twice. With CreateFirmAlias set, the firm is upserted from
        /// the importer's FirmInfo; otherwise it is looked up by the context's account id. A null
        /// result is not cached, so the next read tries again.
        /// </summary>
        public FirmEntity FirmEntity {
            get {
                lock (this) {
                    return _firmEntity = (_firmEntity ??
                                          (_context.ImportType.CreateFirmAlias
                                               ? UpsertFirm(_context.Importer.Firm)
                                               : GetFirmFromAccount()));
                }
            }
        }

        public IClientInfoImporter CreateImporter() {
            return _context.Importer.CreateImport();
        }

        public void ImportClient(Form owner, IClientInfoImporter importer, ClientInfo client) {
            var clientEntity = UpsertClient(FirmEntity, client);
            importer.CreateEngagement(clientEntity);
        }

        /// <summary>
        /// Sets model.Account from the firm's associations. Exactly one match selects its account
        /// and returns true. No match clears the account and returns false. More than one match
        /// also clears the account, then throws.
        /// </summary>
        public bool SelectAccount(ImportContext model, IClientImporter importer, IFilePickup filePickup = null) {
            var cn = new RestConnection(ServiceManager.Get<IHttpRestService>());
            var available = cn.AccountingRoot.QueryFirmAssociation(importer.Firm).ToArray();
            if (available.Length == 1) {
                var fe = available[0];
                model.Account = fe.Account.Id;
                return true;
            }

            model.Account = null;
            if (available.Length > 1)
                throw new InvalidOperationException("Multiple target locations defined for this firm.");

            return false;
        }

        /// <summary>
        /// Completion is always reported, as Failure unless ImportFiles returns normally; an
        /// exception from it is logged and reported as an error first.
        /// </summary>
        public void PickupFiles(IStatusComplete status) {
            status.ClearStatus();
            var complete = CompleteStatus.Failure;
            try {
                complete = ImportFiles(_context.FilePickup, FirmEntity, status);
            } catch (Exception exc) {
                Logger.Error(exc);
                status.ReportError(new ErrorDetail(exc));
            }
            status.ReportComplete(new CompleteDetail(complete));
        }

        /// <summary>
        /// Processes each picked-up file in turn. When the file names a client, the client is
        /// upserted, along with its tax engagement if one is given, and then the document is
        /// uploaded. A failed file marks the whole result as Failure, but the loop goes on with the
        /// next file.
        /// </summary>
        CompleteStatus ImportFiles(IFilePickup source, FirmEntity firm, IStatusComplete status) {
            var queue = new List<FilePickupInfo>(source.Files);

            var rc = CompleteStatus.Success;

            for (int ix = 0; ix < queue.Count; ix++) {
                var file = queue[ix];
                try {
                    // Each file takes two progress steps. With 3 files the maximum is 5, and file
                    // index 1 reports 2 before its upload and 3 after it.
                    status.ReportProgress(new ProgressDetail(0, queue.Count * 2 - 1, 2 * ix));
                    if (file.Client != null) {
                        status.ReportStatus(new StatusDetail(Resources.StatusTaxReturnQueued(file.Client.DisplayName, file.PDFFile)));
                        var clientEntity = UpsertClient(firm, file.Client);
                        if (file.Engagement != null)
                            clientEntity.UpsertTaxEngagement(file.Engagement);
                    }

                    UploadDocument(firm, file);

                    status.ReportProgress(new ProgressDetail(0, queue.Count * 2 - 1, 1 + 2 * ix));
                    if (file.Client != null)
                        status.ReportStatus(new StatusDetail(Resources.StatusTaxReturnQueued(file.Client.DisplayName, file.PDFFile)));
                    // After a successful upload, both the metadata file and the PDF are removed
                    // from the pickup location.
                    if (File.Exists(file.MetaFile))
                        File.Delete(file.MetaFile);
                    if (File.Exists(file.PDFFile))
                        File.Delete(file.PDFFile);
                } catch (Exception exc) {
                    // report on the failure
                    try {
                        var newMsg = String.Format("Failed to upload the following document:\r\nClient: {0}\r\nFile: {1}\r\n\r\nReason:\r\n{2}",
                            file.Client.Identity.Value, Path.GetFileName(file.PDFFile), exc.Message);
                        exc = new BelnoRen.UnknownException(newMsg, exc);
                        Logger.Error(exc);
                    } catch { }
                    status.ReportError(new ErrorDetail(exc));
                    rc = CompleteStatus.Failure;
                    // The metadata is kept as a .failed copy, overwriting any earlier one; the PDF
                    // is deleted either way.
                    if (File.Exists(file.MetaFile)) {
                        File.Copy(file.MetaFile, Path.ChangeExtension(file.MetaFile, ".failed"), true);
                        File.Delete(file.MetaFile);
                    }
                    if (File.Exists(file.PDFFile))
                        File.Delete(file.PDFFile);
                }
            }

            return rc;
        }

        public MigrationSettings GetMigrationSettings(string domain) {
            var account = FirmEntity.Account;
            return account.GetMigrationSettings(domain);
        }

        public MigrationSettings ResetMigrationSettings(string sourceName) {
            var account = FirmEntity.Account;
            return account.ResetMigrationControl(sourceName);
        }

        public IImportTask CreateDiscoverClients(Action<ClientInfo> onClient) {
            return new GenericImportTask((prog) => {
                using (var imp = _context.Importer.CreateImport())
                    imp.DiscoverClients(onClient, prog);
            }, "Discovering clients...");
        }

        public IImportTask CreateOfflineImportClients(string importJobId, int count, IEnumerable<ClientInfo> eclients, Action<ClientInfo, FilePickupInfo> saveZip, Action<ClientUploadStatus> onStatus) {
            // Reading FirmEntity resolves and caches the firm on the calling thread before the
            // task runs; KeepAlive only gives the read a use.
            GC.KeepAlive(FirmEntity);
            var clients = eclients.ToArray();
            return new GenericImportTask((prog) => {
                var hCancel = new CancellationTokenSource();

                var complete = 0;
                // Clamped to 1 so the percentage below never divides by zero. With count 4, the
                // third finished client reports 75.
                count = Math.Max(1, count);

                using (var imp = _context.Importer.CreateImport())
                    foreach (var client in clients) {
                        // Set by ExportClientZip when a client is cancelled, so the remaining
                        // clients are not exported.
                        if (hCancel.IsCancellationRequested)
                            break;
                        ExportClientZip(hCancel, imp, client, saveZip, onStatus);
                        var ixComplete = Interlocked.Increment(ref complete);
                        prog(ixComplete * 100 / count);
                    }
            }, "Exporting clients...");
        }

        /// <summary>
        /// Builds one client's zip, excluding non-clients and protected items, and hands it to
        /// saveZip as a silent upload named after the client identity. The manifest name, its SHA-1
        /// and the zip's own properties are attached as document properties. saveZip runs inside
        /// the using block, before the zip builder is disposed. The outcome is always reported
        /// through onStatus.
        /// </summary>
        void ExportClientZip(CancellationTokenSource hCancel, IClientInfoImporter importer, ClientInfo client, Action<ClientInfo, FilePickupInfo> saveZip, Action<ClientUploadStatus> onStatus) {
            var status = new ClientUploadStatus(client);
            try {
                using (var zip = new ClientZipBuilder(_context.ImportType, importer.Firm, filterNonClients: true, filterProtected: true)) {
                    zip.ProgressStatus += (desc, progress) => {
                        // Progress events with an empty description are dropped, and none are
                        // forwarded when no status callback was given.
                        if (!String.IsNullOrEmpty(desc) && onStatus != null) {
                            status.SetProgress(new ProgressChangedEventArgs(progress, desc));
                            onStatus(status);
                        }
                    };
                    importer.VisitClient(zip, client);
                    var file = new FilePickupInfo {
                        SilentUpload = true,
                        SkipMiscTag = true,
                        Client = client,
                        Engagement = null,
                        MetaFile = null,
                        PDFFile = zip.FileName,
                        TaxType = null,
                        Firm = importer.Firm,
                        AppSource = _context.ImportType.Domain,
                        ReturnType = null,
                        UploadFileName = "DMS Import for Client " + client.Identity.Value + ".zip",
                    };
                    file.AddProperty("importmanifest.belnoren.com", zip.ManifestFileName);
                    file.AddProperty("manifest-sha1.belnoren.com", zip.ManifestSha1);
                    foreach (var kvp in zip.Properties)
                        file.AddProperty(kvp.Key, kvp.Value);

                    status.SetProgress(new ProgressChangedEventArgs(100, "Saving zip file."));
                    onStatus(status);
                    saveZip(client, file);
                }
                status.SetProgress(new ProgressChangedEventArgs(100, "Done."));
                status.SetComplete();
                onStatus(status);
            } catch (OperationCanceledException exc) {
                // Cancellation is shared through hCancel so the caller's loop stops; other errors
                // only fail this client.
                hCancel.Cancel();
                status.SetFailure(exc);
                onStatus(status);
            } catch (Exception exc) {
                Logger.Warn(String.Format("Error in client: {0}", client), exc);
                status.SetFailure(exc);
                onStatus(status);
            }
        }

        public IImportTask CreateImportClients(int nThreads, string importJobId, int count, IEnumerable<ClientInfo> eclients, Action<ClientUploadStatus> onStatus) {
            // Read up front so the firm is resolved on the calling thread, not separately inside
            // each worker.
            var firm = FirmEntity;
            // Cache this since the enumerator may come from the result of a web
            // query, and we need to know how BIG it is to set a proper batch
            // priority.
            var clients = eclients.ToArray();

            // Never more threads than clients, and at least one. With 8 requested and 3 clients, 3
            // threads run; with no clients, 1 runs.
            nThreads = Math.Max(1, Math.Min(nThreads, clients.Length));

            return new GenericImportTask((prog) => {
                var hCancel = new CancellationTokenSource();

                var complete = 0;
                count = Math.Max(1, count);
                NamedValue[] properties;
                // An open batch for the same import job is reused, so a restarted job continues
                // its batch. Otherwise a new import session is created with the same properties,
                // which lets a later call find it by the job id.
                var batch = GetExistingBatch(importJobId, _context.Importer.Firm, out properties);
                batch = batch ?? firm.Account.CreateImportSession(_context.ImportType.Domain, properties);
                batch.HighPriority = count <= HIGH_PRIORITY;

                using (var imp = _context.Importer.CreateImport()) {
                    Action<ClientInfo> task = (client) => {
                        ImportOneClient(batch, hCancel, imp, firm, client, onStatus);
                        var ixComplete = Interlocked.Increment(ref complete);
                        // Several workers call this at once, so the completed count is incremented
                        // atomically.
                        prog(ixComplete * 100 / count);
                    };
                    // Dispose joins every worker, so this block waits for all clients to finish
                    // before the importer is disposed.
                    using (var workers = new ImportWorkers(nThreads, clients, task))
                        workers.Start();
                }
                // A cancelled run leaves the batch open, so a later run with the same job id can
                // reuse it.
                if (!hCancel.IsCancellationRequested)
                    batch.Close();
            }, "Importing clients...");
        }

        public ImportBatch GetExistingBatch(string importJobId) {
            NamedValue[] properties;
            return GetExistingBatch(importJobId, _context.Importer.Firm, out properties);
        }

        private ImportBatch GetExistingBatch(string importJobId, FirmInfo firm, out NamedValue[] properties) {
            // The batch is matched on import type, job id and the firm's first alias. First runs
            // outside the try, so a firm with no aliases throws to the caller instead of returning
            // null.
            properties = new[] {
                    new NamedValue("accounting.belnoren.com", "import-type", _context.ImportType.Domain),
                    new NamedValue("accounting.belnoren.com", "import-uuid", importJobId),
                    _context.Importer.Firm.Aliases.First(),
                };
            // A failed query, or more than one matching open batch, which makes SingleOrDefault
            // throw, returns null, and the caller then creates a new session.
            try {
                return FirmEntity.Account.GetOpenBatches(_context.ImportType.Domain, properties).SingleOrDefault();
            } catch { return null; }
        }

        /// <summary>
        /// Upserts the client and its engagement, collects the client's files into a manifest and
        /// uploads them into the batch. A manifest with contents but no changes marks the client as
        /// skipped; one with no contents completes without an upload. A maintenance exception waits
        /// 30 seconds and retries the whole client, as long as that exception recurs. Cancellation
        /// sets hCancel for the other workers, and any other error fails only this client.
        /// </summary>
        private void ImportOneClient(ImportBatch batch, CancellationTokenSource hCancel, IClientInfoImporter importer, FirmEntity firm, ClientInfo client, Action<ClientUploadStatus> onStatus) {
            var status = new ClientUploadStatus(client);
            var retry = true;
            while (retry) {
                retry = false;
                try {
                    bool skipped = false;
                    if (hCancel.IsCancellationRequested)
                        break;
                    status.SetProgress(new ProgressChangedEventArgs(0, "Creating/updating client information."));
                    onStatus(status);
                    var clientEntity = firm.UpsertClient(client);
                    importer.CreateEngagement(clientEntity);
                    var manifest = new ImportManifestInfo(_context.ImportType.Domain, importer.Firm, firm.Account, clientEntity, client) {
                        HighPriority = batch.HighPriority,
                    };
                    importer.GetClientFiles(client, manifest);
                    if (manifest.HasContents) {
                        if (!manifest.HasChanges) {
                            skipped = true;
                        } else {
                            status.SetProgress(new ProgressChangedEventArgs(0, "Gathering folder/file information."));
                            onStatus(status);
                            // The progress callback throws once cancellation is requested, which
                            // aborts this upload through the OperationCanceledException handler
                            // below.
                            batch.Upload(manifest, (o, p) => {
                                if (hCancel.IsCancellationRequested)
                                    throw new OperationCanceledException();
                                status.SetProgress(p);
                                onStatus(status);
                            });
                        }
                    }
                    status.SetProgress(new ProgressChangedEventArgs(100, "Done."));
                    if (skipped)
                        status.SetSkipped();
                    else
                        status.SetComplete();
                    onStatus(status);
                } catch (OperationCanceledException exc) {
                    hCancel.Cancel();
                    status.SetFailure(exc);
                    onStatus(status);
                    break;
                } catch (BelnoRen.Core.SV_MaintenanceException exc) {
                    Logger.Warn(String.Format("SV_MaintenanceException in client: {0}", client), exc);
                    status.SetProgress(new ProgressChangedEventArgs(0, "Network failure..."));
                    onStatus(status);
                    Thread.Sleep(TimeSpan.FromSeconds(30));
                    retry = true;
                } catch (Exception exc) {
                    Logger.Warn(String.Format("Error in client: {0}", client), exc);
                    status.SetFailure(exc);
                    onStatus(status);
                }
            }
        }
    }
}
