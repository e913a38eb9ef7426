// Stand-in vault server, REST side: the account's folder templates with the selectors
// and migration rules that name them (the Getting Started wizard through 027's TaxTemplateInfo,
// the import options' folder mapping through 027's MigrationSettings; a new client's or
// engagement's folder is laid out by its template) and the migration batches
// a client import runs in (027 ImportBatch, 037 PerformImport), with the unpaid trial's import
// allowance: a new client made while a batch is open counts against it, and past it the batch is
// refused (ExceededClientsInTrial, 0xE1010027). Written for this project.
//
// /nodes/template/<account>[/Global Templates|My Templates[/<api name>]]: GET (children=N levels;
//   eprop=1 gives each template's TemplateExProperties); POST or PUT a ChangeTemplateRequest on
//   My Templates/<api name> replaces that template (its version one more than before); DELETE drops it.
// /nodes/pth/<account>: PUT or POST a ChangeNodeRequest whose Update sets the account's template
//   selectors / migration control (or resets a source's); the account node carries them (eprop=1).
// /nodes/migration-batch/<account uuid>: PUT ImportBatchRequest.StartBatch opens a batch; POST
//   ImportBatchRequest.QueryBatch lists the batches of its status and source that carry all its properties.
// /nodes/migration-batch/<account uuid>/<batch>: GET the batch (its MigrationBatch status); POST
//   ImportBatchRequest.EndBatch completes it; DELETE drops it; PUT ImportBatchRequest.ImportManifest
//   (027 ImportBatch.Upload) files the manifest's folders into its client's folder, makes each of its
//   files there waiting for its upload and answers the import job.
// /nodes/migration-batch/<account uuid>/<batch>/<job>: GET the job (MigrationExProperties status
//   ReadyForUpload; children=1: its files with their UploadUri and MigrationLogDocInfoExProperties.
//   ExternalId, the manifest file's id); POST ImportEndLogRequest (the client's result) answers the job.
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;
using Google.ProtocolBuffers;
using PelvaVio.Core.Utils;

namespace StandIn.Vault.Rest
{
    /// <summary>A migration batch of the account: its id (a uuid) and its state.</summary>
    internal sealed class RestBatch
    {
        public string Id;
        public MigrationBatch Batch;
        public readonly List<RestImportJob> Jobs = new List<RestImportJob>();
    }

    /// <summary>An import manifest filed in a batch: its id and its files (manifest file id -> store id).</summary>
    internal sealed class RestImportJob
    {
        public string Id;
        public readonly List<KeyValuePair<string, string>> Files = new List<KeyValuePair<string, string>>();
    }

    internal sealed partial class RestState
    {
        public const string GlobalTemplates = "Global Templates";
        public const string MyTemplates = "My Templates";

        private readonly object _accountSync = new object();

        /// <summary>The account's template selectors (AccountExProperties.Selectors).</summary>
        public readonly List<TemplateSelector> Selectors = new List<TemplateSelector>();
        /// <summary>The account's migration rules per source (AccountExProperties.MigrationControl).</summary>
        public readonly List<MigrationControl> MigrationControls = new List<MigrationControl>();
        /// <summary>The account's own templates ("My Templates") by api name.</summary>
        public readonly Dictionary<string, Template> Templates = new Dictionary<string, Template>(StringComparer.Ordinal);
        public readonly List<RestBatch> Batches = new List<RestBatch>();
        /// <summary>The clients that imports made (in an open migration batch): the trial's allowance counts them.</summary>
        private int _importedClients;

        /// <summary>Where the account's plan is bought (the account's PurchaseUri, the trial refusal's corrective link).</summary>
        private string PurchaseUri { get { return _server.BaseUrl + "purchase"; } }

        /// <summary>What is left of the trial's import allowance; -1 (no limit) once a test has set the account paid.</summary>
        public int ImportsLeft(VaultStore store)
        {
            lock (_accountSync)
                return store.Account.Paid ? -1 : Math.Max(0, store.Account.TrialImportAllowance - _importedClients);
        }

