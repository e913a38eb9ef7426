// Stand-in vault server, REST side: the accounting entities of the REST node API (the
// account's firm, its clients and their engagements, its employees), each client and engagement
// with its folder in the vault. Written for this project.
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;
using PelvaVio.Core.Utils;

namespace StandIn.Vault.Rest
{
    internal sealed class EntityItem
    {
        public string Id;
        /// <summary>The path segments under /nodes/entity, the item's own id last.</summary>
        public string[] Path;
        public EntityCarrier Carrier;
        /// <summary>The store id of the item's folder, or null.</summary>
        public string FolderId;
        /// <summary>The entities below it, per relationship (BelnoRen.Accounting.FirmClient ...).</summary>
        public readonly Dictionary<string, List<EntityItem>> Relations = new Dictionary<string, List<EntityItem>>(StringComparer.Ordinal);
        public string UserId;

        public string Definition { get { return Carrier.MetaData.EntityDefinition; } }

        public IEnumerable<Identity> Identities
        {
            get
            {
                AccountingExtensions a = Carrier.BelnoRen.Accounting;
                if (a.HasClient) return new[] { a.Client.Identity }.Concat(a.Client.AliasesList);
                if (a.HasFirm) return new[] { a.Firm.Identity }.Concat(a.Firm.AliasesList);
                if (a.HasEngagement) return new[] { a.Engagement.Identity }.Concat(a.Engagement.AliasesList);
                return Enumerable.Empty<Identity>();
            }
        }
    }

    internal sealed class EntityStore
    {
        private const string FirmDefinition = "BelnoRen.Accounting.Firm";
        private const string ClientRelation = "BelnoRen.Accounting.FirmClient";
        private const string EmployeeRelation = "BelnoRen.Accounting.FirmToEmployee";
        private const int AllPermissions = 0x1 | 0x2 | 0x4 | 0x8 | 0x20 | 0x40 | 0x8000 | 0x400000 | 0x800000;

        private readonly RestState _state;
        private readonly object _sync = new object();
        private EntityItem _firm;

        public EntityStore(RestState state)
        {
            _state = state;
        }

        /// <summary>The account's firm (made on first use).</summary>
        private EntityItem Firm(VaultStore store)
        {
            if (_firm != null)
                return _firm;
            string uuid = RestNodeApi.Uuid(store.Account.Id);
            EntityCarrier.Builder carrier = EntityCarrier.CreateBuilder()
                .SetMetaData(EntityMetaData.CreateBuilder().SetName(store.Account.Name).SetEntityDefinition(FirmDefinition));
            BelnoRen.Proto.Firm.CreateBuilder()
                .SetIdentity(Identity.CreateBuilder().SetDomain("BelnoRen").SetType("UID").SetValue(uuid))
                .SetOrganization(Organization.CreateBuilder().AddNames(OrganizationName.CreateBuilder().SetName(store.Account.Name)))
                .Build().SetExtension(carrier);
            // The firm's own uuid: the client caches nodes by uuid, so it must differ from the account's.
            string id = UniqueId.Encode(RestState.NameGuid(FirmDefinition + "/" + uuid));
            _firm = new EntityItem { Id = id, Path = new[] { FirmDefinition, id }, Carrier = carrier.Build() };
            _firm.Relations[ClientRelation] = new List<EntityItem>();
            return _firm;
        }

