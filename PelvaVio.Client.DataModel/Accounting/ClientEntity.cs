using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using CSharpTest.Net.Collections;
using Google.ProtocolBuffers;
using Newtonsoft.Json;
using BelnoRen.Core;
using BelnoRen.Proto;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DataModel.Protos;
using Identity = BelnoRen.Proto.Identity;
using Version = System.Version;

namespace PelvaVio.Client.DataModel.Accounting
{
    public class ClientEntity : EntityNode
    {
        /// <summary>
        /// Entity definition name this class represents on the server.
        /// </summary>
        public const string EntityName = "BelnoRen.Accounting.Client";
        private string _searchText;
        private EntityNode _taxEngagementNode;

        internal ClientEntity(RestConnection conn, AbsolutePath uri) : base(conn, uri)
        {}

        internal ClientEntity(RestConnection conn, NodeResponse.Types.Message node) : base(conn, node)
        {}

        public override string GetTypeName()
        {
            return "Client";
        }

        /// <summary>
        /// Clear all cached data so it will be fetched from the server when referenced
        /// </summary>
        public override void Refresh()
        {
            // Also drops the lazily built engagement nodes so their next use builds fresh ones
            // against the refreshed node.
            base.Refresh();
            _taxEngagementNode = null;
            _engagementNode = null;
        }

        private EntityNode _engagementNode;

        /// <summary>
        /// Built once and then kept: Refresh does not reset it, so later property changes on the
        /// server do not show up here.
        /// </summary>
        public string SearchText
        {
            get
            {
                if (_searchText != null)
                    return _searchText;

                // One line for the name, then one line per client property value.
                var text = new StringBuilder();
                text.AppendLine(Name);
                foreach (var p in Client.PropertiesList)
                {
                    text.AppendLine(p.Value);
                }

                _searchText = text.ToString();
                return _searchText;
            }
        }

        /// <summary>
        /// Returns the path in the vault file system.
        /// </summary>
        public string VaultPath
        {
            get { return Node.DavUri; }
        }


        /// <summary>
        /// Returns the Proeprty with the specified key/domain or null.
        /// </summary>
        public string GetProperty(NamedKey namedKey)
        {
            var property = Client.PropertiesList.FirstOrDefault(p => namedKey.KeyEquals(p.Domain, p.Key));
            if(property != null)
                return property.Value;

            return null;
            
        }

        /// <summary>
        /// Returns a list of propery values.
        /// </summary>
        public IEnumerable<string> GetPropertyValues(NamedKey namedKey)
        {
            return Client.PropertiesList.Where(p => namedKey.KeyEquals(p.Domain, p.Key)).Select(p => p.Value);
        }

        /// <summary>
        /// Gets the vault node from disk. This pulls all properties that are normally hidden
        /// in the node object. Otherwise, children are not actually fetched.
        /// </summary>
        public VaultNode GetVault(int depth, int children, bool cached = true)
        {
            // Reads the folder at Node.DavUri. depth and children go into the fetch options as
            // Children and PerPage.
            NodeResponse.Types.Message node;
            try
            {
                node = Connection.FetchItem(new AbsolutePath(Node.DavUri), cached, o =>
                {
                    o.Children = depth;
                    o.PerPage = children;
                }); // We know the url now...
            }
            catch (SV_ObjectNotFound)
            {
                // Refreshes the entity and retries once, so a DavUri that has gone stale can be
                // read again. A second SV_ObjectNotFound goes to the caller.
                Refresh();
                node = Connection.FetchItem(new AbsolutePath(Node.DavUri), cached, o =>
                {
                    o.Children = depth;
                    o.PerPage = children;
                }); // We know the url now...
            }
            return (VaultNode) RestObject.CreateNode(Connection, node);
        }

        /// <summary>
        /// Gets the vault node with no children
        /// </summary>
        public VaultNode Vault
        {
            get { return GetVault(0, 0); }
        }