        /// <summary>
        /// A new client of the firm: one made while a migration batch is open is an imported client.
        /// Past the trial's allowance it is refused with ExceededClientsInTrial, whose reply names the
        /// purchase link as its corrective link.
        /// </summary>
        public void CountNewClient(VaultStore store)
        {
            lock (_accountSync)
            {
                if (!Batches.Any(b => b.Batch.Status == MigrationBatch.Types.MigrationBatchStatus.MigrationBatchOpen))
                    return;
                if (ImportsLeft(store) == 0)
                    throw new RestNodeApi.RestFailure(409, unchecked((int)0xE1010027),
                        String.Format("The trial's allowance of {0} imported clients is used up.", store.Account.TrialImportAllowance)) { Link = PurchaseUri };
                _importedClients++;
            }
        }

        /// <summary>Adds the account's selectors and migration rules to its extended properties.</summary>
        private void AddAccountSettings(AccountExtendedProperties.Builder b)
        {
            lock (_accountSync)
                b.AddRangeSelectors(Selectors).AddRangeMigrationControl(MigrationControls);
        }

        /// <summary>An account update: its selectors, its migration rules, or a source's rules reset.</summary>
        public void UpdateAccount(UpdateNodeRequest update)
        {
            lock (_accountSync)
            {
                if (update.UpdateSelectors)
                {
                    Selectors.Clear();
                    Selectors.AddRange(update.SelectorsList);
                }
                if (update.UpdateMigrationControl)
                {
                    MigrationControls.Clear();
                    MigrationControls.AddRange(update.MigrationControlList);
                }
                if (update.HasResetMigrationControlForSource)
                    MigrationControls.RemoveAll(m => m.Source == update.ResetMigrationControlForSource);
            }
        }

        public Template ReplaceTemplate(string apiName, Template template)
        {
            lock (_accountSync)
            {
                Template old;
                Templates.TryGetValue(apiName, out old);
                Template.Builder b = template.ToBuilder().SetVersion(old == null ? 1 : old.Version + 1);
                if (b.ApiName.Length == 0)
                    b.SetApiName(apiName);
                return Templates[apiName] = b.Build();
            }
        }

        public Template GetTemplate(string apiName)
        {
            lock (_accountSync)
            {
                Template t;
                return Templates.TryGetValue(apiName, out t) ? t : null;
            }
        }

        public List<KeyValuePair<string, Template>> MyTemplateList()
        {
            lock (_accountSync)
                return Templates.OrderBy(t => t.Key, StringComparer.Ordinal).ToList();
        }

        public bool DeleteTemplate(string apiName)
        {
            lock (_accountSync)
                return Templates.Remove(apiName);
        }

        /// <summary>
        /// Lays out a new entity's folder by the account's template for its definition (the first
        /// selector naming one of the account's own templates): the subfolders of the template's
        /// vault or top folder (the entity's folder itself) are made in it.
        /// </summary>
        public void ApplyTemplate(VaultStore store, string entityDefinition, string folderId)
        {
            Template template;
            lock (_accountSync)
            {
                TemplateSelector selector = Selectors.FirstOrDefault(x => x.EntityDefinition == entityDefinition && !x.Global && Templates.ContainsKey(x.TemplateName));
                if (selector == null)
                    return;
                template = Templates[selector.TemplateName];
            }
            if (template.VaultsCount > 0)
                MakeFolders(store, folderId, template.VaultsList[0].FoldersList);
            else if (template.FoldersCount > 0)
                MakeFolders(store, folderId, template.FoldersList[0].FoldersList);
        }

        private static void MakeFolders(VaultStore store, string parentId, IEnumerable<TemplateFolder> folders)
        {
            foreach (TemplateFolder folder in folders)
            {
                string name = folder.Name.StartsWith("replace:", StringComparison.Ordinal) ? folder.Name.Substring(8) : folder.Name;
                StoreFolder made = store.ChildFolders(parentId).FirstOrDefault(f => StringComparer.OrdinalIgnoreCase.Equals(f.Name, name))
                    ?? store.CreateFolder(parentId, name);
                MakeFolders(store, made.Id, folder.FoldersList);
            }
        }

        public RestBatch StartBatch(MigrationBatch start)
        {
            RestBatch batch = new RestBatch
            {
                Id = UniqueId.New(),
                Batch = start.ToBuilder().SetStatus(MigrationBatch.Types.MigrationBatchStatus.MigrationBatchOpen).Build(),
            };
            lock (_accountSync)
                Batches.Add(batch);
            return batch;
        }