        private List<EntityItem> Employees(VaultStore store)
        {
            EntityItem firm = Firm(store);
            List<EntityItem> list;
            if (!firm.Relations.TryGetValue(EmployeeRelation, out list))
                firm.Relations[EmployeeRelation] = list = new List<EntityItem>();
            foreach (StoreUser user in store.Users.Where(u => !list.Any(e => e.UserId == u.Id)))
            {
                string id = RestNodeApi.Uuid(user.Id);
                Person person = Person.CreateBuilder()
                    .AddNames(PersonName.CreateBuilder().SetFirstName(user.FirstName ?? "").SetLastName(user.LastName ?? ""))
                    .AddEmailAddresses(EmailAddress.CreateBuilder().SetAddress(user.Email)).Build();
                EntityCarrier carrier = EntityCarrier.CreateBuilder()
                    .SetMetaData(EntityMetaData.CreateBuilder().SetName(user.DisplayName).SetEntityDefinition("BelnoRen.Core.UserAssociation"))
                    .SetBelnoRen(BelnoRenExtensions.CreateBuilder().SetCore(CoreExtensions.CreateBuilder()
                        .SetUserAssociation(UserAssociation.CreateBuilder().SetAdministrator(store.IsAdministrator(user)).AddPersons(person))))
                    .Build();
                list.Add(new EntityItem { Id = id, Path = firm.Path.Concat(new[] { EmployeeRelation, id }).ToArray(), Carrier = carrier, UserId = user.Id });
            }
            return list;
        }

        /// <summary>The entity at a path, or null.</summary>
        public EntityItem Find(string[] path)
        {
            VaultStore store = _state.Server.Store;
            lock (_sync)
            {
                if (path.Length < 2 || path[0] != FirmDefinition || path[1] != Firm(store).Id)
                    return null;
                EntityItem item = _firm;
                for (int i = 2; i + 1 < path.Length; i += 2)
                {
                    List<EntityItem> list = path[i] == EmployeeRelation ? Employees(store) : Relation(item, path[i], false);
                    item = list == null ? null : list.FirstOrDefault(e => e.Id == path[i + 1]);
                    if (item == null)
                        return null;
                }
                return path.Length % 2 == 0 ? item : null;
            }
        }

        private static List<EntityItem> Relation(EntityItem item, string relation, bool create)
        {
            List<EntityItem> list;
            if (!item.Relations.TryGetValue(relation, out list) && create)
                item.Relations[relation] = list = new List<EntityItem>();
            return list;
        }

        /// <summary>The folder of the firm's client with this id, or null.</summary>
        public string FolderOfClient(string id)
        {
            lock (_sync)
            {
                EntityItem client = Find(new[] { FirmDefinition, Firm(_state.Server.Store).Id, ClientRelation, id });
                return client == null ? null : client.FolderId;
            }
        }

        /// <summary>The entities listed at a path (a definition or a relationship), or null when it names none.</summary>
        public List<EntityItem> ChildrenOf(string[] path)
        {
            VaultStore store = _state.Server.Store;
            lock (_sync)
            {
                if (path.Length == 0)
                    return new List<EntityItem>();
                if (path.Length == 1)
                    return path[0] == FirmDefinition ? new List<EntityItem> { Firm(store) } : null;
                EntityItem owner = Find(path.Take(path.Length - 1).ToArray());
                if (owner == null)
                    return null;
                if (path.Last() == EmployeeRelation && owner == _firm)
                    return Employees(store).ToList();
                return (Relation(owner, path.Last(), false) ?? new List<EntityItem>()).ToList();
            }
        }

        /// <summary>The entities at a path that carry one of the query's identities.</summary>
        public List<EntityItem> Query(string[] path, QueryEntityById query)
        {
            List<EntityItem> all = ChildrenOf(path) ?? new List<EntityItem>();
            VaultStore store = _state.Server.Store;
            return all.Where(e => query.AliasesList.Any(a => Matches(store, e, a))).ToList();
        }

        private static bool Matches(VaultStore store, EntityItem e, Identity alias)
        {
            if (e.UserId != null)
                return StringComparer.OrdinalIgnoreCase.Equals(alias.Type, "user")
                    && (alias.Value == e.UserId || alias.Value == e.Id || alias.Value.Split(':').Last() == e.Id || alias.Value.Split(':').Last() == e.UserId);
            return e.Identities.Any(i => i.Domain == alias.Domain && i.Type == alias.Type && i.Value == alias.Value);
        }