        protected EntityNode TaxEngagementNode
        {
            // Built on first use under the ClientTaxEngagement segment of the client URI. Refresh
            // resets it to null.
            get { return _taxEngagementNode ?? (_taxEngagementNode = new EntityNode(Connection, Uri.Append("BelnoRen.Accounting.ClientTaxEngagement"))); }
        }

        protected EntityNode EngagementNode
        {
            get { return _engagementNode; }
            set { _engagementNode = value; }
        }

        public IEnumerable<TaxEngagement> GetTaxEngagements<T>(bool cached = false)
        {
            return TaxEngagementNode.GetEnumerator<TaxEngagement>(cached);
        }

        public IEnumerable<T> GetEngagements<T>(string engName, bool cached = false) where T : EntityNode
        {
            // Each call replaces EngagementNode, so it always points at the last engagement name
            // that was asked for.
            EngagementNode = new EntityNode(Connection, Uri.Append(engName));

            return EngagementNode.GetEnumerator<T>(cached);
        }

        // Version of GetAnnualEngagementFoldersByYear - always returns GeneralAnnualEngagement
        public IEnumerable<KeyValuePair<int, string>> GetAnnualEngagementFoldersByYear(string engName, bool cached = false)
        {
            int year;
            
            // Results come lazily. The server is only asked as the caller enumerates.
            foreach (var eng in GetEngagements<AnnualEngagement>(engName, cached))
            {
                if (int.TryParse(eng.EngagementPeriod, out year) && year >= 1980 && year <= DateTime.UtcNow.Year + 1)
                {
                    yield return new KeyValuePair<int, string>(year, eng.EngagementFolderUri);    
                }
            }
        }

        /// <summary>
        /// Returns all of the folders that matches Tax Engagement or GAE types, depending on the
        /// type of the Engagement in the engagementDefinition of the EngagementInfo. Definitions
        /// that are neither a Tax Engagement nor a GAE are skipped.
        /// </summary>
        /// <param name="engagementDefinitions">The collection of Engagement definitions.</param>
        /// <param name="cached"></param>
        /// <returns></returns>
        public IEnumerable<KeyValuePair<int, string>> GetAnnualEngagementFoldersByYear(List<EngagementDefinition> engagementDefinitions, bool cached = false)
        {
            int year;

            foreach (var ed in engagementDefinitions)
            {
                if (EngagementDefinitionType.IsAnnualEngagement(ed) || EngagementDefinitionType.IsTaxEngagement(ed))
                {
                    foreach (var eng in GetEngagements<EntityNode>(ed.Name, cached))
                    {
                        // Matched on the display names returned by GetTypeName. Any other
                        // engagement type is skipped without a result.
                        switch (eng.GetTypeName())
                        {
                            case "TaxEngagement":
                                var taxEngagement = (TaxEngagement)eng;
                                // Same year window as above: 1980 up to the current UTC year plus
                                // one.
                                if (int.TryParse(taxEngagement.EngagementPeriod, out year) && year >= 1980 && year <= DateTime.UtcNow.Year + 1)
                                {
                                    yield
                                        return
                                            new KeyValuePair<int, string>(year, taxEngagement.EngagementFolderUri);
                                }
                                break;
                            case "General Annual Engagement":
                                var gae = (AnnualEngagement)eng;
                                if (int.TryParse(gae.EngagementPeriod, out year) && year >= 1980 && year <= DateTime.UtcNow.Year + 1)
                                {
                                    yield
                                        return
                                            new KeyValuePair<int, string>(year, gae.EngagementFolderUri);
                                }
                                break;
                        }
                        
                    }
                }
            }
        }