        public RestBatch FindBatch(string id)
        {
            lock (_accountSync)
                return Batches.FirstOrDefault(b => b.Id == id);
        }

        /// <summary>The batches of the query's status and source that carry each of its properties.</summary>
        public List<RestBatch> QueryBatches(MigrationBatch query)
        {
            lock (_accountSync)
                return Batches.Where(b => (!query.HasStatus || b.Batch.Status == query.Status)
                                          && (!query.HasSource || b.Batch.Source == query.Source)
                                          && query.PropertiesList.All(p => b.Batch.PropertiesList.Any(q => q.Domain == p.Domain && q.Key == p.Key && q.Value == p.Value)))
                    .ToList();
        }

        public void EndBatch(RestBatch batch)
        {
            lock (_accountSync)
                batch.Batch = batch.Batch.ToBuilder().SetStatus(MigrationBatch.Types.MigrationBatchStatus.Complete).Build();
        }

        public bool DeleteBatch(string id)
        {
            lock (_accountSync)
                return Batches.RemoveAll(b => b.Id == id) > 0;
        }

        /// <summary>
        /// Files an import manifest (027 ImportManifestInfo) into the folder of its client (the
        /// belnoren.com/entity_id property): its folders (paths relative to the client's folder) are
        /// made there, each of its files (a path with a size) becomes a file waiting for its upload
        /// (or the next version of the file at its path).
        /// </summary>
        public RestImportJob ImportManifest(VaultStore store, RestBatch batch, ImportManifest manifest, StoreUser user)
        {
            string entityId = manifest.Client.PropertiesList.Where(p => p.Domain == "belnoren.com" && p.Key == "entity_id").Select(p => p.Value).FirstOrDefault();
            string folderId = Entities(store).FolderOfClient(entityId);
            if (folderId == null)
                throw RestNodeApi.NotFound("The client " + entityId);
            RestImportJob job = new RestImportJob { Id = UniqueId.New() };
            foreach (SimpleEntity item in manifest.ContentsList.Where(c => c.Identity.Type == "path"))
            {
                string[] names = item.Identity.Value.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
                bool file = item.PropertiesList.Any(p => p.Key == "size");
                RestNode parent = new RestNode(NodeKind.Folder, folderId);
                for (int i = 0; i < names.Length - (file ? 1 : 0); i++)
                    parent = EnsureFolder(store, parent, names[i]);
                if (file && names.Length > 0)
                    job.Files.Add(new KeyValuePair<string, string>(item.AliasesList.Where(a => a.Type == "id").Select(a => a.Value).FirstOrDefault() ?? "",
                        CreateFile(store, parent, names.Last(), null, null, true, user).Id));
            }
            lock (_accountSync)
                batch.Jobs.Add(job);
            return job;
        }

        public RestImportJob FindJob(RestBatch batch, string id)
        {
            lock (_accountSync)
                return batch.Jobs.FirstOrDefault(j => j.Id == id);
        }
    }

