/*
 * Sends client data from an importer to the remote service, nesting each tax engagement under its
 * client and each client under its firm, all through one lazily created delegated protocol. Every
 * path after the firm's is built from node names returned by earlier upserts, so the order is
 * always firm, then client, then engagement. Execute runs this for every client the importer lists
 * and reports progress and per-client results through IStatusComplete and the ImportContext
 * events. PickupFiles does the same for each waiting pickup file, then queues the file for upload
 * to the user's "Integration Queue" and deletes the source files. SelectAccount is called before
 * PickupFiles to bind the model to the firm's account.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelnoRen.Core;
using BelnoRen.Rest;
using BelnoRen.Proto;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Resources;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Shared.Lib.ClientAdapter;
using System.Collections;

namespace PelvaVio.Client.ClientImport.UI.Implementation
{
    public class PerformImport
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// Supplies the importer, the file pickup and the account, and receives the import
        /// lifecycle events.
        /// </summary>
        private readonly ImportContext _context;

        private BelnoRen.Rest.DelegatedProtocol _protocol;
        private BelnoRen.Rest.DelegatedProtocol Protocol
        {
            get
            {
                // Created from the current token on first use and reused for this instance's
                // lifetime.
                if (_protocol == null)
                {
                    // The token is read once, when the protocol is first needed; a later change of
                    // token does not replace the cached protocol.
                    var thisToken = TokenInfo.Get();
                    _protocol = thisToken.CreateDelegatedProtocol();
                }
                return _protocol;
            }
        }

        /// <summary>
        /// Builds the domain/type/value identity that the firm upsert uses as its account id.
        /// </summary>
        private BelnoRen.Proto.Identity CreateId(string domain, string type, string value)
        {
            return new BelnoRen.Proto.Identity.Builder()
            {
                Domain = domain,
                Type = type,
                Value = value
            }.Build();
        }

        /// <summary>
        /// Only the firm request carries an AccountId, built from _context.Account, so the account
        /// must be set in the context first; client and engagement requests are placed by their
        /// path instead. The response's Message.Name is the firm node name used by all later paths.
        /// </summary>
        private BelnoRen.Proto.NodeResponse UpsertFirm(BelnoRen.Proto.Firm firm)
        {
            var meta = new BelnoRen.Proto.EntityCarrier.Builder()
            {
                MetaData = new BelnoRen.Proto.EntityMetaData.Builder()
                {
                    Name = "Firm",
                    EntityDefinition = "BelnoRen.Accounting.Firm"
                }.Build(),
            };
            firm.SetExtension(meta);

            var req = new BelnoRen.Proto.CreateEntityRequest.Builder()
            {
                Upsert = true,
                AccountId = CreateId("BelnoRen", "UID", _context.Account),
                Entity = meta.Build(),
            }.Build();
            var path = new AbsolutePath("/nodes/entity/BelnoRen.Accounting.Firm");
            return Protocol.CreateEntity(path, req);
        }

        /// <summary>
        /// The firm argument is the node name from UpsertFirm's response, and the client entity is
        /// named by its display name.
        /// </summary>
        private BelnoRen.Proto.NodeResponse UpsertClient(BelnoRen.Proto.Client client, string firm)
        {
            var meta = new BelnoRen.Proto.EntityCarrier.Builder()
            {
                MetaData = new BelnoRen.Proto.EntityMetaData.Builder()
                {
                    Name = client.DisplayName,
                    EntityDefinition = "BelnoRen.Accounting.Client"
                }.Build(),
            };
            client.SetExtension(meta);

            var req = new BelnoRen.Proto.CreateEntityRequest.Builder()
            {
                Upsert = true,
                Entity = meta.Build(),
            }.Build();
            // Clients sit under the firm node named by the firm upsert's response, so the firm
            // must be upserted first.
            var path = new AbsolutePath("/nodes/entity/BelnoRen.Accounting.Firm")
                .Append(firm)
                .Append("BelnoRen.Accounting.FirmClient");
            return Protocol.CreateEntity(path, req);
        }

        /// <summary>
        /// The engagement entity is named by its Period and placed under the firm and client nodes,
        /// using the node names from the earlier firm and client upserts.
        /// </summary>
        private BelnoRen.Proto.NodeResponse UpsertTaxEngagement(string firm, string client, BelnoRen.Proto.Engagement engagement)
        {
            var meta = new BelnoRen.Proto.EntityCarrier.Builder()
            {
                MetaData = new BelnoRen.Proto.EntityMetaData.Builder()
                {
                    Name = engagement.Period,
                    EntityDefinition = "BelnoRen.Accounting.TaxEngagement"
                }.Build(),
            };
            engagement.SetExtension(meta);

            var req = new BelnoRen.Proto.CreateEntityRequest.Builder()
            {
                Upsert = true,
                Entity = meta.Build(),
            }.Build();
            var path = new AbsolutePath("/nodes/entity/BelnoRen.Accounting.Firm")
                .Append(firm)
                .Append("BelnoRen.Accounting.FirmClient")
                .Append(client)
                .Append("BelnoRen.Accounting.ClientTaxEngagement");
            return Protocol.CreateEntity(path, req);
        }


        public PerformImport(ImportContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Looks for the current user's association under the firm's FirmToEmployee node,
        /// navigating one level deep. The user id loses its "User:" prefix, so "User:abc" is
        /// queried as "abc".
        /// </summary>
        private NodeResponse FindEmployee(DelegatedProtocol protocol, string firm)
        {
            var path = new AbsolutePath("/nodes/entity/BelnoRen.Accounting.Firm").Append(firm).Append("BelnoRen.Accounting.FirmToEmployee");
            var bldr = new QueryEntityById.Builder() { EntityDefinition = "BelnoRen.Core.UserAssociation" };
            bldr.AddAliases(new Identity.Builder()
            {
                Domain = "core.belnoren.com",
                Type = "user",
                Value = UserInfo.Get().Id.Replace("User:", "")
            });
            return protocol.Navigate(path, bldr.Build(), 1); 
        }
        /// <summary>
        /// Convert a FilePickupInfo into a DocUpload
        /// </summary>
        public DocUpload CreateDocUpload(string firm, FilePickupInfo file)
        {
            // Builds its own delegated protocol instead of the cached one; the employee lookup and
            // the queue navigation below both use it.
            var delegates = TokenInfo.Get().CreateDelegatedProtocol();
            var fresult = FindEmployee(delegates, firm);
            // Takes the first employee association without checking for others; an empty result
            // throws here.
            var path = new AbsolutePath(fresult.Message.ChildrenList[0].DavUri);
            var upload = DocUpload.New();
            path = path.Append("Integration Queue");
            // Version properties are requested because the queue node's Uuid becomes the upload's
            // ParentId.
            var intResult = delegates.Navigate(path, new NodeOptions { IncludeVersionProperties = true });
            upload.ParentId = intResult.Message.VersionExProperties.Uuid;
            // The upload name is the pickup's UploadFileName when set, else the PDF's file name,
            // passed through FixName in either case.
            upload.Name = FileSystemCompatibleName.FixName(file.UploadFileName ?? System.IO.Path.GetFileName(file.PDFFile));
            upload.Description = file.UploadDescription ?? string.Empty;

            //Properties
            var props = new BelnoRen.Proto.DocumentProperties.Builder();
            // Association path, tags and properties are copied unchanged from the pickup info.
            props.AddRangeAssociationPath(file.AssociationPath);
            props.AddRangeTags(file.Tags);
            props.AddRangeProperties(file.Properties);
            upload.DocumentProperties = props.Build();

            // Marked clean after setup so the properties set above are not counted as pending
            // edits.
            upload.MarkClean();
            return upload;
        }

        /// <summary>
        /// Upload file import request
        /// </summary>
        private void UploadFileRequest(string firm, FilePickupInfo file)
        {
            // The PDF is attached after CreateDocUpload has marked the upload clean.
            var upload = CreateDocUpload(firm, file);

            upload.DocAttachments.Add(DocAttachment.New(file.PDFFile));

            // The upload gets a NullStatus rather than the caller's status, so the caller sees
            // only the per-file steps reported by ImportFiles.
            ServiceManager.Instance.Get<IQueueManager>().Upload(new Core.Threading.Implementation.NullStatus(), new ImmediateQueue(), upload);
        }

        /// <summary>
        /// Result starts as Warning. It becomes Success once the client loop finishes, even when
        /// some clients failed, because those failures are caught inside the loop; only an
        /// exception outside it, such as in reading clients or upserting the firm, leaves Warning.
        /// </summary>
        public void Execute(Form owner, IStatusComplete status)
        {
            status.ClearStatus();

            CompleteStatus completeStatus = CompleteStatus.Warning;
            try
            {
                var importer = _context.Importer;
                var clients = new List<ClientDisplay>();

                _context.StartImport(this, EventArgs.Empty);
                _context.StartDiscoveryPhase(this, EventArgs.Empty);

                // Call the adapter via the Import thread
                IEnumerable<BelnoRen.Proto.Client> tempClients;
                try
                {
                    // The owner form is hidden while the adapter reads clients and shown again
                    // even if the read throws.
                    if (owner != null) owner.Hide();
                    // The clients are copied into a list while the form is hidden, so the
                    // importer's enumeration is done before the form is shown again.
                    tempClients = new List<BelnoRen.Proto.Client>(importer.Clients);
                }
                finally
                {
                    if (owner != null) owner.Show();
                }

                foreach (var client in tempClients)
                {
                    clients.Add(new ClientDisplay(client));
                }

                // Every client is published as discovered before any remote write starts.
                foreach (var client in clients)
                {
                    _context.PublishClient(this, new ClientEventArgs { Client = client });
                    status.ReportStatus(new StatusDetail(Resources.StatusClient(Resources.StatusDiscovered, client.Name)));
                }

                // Lets the UI process pending messages between the blocking remote calls, here and
                // in the loop below.
                Application.DoEvents();

                // Upsert the firm for this client
                var firm = _context.Importer.Firm;
                var fresult = UpsertFirm(firm);
                Application.DoEvents();

                _context.StartImportPhase(this, EventArgs.Empty);
                if (clients.Count == 0)
                {
                    completeStatus = CompleteStatus.Success;
                }

                // Each client counts for two progress steps, before and after. For 3 clients the
                // range is 0..5, reaching 4 and 5 for the last one.
                for (int i = 0; i < clients.Count; i++)
                {
                    var client = clients[i];
                    try
                    {
                        Application.DoEvents();
                        status.ReportProgress(new ProgressDetail(0, clients.Count * 2 - 1, 2 * i));
                        status.ReportStatus(new StatusDetail(Resources.StatusClient(Resources.StatusImporting, client.Client.DisplayName)));
                        _context.StatusClient(this, new ClientStatusEventArgs { Client = client, Details = string.Empty, Status = Resources.StatusImporting, Success = true });
                        // The client is created under the firm node named by the firm upsert's
                        // response.
                        var cresult = UpsertClient(client.Client, fresult.Message.Name);
                        // A failed client upsert is thrown so this client's engagements are
                        // skipped and it is reported as failed.
                        if (!cresult.Error.Success) throw cresult.Error.AsException();

                        foreach (var engagement in importer.GetEngagements(client.Client.Identity))
                        {
                            UpsertTaxEngagement(fresult.Message.Name, cresult.Message.Name, engagement);
                        }

                        status.ReportProgress(new ProgressDetail(0, clients.Count * 2 - 1, 1 + 2 * i));
                        status.ReportStatus(new StatusDetail(Resources.StatusClient(Resources.StatusImported, client.Client.DisplayName)));
                        _context.StatusClient(this, new ClientStatusEventArgs { Client = client, Details = string.Empty, Status = Resources.StatusImported, Success = true });
                    }
                    catch (Exception ex1)
                    {
                        // The context gets the real exception message; the status gets a generic
                        // error naming the ClientId. The loop then goes on to the next client.
                        _context.StatusClient(this, new ClientStatusEventArgs { Client = client, Details = ex1.Message, Status = "Failed", Success = false });
                        status.ReportError(new ErrorDetail(new ApplicationException("Failed to import client " + client.ClientId)));
                    }
                }

                completeStatus = CompleteStatus.Success;
            }
            catch (Exception ex2)
            {
                status.ReportError(new ErrorDetail(ex2));
            }

            // Runs after success and after a caught failure alike, so listeners always see the end
            // of the import.
            status.ReportComplete(new CompleteDetail(completeStatus));
            _context.EndImport(this, EventArgs.Empty);
        }

        /// <summary>
        /// Looks up firms whose aliases match the importer's firm, asking for one level of children
        /// with version and extended properties so that AccountExProperties can be read from a
        /// match.
        /// </summary>
        public bool SelectAccount(ImportModel model, IClientImporter importer, IFilePickup filePickup = null)
        {
            var delegates = TokenInfo.Get().CreateDelegatedProtocol();
            var opts = new NodeOptions { Children = 1, IncludeVersionProperties = true, IncludeExtendedProperties = true };

            var firm = importer.Firm;

            var query = new QueryEntityById.Builder() { EntityDefinition = "BelnoRen.Accounting.Firm" };
            query.AddRangeAliases(firm.AliasesList);
            var firms = delegates.Navigate(new AbsolutePath("/nodes/entity/BelnoRen.Accounting.Firm"), query.Build(), opts);
            var cfirms = firms.Message.ChildrenList;
            // Only one match that has account properties binds automatically. No match, or one
            // without those properties, returns false so the caller can ask the user.
            if (cfirms.Count == 1)
            {
                var account = cfirms[0];
                if (account.HasAccountExProperties)
                {
                    model.AccountName = account.AccountExProperties.Name;
                    model.Account = account.AccountExProperties.VersionExProperties.Uuid;
                    return true;
                }
            }
            
            // Cleared so a caller never sees an account from an earlier call alongside a false or
            // throwing result.
            model.AccountName = null;
            model.Account = null;

            // Two or more matches throw instead of returning false, so no manual account choice is
            // offered; the exception goes to the caller.
            if (cfirms.Count > 1)
            {
                throw new InvalidOperationException("Multiple target locations defined for this firm.");
            }

            return false;
        }

        /// <summary>
        /// Unlike Execute, a failed firm upsert stops the pickup. The result is Warning on any
        /// exception here, else whatever ImportFiles returns.
        /// </summary>
        public void PickupFiles(IStatusComplete status)
        {
            status.ClearStatus();

            CompleteStatus completeStatus = CompleteStatus.Warning;
            try
            {
                var importer = _context.Importer;
                var clients = new List<ClientDisplay>();

                _context.StartImport(this, EventArgs.Empty);

                // Upsert the firm for this client
                var firm = _context.Importer.Firm;
                var fresult = UpsertFirm(firm);
                // Stops the whole pickup if the firm cannot be stored, since every client and
                // upload path needs its name.
                if (!fresult.Error.Success)
                    throw fresult.Error.AsException();

                completeStatus = ImportFiles(fresult, status);
            }
            catch (Exception ex)
            {
                status.ReportError(new ErrorDetail(ex));
            }

            status.ReportComplete(new CompleteDetail(completeStatus));
            _context.EndImport(this, EventArgs.Empty);
        }

        private CompleteStatus ImportFiles(NodeResponse fresult, IStatusComplete status)
        {
            // The file list is taken once, so files that arrive during the loop wait for the next
            // pickup.
            var files = new List<FilePickupInfo>(_context.FilePickup.Files);
            var complete = CompleteStatus.Success;
            for (int i = 0; i < files.Count; i++)
            {
                var file = files[i];
                try
                {
                    // Two progress steps per file: with 2 files the range is 0..3, file 0 reports
                    // 0 then 1 and file 1 reports 2 then 3.
                    status.ReportProgress(new ProgressDetail(0, files.Count * 2 - 1, 2 * i));
                    // Files without a client are uploaded with no client or engagement records
                    // created.
                    if(file.Client != null)
                    {
                        status.ReportStatus(new StatusDetail(Resources.StatusTaxReturnQueued(file.Client.DisplayName, file.PDFFile)));
                        // A failed client or engagement upsert is thrown, so the file is not
                        // uploaded and goes to the failure path below.
                        var cresult = UpsertClient(file.Client, fresult.Message.Name);
                        if (!cresult.Error.Success) throw cresult.Error.AsException();

                        var engResult = UpsertTaxEngagement(fresult.Message.Name, cresult.Message.Name, file.Engagement);
                        if (!engResult.Error.Success) throw engResult.Error.AsException();
                    }

                    // The firm node name is passed on so CreateDocUpload can find the user's
                    // employee association under that firm.
                    UploadFileRequest(fresult.Message.Name, file);
                    status.ReportProgress(new ProgressDetail(0, files.Count * 2 - 1, 1 + 2 * i));
                    if (file.Client != null)
                    {
                        status.ReportStatus(new StatusDetail(Resources.StatusTaxReturnQueued(file.Client.DisplayName, file.PDFFile)));
                    }
                    // The source files are removed only after the upload request has been queued.
                    System.IO.File.Delete(file.MetaFile);
                    // The metadata file is deleted without an existence check, while the PDF is
                    // only deleted if it exists.
                    if (System.IO.File.Exists(file.PDFFile)) System.IO.File.Delete(file.PDFFile);
                }
                catch (Exception ex)
                {
                    // The error is rewritten in a guarded block because file.Client may be null
                    // here. If that throws, the original exception is reported unchanged.
                    try
                    {
                        var newMessage = string.Format("Failed to upload the following document:\r\nClient: {0}\r\nFile: {1}\r\n\r\nReason:\r\n{2}",
                                                   file.Client.Identity.Value,
                                                   System.IO.Path.GetFileName(file.PDFFile),
                                                   ex.Message);
                        // The original exception stays as the inner exception of the rewritten
                        // one.
                        ex = new BelnoRen.UnknownException(newMessage, ex);
                        Logger.Error(ex);
                    }
                    catch { }

                    // Each failed file is reported on its own and the loop goes on to the next
                    // file.
                    status.ReportError(new ErrorDetail(ex));
                    complete = CompleteStatus.Warning;
                    // Keeps a ".failed" copy of the metadata and removes the originals, so the
                    // same file is not picked up again on every wake-up.
                    System.IO.File.Copy(file.MetaFile, System.IO.Path.ChangeExtension(file.MetaFile, ".failed"), true);
                    System.IO.File.Delete(file.MetaFile);
                    if (System.IO.File.Exists(file.PDFFile)) System.IO.File.Delete(file.PDFFile);
                }
            }
            // Success only if every file was uploaded without an exception; a single failure makes
            // the whole pickup report Warning.
            return complete;
        }
    }
}