        // Same as other function but takes in list EntityTypes
        public IEnumerable<KeyValuePair<int, string>> GetAnnualEngagementFoldersByYear(List<string> entityTypes, bool cached = false)
        {
            int year;

            // Each name is used as a URI segment under the client. Names that have no engagements
            // give no results.
            foreach (var engTypeName in entityTypes)
            {
                foreach (var eng in GetEngagements<EntityNode>(engTypeName, cached))
                {
                    switch (eng.GetTypeName())
                    {
                        case "TaxEngagement":
                            var taxEngagement = (TaxEngagement)eng;
                            if (int.TryParse(taxEngagement.EngagementPeriod, out year) && year >= 1980 && year <= DateTime.UtcNow.Year + 1)
                            {
                                yield
                                    return
                                        new KeyValuePair<int, string>(year, taxEngagement.EngagementFolderUri);
                            }
                            break;
                        case "General Annual Engagement":
                            var gae = (AnnualEngagement)eng;
                            if (int.TryParse(gae.EngagementPeriod, out year) && year >= 1980 && year <= DateTime.UtcNow.Year + 1)
                            {
                                yield
                                    return
                                        new KeyValuePair<int, string>(year, gae.EngagementFolderUri);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// This function was historically used to get all tax engagements that existed given a client, so that smart
        /// vault could pop up fancy folder selection dialogs that would use the engagement year to prompt the user. GAE
        /// reports are not tax engagements, so do not provide the engagement year.
        /// </summary>
        public IEnumerable<KeyValuePair<int, string>> GetTaxEngagementFoldersByYear(bool cached = false)
        {
            int year;

            // Uses the fixed TaxEngagement node, not EngagementNode, so it does not touch state
            // left by GetEngagements.
            foreach (var eng in GetTaxEngagements<TaxEngagement>(cached))
            {
                if (int.TryParse(eng.EngagementPeriod, out year) && year >= 1980 && year <= DateTime.UtcNow.Year + 1)
                {
                    yield return new KeyValuePair<int, string>(year, eng.EngagementFolderUri);    
                }
            }
        }

        protected BelnoRen.Proto.Client Client
        {
            // All client data comes from the cached node. Refresh or GetClientBuilder reloads it.
            get { return Node.EntityExProperties.BelnoRen.Accounting.Client; }
        }

        public bool IsOrganization
        {
            get { return Client.HasOrganization; }
        }

        public int PeopleCount
        {
            get { return Client.PersonsCount; }
        }

        public ClientInfo GetClientBuilder()
        {
            return GetClientBuilder(false);
        }

        public ClientInfo GetClientBuilder(bool useCached)
        {
            // Fetches the item again first, by default skipping the cache, so the builder starts
            // from the server's current data.
            RefreshWith(Connection.FetchItem(Uri, useCached));

            return new ClientInfo(Client);
        }


        public void UpdateClientInfo(ClientInfo changes, VerbInfo verbInfo = null)
        {
            Connection.UpdateClientEntity(Uri, changes, verbInfo);
        }

        /// <summary>
        /// Runs the actions on the current client entity then updates it... 
        /// </summary>
        public void UpdateClientInfo(Action<ClientInfo> changes)
        {
            // Read, change and write run as three separate calls, so a change made elsewhere in
            // between is overwritten.
            var builder = GetClientBuilder();
            changes(builder);
            UpdateClientInfo(builder);
        }

        /// <summary>
        /// Gets the email contact for this client. If this is an organization,
        /// returns the organization contact. Otherwise, it returns all person
        /// contacts.
        /// </summary>
        public MailAddress[] EmailContacts
        {
            get
            {
                var addrs = new List<MailAddress>();

                // The client name is used as display name only when the organization has exactly
                // one address.
                var orgCount = Client.Organization.EmailAddressesCount;
                foreach (var oe in Client.Organization.EmailAddressesList)
                {
                    try
                    {
                        if (orgCount == 1)
                            addrs.Add(new MailAddress(oe.Address, Name));
                        else
                            addrs.Add(new MailAddress(oe.Address));
                    }catch{}
                  
                }

                foreach (var pe in Client.PersonsList)
                {
                    // Adds at most one address per person, the first one they have.
                    var m = pe.GetEmailAddresses().FirstOrDefault();
                    if (m != null)
                        addrs.Add(m);
                }

                return addrs.ToArray();
            }
        }

        /// <summary>
        /// Returns all fax numbers both on the organization and the persons in the
        /// client. Duplicates are removed.
        /// </summary>
        public string[] FaxNumbers
        {
            get
            {
                // Only numbers tagged "fax_number" are included. Distinct compares the number
                // strings exactly, so the same number written in two ways appears twice.
                return (from org in Client.Organization.PhoneNumbersList
                        where org.TagsList.Any(t => t.Value == "fax_number")
                        select org.Number)
                        .Concat(from p in Client.PersonsList
                                from ph in p.PhoneNumbersList
                                where ph.TagsList.Any(t => t.Value == "fax_number")
                                select ph.Number)
                        .Distinct().ToArray();
            }
        }

        /// <summary>
        /// Gets the tax identifier of the organization, or of the first person that has one.
        /// </summary>
        public string TaxIdentifier
        {
            get
            {
                // Cached for the life of the object, including the empty result, so the lookup
                // runs only once.
                if (_taxId != null)
                    return _taxId;

                if (IsOrganization)
                {
                    // Domain and key are compared ordinally, so case must match exactly. Only the
                    // first match is used.
                    foreach (var prop in Client.Organization.PropertiesList.Where(p => StringComparer.Ordinal.Equals(p.Domain, "secure.accounting.belnoren.com") && StringComparer.Ordinal.Equals(p.Key, "tax_id")))
                    {
                        _taxId = prop.Value;
                        break;
                    }
                }
                else
                {
                    // People are searched in list order. The first person with a tax_id wins.
                    foreach (var prop in Client.PersonsList.SelectMany(person => person.PropertiesList.Where(p => StringComparer.Ordinal.Equals(p.Domain, "secure.accounting.belnoren.com") && StringComparer.Ordinal.Equals(p.Key, "tax_id"))))
                    {
                        _taxId = prop.Value;
                        break;
                    }
                }

                return _taxId ?? (_taxId = "");
            }
        }

        /// <summary>
        /// Gets the tax identifier with all but the last four digits masked.
        /// </summary>
        public string TaxIdentifierMasked
        {
            get
            {
                // Digits are counted from the right and every digit past the fourth becomes 'X'.
                // Other characters stay as they are. Example: "123-45-6789" gives "XXX-XX-6789".
                // Four digits or fewer come back unchanged.
                var ch = TaxIdentifier.ToCharArray();

                // Mask all but the last four digits
                int remaining = 0;
                for (var i = ch.Length - 1; i >= 0; --i )
                {
                    if (char.IsNumber(ch[i]))
                    {
                        ++remaining;
                        if (remaining > 4)
                        {
                            ch[i] = 'X';
                        }
                    }
                }
                return new string(ch);
            }
        }

        public string ClientId
        {
            get
            {
                try
                {
                    if (_client_id != null)
                        return _client_id;

                    // Sources are tried in order: the tax_id_client_id alias, then the client
                    // alias from an intuit.com domain, then the dms.intuit.com client property.
                    // The first match wins, and the result is cached.
                    var id = Client.AliasesList.ToLookup(p => p.Type, StringComparer.Ordinal);
                    foreach (var prop in id["tax_id_client_id"].Where(p => StringComparer.Ordinal.Equals(p.Domain, "secure.accounting.belnoren.com")))
                    {
                        var ix = prop.Value.IndexOf(';');
                        // Needs at least two characters after the first ';'. "abc;12" gives "12",
                        // but "abc;1" is skipped.
                        if (ix >= 0 && ix < prop.Value.Length - 2)
                            return _client_id = CleanClientId(prop.Value.Substring(ix + 1));
                    }

                    foreach (var prop in id["client"].Where(p => p.Domain.EndsWith(".intuit.com", StringComparison.Ordinal)))
                    {
                        return _client_id = CleanClientId(prop.Value);
                    }

                    var entity = Client.PropertiesList.ToLookup(p => p.Key, StringComparer.Ordinal);
                    foreach (var prop in entity["client"].Where(p => StringComparer.OrdinalIgnoreCase.Equals(p.Domain, "dms.intuit.com")))
                    {
                        return _client_id = CleanClientId(prop.Value);
                    }

                    return _client_id = string.Empty;
                }
                catch
                {
                    // Any failure while reading gives an empty id. That empty id is cached too.
                    return _client_id = string.Empty;
                }
            }
        }

        // Remove the generated filename stuff from the end.
        internal static string CleanClientId(string value)
        {
            foreach (Match match in Regex.Matches(value, @"(?<=\\|/)[^/\\]+(?=\.\w{3}$)").OfType<Match>())
            {
                value = match.Value;
            }
            return value.Trim().ToUpperInvariant();
        }

        public int EndOfFiscalYear
        {
            get { return Client.EndOfFiscalYear; }
        }

        public string TypeQualifier
        {
            get { return Client.TypeQualifier; }
        }

        private string _taxId;
        private string _client_id;

        public string GetDescription()
        {
            var tmp = "";

            if (!string.IsNullOrEmpty(TypeQualifier))
                tmp = TypeQualifier ?? "";

            // ClientId is shown only together with a type qualifier.
            if (!string.IsNullOrEmpty(TypeQualifier) && !string.IsNullOrEmpty(ClientId))
                tmp = string.Format("{0} ({1})", tmp, ClientId);

            var mask = TaxIdentifierMasked;
            // The masked tax id goes on its own line, separated by CRLF.
            if (!string.IsNullOrEmpty(mask))
                tmp = string.Format("{0}\r\n{1}", tmp, mask);

            return tmp;
        }

        public string GetImageName()
        {
            // Organization wins over the number of people. Only more than one person gives the
            // plural image.
            if (IsOrganization)
                return "taxorg";

            if (PeopleCount > 1)
                return "taxclients";

            return "taxclient";
        }


        public bool CanCreateEngagement
        {
            // Engagements need a type qualifier. CreateEngagement throws without one.
            get { return !string.IsNullOrEmpty(TypeQualifier); }
        }

        public override void Delete()
        {
            // Deletes by vault path and then tells listeners about the node that was removed.
            Connection.DeleteNode(new AbsolutePath(VaultPath));
            Connection.NotifyDeleted(Node);
        }

        /// <summary>
        /// Upserts an engagement.
        /// </summary>
        /// <param name="engagement"></param>
        /// <returns>Object for the created engagement.</returns>
        public override EntityNode UpsertEngagement(EngagementInfo engagement, string uri)
        {
            var ec = new EntityCarrier.Builder();
            ec.MetaData = new EntityMetaData.Builder()
            {
                Name = engagement.Period,
                EntityDefinition = engagement.ApiName
            }.Build();

            // The engagement is written into the carrier as an extension before the carrier is
            // built.
            engagement.Build().SetExtension(ec);
            var req = new CreateEntityRequest.Builder
            {
                Upsert = true,
                Entity = ec.Build()
            }.Build();

            var client = Connection;
            
            // So in the most appropriate world, I would see this line be in the core, instead of in the UI
            // However, to take such a leap will require testing in all the area that this function is called from
            // So the current plan of attack even if ugly is to do it on this level, so we are isolated
            var uriDestVaultName = uri.Split('/').Last();
            var uriAllDirs = Uri.ToString().Split('/').ToList();
            uriAllDirs.Add(uriDestVaultName);

            var uriDest = String.Join("/", uriAllDirs);
            
            var rest = client.CreateEntity(uriDest, req);

            // These both need to be called. We need to refresh the node itself so that the engagements are updated, then clear
            // the cache for the vault path (folder), which contains that engagement so that the engagement is updated.
            Refresh();
            client.ClearCache(VaultPath);

            return new EntityNode(client, rest.Node);
        }

        /// <summary>
        /// Upserts a tax engagement into the current client.
        /// </summary>
        /// <param name="engagement"></param>
        public void UpsertTaxEngagement(EngagementInfo engagement)
        {
            var ec = new EntityCarrier.Builder();
            ec.MetaData = new EntityMetaData.Builder() { Name = engagement.Period, EntityDefinition = "BelnoRen.Accounting.TaxEngagement" }.Build();

            engagement.Build().SetExtension(ec);
            var req = new CreateEntityRequest.Builder
            {
                Upsert = true,
                Entity = ec.Build()
            }.Build();

            var client = Connection;
            // Always posts under the fixed TaxEngagement node, whatever engagement.ApiName is.
            client.CreateEntity(TaxEngagementNode.NodePath, req);

            // These both need to be called. We need to refresh the node itself so that the engagements are updated, then clear
            // the cache for the vault path (folder), which contains that engagement so that the engagement is updated.
            Refresh();
            client.ClearCache(VaultPath);
        }

        /// <summary>
        /// Post client meta data (engagementYear and ApiName) to create a new engagement under the client
        /// </summary> 
        ///<param name="year"></param>
        ///<param name="apiName"></param>
        ///<param name="uri"></param>
        /// <param name="periodType"></param>
        public void CreateEngagement(int year, string apiName, string uri, EngagementPeriodType periodType)
        {
            if (!CanCreateEngagement)
                throw new InvalidOperationException("The client does not have a valid tax type.");

            // Invariant culture keeps the period string the same whatever the current culture is.
            var yr = year.ToString(CultureInfo.InvariantCulture);
            var engagement = new EngagementInfo(apiName, TypeQualifier, periodType, yr, apiName);
            UpsertEngagement(engagement, uri);
        } 
         
        private string GetRoutingAffinity(string domain)
        {
            try
            {
                string propJson;
                if (Connection.TryGetUserProperty(domain, "routing",
                    out propJson,
                    false))
                {
                    var props =
                        PortalProperties.CreateBuilder().MergeFromJson(propJson)
                            .Build();

                    if (props.HasAffinity && !string.IsNullOrEmpty(props.Affinity))
                        return props.Affinity;
                }
            }
            catch
            {
            }

            return null;
        }


        /// <summary>
        /// Opens the client in the user's portal.
        /// </summary>
        public void OpenPortal()
        {
            // The node path is sent as the URL fragment. Process.Start opens the result with the
            // shell's default handler.
            var affinity = Affinity.GetPortalRestUri(GetRoutingAffinity("portal.belnoren.com")).AbsoluteUri;
            var uri = affinity +"#"+ NodePath;
            Process.Start(uri);
        }

        /// <summary>
        /// merges in the other client, returns the client entity from the resulting merge task (if not cached,
        /// it will be a new instance)
        /// </summary>
        public ClientEntity MergeWith(ClientEntity other)
        {
            // Both paths are read before the merge, because the merge can change what VaultPath
            // returns.
            var ourPath = VaultPath;
            var theirPath = other.VaultPath;
            var entity = (ClientEntity)Connection.MergeEntity(NodePath, other.NodePath);

            // We need to clear the cache on both vault paths since we are rolling the 'other' into our client 
            if (!string.IsNullOrEmpty(ourPath))
                Connection.ClearCache(ourPath);
            if (!string.IsNullOrEmpty(theirPath))
                Connection.ClearCache(theirPath);
            // A third clear is needed only when our vault path changed because of the merge.
            if (ourPath != VaultPath)
                Connection.ClearCache(VaultPath);

            return entity;
        }

        public void ClearVaultCache()
        {
            // Empty or null paths are skipped, so ClearCache is never called with them.
            if (!string.IsNullOrEmpty(VaultPath))
            {
                Connection.ClearCache(VaultPath);
            }
        }
    }
}