    public sealed partial class RestNodeApi
    {
        private sealed partial class RestRequest
        {
            #region Templates
            private IMessage Templates()
            {
                string[] path = _segments.Skip(2).ToArray();
                if (path.Length == 0 || !StringComparer.OrdinalIgnoreCase.Equals(path[0], Store.Account.Name))
                    throw NotFound("/" + String.Join("/", _segments));
                string root = "/nodes/template/" + Store.Account.Name;
                if (path.Length > 3 || (path.Length >= 2 && path[1] != RestState.GlobalTemplates && path[1] != RestState.MyTemplates))
                    throw NotFound("/" + String.Join("/", _segments));
                int children = IntParam("children", 0);
                if (path.Length == 1)
                {
                    if (Method != "GET")
                        throw new RestFailure(405, BadRequest, "Method not allowed.");
                    NodeResponse.Types.Message.Builder b = TemplateListNode(root, Store.Account.Name);
                    if (children > 0)
                        foreach (string group in new[] { RestState.GlobalTemplates, RestState.MyTemplates })
                            b.AddChildren(TemplateGroup(root, group, children - 1));
                    return NodeReply(b.SetTotalChildren(2));
                }
                if (path.Length == 2)
                {
                    if (Method != "GET")
                        throw new RestFailure(405, BadRequest, "Method not allowed.");
                    return NodeReply(TemplateGroup(root, path[1], children).ToBuilder());
                }

                string apiName = path[2];
                if (path[1] == RestState.GlobalTemplates)
                    throw Method == "GET" ? NotFound("The template " + apiName) : new RestFailure(403, AccessDenied, "Global templates cannot be changed.");
                if (Method == "POST" || Method == "PUT")
                {
                    if (BodyType != "BelnoRen.Proto.ChangeTemplateRequest")
                        throw new RestFailure(400, BadRequest, "Unexpected request " + BodyType);
                    ChangeTemplateRequest change = ChangeTemplateRequest.ParseFrom(VaultServer.ReadBody(_context.Request));
                    if (!change.HasReplace)
                        throw new RestFailure(400, BadRequest, "The request holds no template.");
                    _state.ReplaceTemplate(apiName, change.Replace);
                }
                else if (Method == "DELETE")
                {
                    if (!_state.DeleteTemplate(apiName))
                        throw NotFound("The template " + apiName);
                    return NodeResponse.CreateBuilder().Build();
                }
                else if (Method != "GET")
                    throw new RestFailure(405, BadRequest, "Method not allowed.");
                Template template = _state.GetTemplate(apiName);
                if (template == null)
                    throw NotFound("The template " + apiName);
                return NodeReply(TemplateNode(root + "/" + RestState.MyTemplates, apiName, template).ToBuilder());
            }

            private static IMessage NodeReply(NodeResponse.Types.Message.Builder node)
            {
                return NodeResponse.CreateBuilder().SetMessage(node).Build();
            }

            /// <summary>A node of the template tree (its version properties carry no type: the client keeps its path).</summary>
            private static NodeResponse.Types.Message.Builder TemplateListNode(string uri, string name)
            {
                return NodeResponse.Types.Message.CreateBuilder().SetUri(uri).SetDavUri(uri).SetName(name).SetYourPermissions(AllPermissions)
                    .SetVersionExProperties(VersionExtendedProperties.CreateBuilder().SetUuid(UniqueId.Encode(RestState.NameGuid(uri))));
            }

            private NodeResponse.Types.Message TemplateGroup(string root, string group, int children)
            {
                string uri = root + "/" + group;
                NodeResponse.Types.Message.Builder b = TemplateListNode(uri, group);
                // The stand-in has no global templates: the account's own are those it was given.
                List<KeyValuePair<string, Template>> templates = group == RestState.MyTemplates ? _state.MyTemplateList() : new List<KeyValuePair<string, Template>>();
                if (children > 0)
                    foreach (KeyValuePair<string, Template> t in templates)
                        b.AddChildren(TemplateNode(uri, t.Key, t.Value));
                return b.SetTotalChildren(templates.Count).Build();
            }

            private NodeResponse.Types.Message TemplateNode(string groupUri, string apiName, Template template)
            {
                string uri = groupUri + "/" + apiName;
                NodeResponse.Types.Message.Builder b = TemplateListNode(uri, apiName);
                b.SetVersionExProperties(b.VersionExProperties.ToBuilder().SetVersion(template.Version));
                if (Flag("eprop"))
                    b.SetTemplateExProperties(template);
                return b.Build();
            }
            #endregion