        /// <summary>
        /// Creates the entity of the request under the path (a relationship), or with Upsert
        /// updates the one that shares an identity with it. A client gets a vault folder named by
        /// its display name; an engagement a folder named by its period in its client's vault.
        /// </summary>
        public EntityItem Upsert(VaultStore store, string[] path, CreateEntityRequest request, StoreUser user)
        {
            lock (_sync)
            {
                if (path.Length == 1 && path[0] == FirmDefinition)
                {
                    EntityItem firm = Firm(store);
                    if (request.Entity.BelnoRen.Accounting.HasFirm)
                    {
                        BelnoRen.Proto.Firm.Builder f = request.Entity.BelnoRen.Accounting.Firm.ToBuilder();
                        if (!f.HasIdentity)
                            f.SetIdentity(firm.Carrier.BelnoRen.Accounting.Firm.Identity);
                        EntityCarrier.Builder c = firm.Carrier.ToBuilder();
                        f.Build().SetExtension(c);
                        firm.Carrier = c.Build();
                    }
                    return firm;
                }
                if (path.Length < 3)
                    throw new RestNodeApi.RestFailure(400, unchecked((int)0xE1000026), "Entities are created under a relationship.");
                EntityItem owner = Find(path.Take(path.Length - 1).ToArray());
                if (owner == null)
                    throw RestNodeApi.NotFound("/nodes/entity/" + String.Join("/", path.Take(path.Length - 1)));
                List<EntityItem> list = Relation(owner, path.Last(), true);
                EntityItem probe = new EntityItem { Carrier = request.Entity };
                EntityItem existing = request.Upsert
                    ? list.FirstOrDefault(e => probe.Identities.Where(i => i.HasValue && i.Value.Length > 0).Any(i => e.Identities.Any(x => x.Domain == i.Domain && x.Type == i.Type && x.Value == i.Value)))
                      ?? (request.Entity.BelnoRen.Accounting.HasEngagement
                          ? list.FirstOrDefault(e => e.Carrier.MetaData.Name == request.Entity.MetaData.Name && e.Definition == request.Entity.MetaData.EntityDefinition)
                          : null)
                    : null;
                if (existing != null)
                {
                    existing.Carrier = Merge(existing.Carrier, request.Entity);
                    return existing;
                }

                string id = UniqueId.New();
                EntityItem item = new EntityItem { Id = id, Path = path.Concat(new[] { id }).ToArray(), Carrier = request.Entity };
                AccountingExtensions a = request.Entity.BelnoRen.Accounting;
                if (a.HasClient)
                {
                    _state.CountNewClient(store);
                    string name = a.Client.HasDisplayName && a.Client.DisplayName.Length > 0 ? a.Client.DisplayName : request.Entity.MetaData.Name;
                    item.FolderId = store.CreateFolder(store.Account.RootFolderId, FreeName(store, store.Account.RootFolderId, name), FolderKind.Client).Id;
                    _state.ApplyTemplate(store, request.Entity.MetaData.EntityDefinition, item.FolderId);
                    if (!a.Client.HasIdentity)
                        item.Carrier = Merge(item.Carrier, ClientIdentity(item, a.Client));
                }
                else if (owner.FolderId != null)
                {
                    string name = request.Entity.MetaData.Name.Length > 0 ? request.Entity.MetaData.Name : id;
                    StoreFolder folder = store.ChildFolders(owner.FolderId).FirstOrDefault(f => StringComparer.OrdinalIgnoreCase.Equals(f.Name, name));
                    item.FolderId = (folder ?? store.CreateFolder(owner.FolderId, name)).Id;
                    if (folder == null)
                        _state.ApplyTemplate(store, request.Entity.MetaData.EntityDefinition, item.FolderId);
                }
                list.Add(item);
                return item;
            }
        }

        private static EntityCarrier ClientIdentity(EntityItem item, BelnoRen.Proto.Client client)
        {
            EntityCarrier.Builder c = item.Carrier.ToBuilder();
            client.ToBuilder().SetIdentity(Identity.CreateBuilder().SetDomain("belnoren.com").SetType("entity_id").SetValue(item.Id)).Build().SetExtension(c);
            return c.Build();
        }