            #region Migration batches
            private IMessage MigrationBatches()
            {
                if (_segments.Length < 3 || _segments.Length > 5 || _segments[2] != RestNodeApi.Uuid(Store.Account.Id))
                    throw NotFound("/" + String.Join("/", _segments));
                string root = "/nodes/migration-batch/" + _segments[2];
                if (_segments.Length == 5)
                    return ImportJob(root);
                ImportBatchRequest request = null;
                if (BodyType == "BelnoRen.Proto.ImportBatchRequest")
                    request = ImportBatchRequest.ParseFrom(VaultServer.ReadBody(_context.Request));
                else if (Method == "PUT" || Method == "POST")
                    throw new RestFailure(400, BadRequest, "Unexpected request " + BodyType);

                if (_segments.Length == 3)
                {
                    if (Method == "PUT" && request.HasStartBatch)
                        return NodeReply(BatchNode(root, _state.StartBatch(request.StartBatch)).ToBuilder());
                    if (Method == "POST" && request.HasQueryBatch)
                    {
                        List<RestBatch> found = _state.QueryBatches(request.QueryBatch);
                        NodeResponse.Types.Message.Builder list = TemplateListNode(root, _segments[2]);
                        foreach (RestBatch batch in found)
                            list.AddChildren(BatchNode(root, batch));
                        return NodeReply(list.SetTotalChildren(found.Count));
                    }
                    throw new RestFailure(400, BadRequest, "The request starts or queries no batch.");
                }

                RestBatch one = _state.FindBatch(_segments[3]);
                if (one == null)
                    throw NotFound("The migration batch " + _segments[3]);
                switch (Method)
                {
                    case "GET":
                        break;
                    case "POST":
                        if (!request.HasEndBatch)
                            throw new RestFailure(400, BadRequest, "The request ends no batch.");
                        _state.EndBatch(one);
                        break;
                    case "DELETE":
                        _state.DeleteBatch(one.Id);
                        return NodeResponse.CreateBuilder().Build();
                    case "PUT":
                        if (!request.HasImportManifest)
                            throw new RestFailure(400, BadRequest, "The request holds no import manifest.");
                        return NodeReply(JobNode(root + "/" + one.Id, _state.ImportManifest(Store, one, request.ImportManifest, _user)));
                    default:
                        throw new RestFailure(405, BadRequest, "Method not allowed.");
                }
                return NodeReply(BatchNode(root, one).ToBuilder());
            }

            /// <summary>An import job: GET, or POST the client's ImportEndLogRequest (nothing more to do here).</summary>
            private IMessage ImportJob(string root)
            {
                RestBatch batch = _state.FindBatch(_segments[3]);
                RestImportJob job = batch == null ? null : _state.FindJob(batch, _segments[4]);
                if (job == null)
                    throw NotFound("The import job " + _segments[4]);
                if (Method == "POST" && BodyType == "BelnoRen.Proto.ImportEndLogRequest")
                    ImportEndLogRequest.ParseFrom(VaultServer.ReadBody(_context.Request));
                else if (Method != "GET")
                    throw new RestFailure(405, BadRequest, "Method not allowed.");
                return NodeReply(JobNode(root + "/" + batch.Id, job));
            }

            /// <summary>The job, ready for upload at once; its children are its files (by their manifest ids).</summary>
            private NodeResponse.Types.Message.Builder JobNode(string batchUri, RestImportJob job)
            {
                string uri = batchUri + "/" + job.Id;
                NodeResponse.Types.Message.Builder b = NodeResponse.Types.Message.CreateBuilder().SetUri(uri).SetDavUri(uri).SetName(job.Id).SetYourPermissions(AllPermissions)
                    .SetVersionExProperties(VersionExtendedProperties.CreateBuilder().SetUuid(job.Id))
                    .SetMigrationExProperties(MigrationLogEntry.CreateBuilder().SetStatus(MigrationLogEntry.Types.MigrationLogStatus.ReadyForUpload));
                if (IntParam("children", 0) > 0)
                {
                    foreach (KeyValuePair<string, string> file in Page(job.Files))
                        b.AddChildren(_state.Describe(Store, new RestNode(NodeKind.File, file.Value), Flag("eprop"), Flag("vprop"), Flag("lprop"))
                            .SetMigrationLogDocInfoExProperties(MigrationLogDocInfo.CreateBuilder().SetExternalId(file.Key)));
                    b.SetTotalChildren(job.Files.Count);
                }
                return b;
            }

            /// <summary>
            /// A batch node: no version type, so the client addresses it by its path under its
            /// account (ImportBatch reads the account's id from it).
            /// </summary>
            private static NodeResponse.Types.Message BatchNode(string root, RestBatch batch)
            {
                string uri = root + "/" + batch.Id;
                return NodeResponse.Types.Message.CreateBuilder().SetUri(uri).SetDavUri(uri).SetName(batch.Id).SetYourPermissions(AllPermissions)
                    .SetMigrationBatch(batch.Batch).Build();
            }
            #endregion
        }
    }
}