        private static EntityCarrier Merge(EntityCarrier old, EntityCarrier changes)
        {
            EntityCarrier.Builder c = old.ToBuilder();
            if (changes.HasMetaData && changes.MetaData.Name.Length > 0)
                c.SetMetaData(c.MetaData.ToBuilder().SetName(changes.MetaData.Name));
            AccountingExtensions a = changes.BelnoRen.Accounting;
            if (a.HasClient)
            {
                BelnoRen.Proto.Client.Builder client = a.Client.ToBuilder();
                if (!client.HasIdentity && old.BelnoRen.Accounting.Client.HasIdentity)
                    client.SetIdentity(old.BelnoRen.Accounting.Client.Identity);
                client.SetVersion(old.BelnoRen.Accounting.Client.Version + 1).Build().SetExtension(c);
            }
            if (a.HasEngagement)
                a.Engagement.SetExtension(c);
            if (a.HasFirm)
                a.Firm.SetExtension(c);
            return c.Build();
        }

        public void UpdateClient(VaultStore store, EntityItem item, BelnoRen.Proto.Client client)
        {
            lock (_sync)
            {
                EntityCarrier.Builder c = EntityCarrier.CreateBuilder();
                client.SetExtension(c);
                item.Carrier = Merge(item.Carrier, c.Build());
            }
        }

        public void Delete(string[] path)
        {
            lock (_sync)
            {
                EntityItem owner = Find(path.Take(path.Length - 2).ToArray());
                List<EntityItem> list = owner == null || path.Length < 2 ? null : Relation(owner, path[path.Length - 2], false);
                if (list == null || list.RemoveAll(e => e.Id == path.Last()) == 0)
                    throw RestNodeApi.NotFound("/nodes/entity/" + String.Join("/", path));
            }
        }

        private static string FreeName(VaultStore store, string parentId, string name)
        {
            string candidate = name;
            for (int n = 2; store.ChildFolders(parentId).Any(f => StringComparer.OrdinalIgnoreCase.Equals(f.Name, candidate)); n++)
                candidate = name + " (" + n + ")";
            return candidate;
        }

        /// <summary>The entity as a node: no node type (its definition says what it is), its folder as DavUri.</summary>
        public NodeResponse.Types.Message Describe(VaultStore store, EntityItem item)
        {
            string uri = "/nodes/entity/" + String.Join("/", item.Path);
            NodeResponse.Types.Message.Builder b = NodeResponse.Types.Message.CreateBuilder()
                .SetUri(uri).SetName(item.Id).SetYourPermissions(AllPermissions)
                .SetEntityExProperties(item.Carrier)
                .SetVersionExProperties(VersionExtendedProperties.CreateBuilder().SetUuid(item.Id).SetType("Entity"));
            if (item == _firm)
                b.SetAccountExProperties(_state.AccountProperties_(store));
            string folderId = item.FolderId;
            if (folderId == null && item.UserId != null)
                folderId = EmployeeFolder(store, item);
            if (folderId != null && store.GetFolder(folderId) != null)
                b.SetDavUri(_state.PathOf(store, new RestNode(NodeKind.Folder, folderId)));
            else
                b.SetDavUri(uri);
            return b.Build();
        }

        /// <summary>An employee's folder ("Employees/&lt;name&gt;" with its "Integration Queue"), made on first use.</summary>
        private string EmployeeFolder(VaultStore store, EntityItem item)
        {
            lock (_sync)
            {
                if (item.FolderId != null)
                    return item.FolderId;
                StoreFolder employees = store.ChildFolders(store.Account.RootFolderId).FirstOrDefault(f => f.Name == "Employees")
                    ?? store.CreateFolder(store.Account.RootFolderId, "Employees", FolderKind.Vault);
                StoreUser user = store.GetUser(item.UserId);
                string name = user == null || user.DisplayName.Length == 0 ? item.Id : user.DisplayName;
                StoreFolder mine = store.ChildFolders(employees.Id).FirstOrDefault(f => f.Name == name) ?? store.CreateFolder(employees.Id, name);
                if (!store.ChildFolders(mine.Id).Any(f => f.Name == "Integration Queue"))
                    store.CreateFolder(mine.Id, "Integration Queue");
                return item.FolderId = mine.Id;
            }
        }
    }
}
