/*
 * Turns one edited folder tree into two server templates, a client template and a tax-engagement
 * template, and saves them with the account's template selectors and migration rules. The
 * constructor wraps the tree in a new client root and moves the first tax-engagement subtree out
 * into TaxYearTemplate, and IsValid then checks both trees against their required tags. Save
 * builds the client template first and the tax template second. Each build places tags where
 * needed, fixes duplicate ids and names, spreads client visibility upward and runs the recursive
 * generators; Save then rewrites the account's selectors and migration control. The _folderIds and
 * _count fields keep their state across these calls, so ids stay unique across both templates and
 * only the first path lookup on an instance leaves out its starting node's name.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Templates;
using BelnoRen.Core;
using BelnoRen.Proto;
using BelnoRen.Rest;
using ChangeTemplateRequest = BelnoRen.Proto.ChangeTemplateRequest;
using TemplateFolder = BelnoRen.Proto.TemplateFolder;
using TemplateVault = BelnoRen.Proto.TemplateVault;
using UpdateACE = BelnoRen.Proto.UpdateACE;
using UpdateACL = BelnoRen.Proto.UpdateACL;
using UpdateNodeRequest = BelnoRen.Proto.UpdateNodeRequest;
using TemplateGroup = BelnoRen.Proto.TemplateGroup;

#endregion

namespace PelvaVio.Client.DataModel.Objects
{
    public class TaxTemplateInfo : ITemplateUpdate
    {
        #region Constants

        /// <summary>
        /// Recorded as the source of the migration control built in UpdateMigrationSelectors.
        /// </summary>
        private const string ImportDomain = "dms.intuit.com";

        #endregion

        #region Fields

        /// <summary>
        /// Root of the client-side tree; the constructor sets it and the property setter rejects
        /// null.
        /// </summary>
        private TemplateItem _clientTemplate;
        /// <summary>
        /// Stays null when the constructor finds no tax-engagement folder, and IsValid then reports
        /// the object as invalid.
        /// </summary>
        private TemplateItem _taxYearTemplate;

        /// <summary>
        /// Each of these three flags decides in SetTaxYarTemplateTags whether its tax-return tag
        /// goes on the client tax returns folder (true) or on the tax returns folder (false). By
        /// default the client and government copies go to the client side and the complete return
        /// does not.
        /// </summary>
        public bool SharedClientCopy = true;
        public bool SharedCompleteReturn;
        public bool SharedGovernmentCopy = true;

        /// <summary>
        /// Ids already taken, kept across both FixDuplicateIds passes; once Save has built the
        /// client template, an id already used there is suffixed if it recurs in the tax tree.
        /// </summary>
        private readonly List<string> _folderIds = new List<string>();

        #endregion

        #region Constructor

        /// <summary>
        /// Marks the supplied tree as a vault named with a display-name placeholder and nests it
        /// under a new client root, then moves the first tax-engagement subtree out into
        /// TaxYearTemplate; the passed item is changed in place.
        /// </summary>
        public TaxTemplateInfo(TemplateItem combined)
        {
            combined.IsVault = true;
            combined.Name = "replace:%DISPLAYNAME%";

            var client = new TemplateItem("Client Template");
            client.Folders.Add(combined);
            ClientTemplate = client;
            SplitTaxEngagement(ClientTemplate);
        }

        #endregion

        #region Constants

        /// <summary>
        /// Each tag here must sit on exactly one folder of the tax tree for IsValid to pass.
        /// </summary>
        private readonly string[] _taxYearTemplateTags = new[]
                                                         {
                                                             "misc.tags.core.belnoren.com",
                                                             "taxsource.tags.accounting.belnoren.com",
                                                             "clientcopy.taxreturn.tags.accounting.belnoren.com",
                                                             "governmentcopy.taxreturn.tags.accounting.belnoren.com",
                                                             "acceptanceletter.efile.tags.accounting.belnoren.com",
                                                             "preparerreviewcopy.taxreturn.tags.accounting.belnoren.com",
                                                             "preparerfilecopy.taxreturn.tags.accounting.belnoren.com",
                                                             "complete.taxreturn.tags.accounting.belnoren.com",
                                                         };

        /// <summary>
        /// The client tree only has to carry the miscellaneous tag, once.
        /// </summary>
        private readonly string[] _clientTemplateTags = new[]
                                                        {
                                                            "misc.tags.core.belnoren.com",
                                                        };

        /// <summary>
        /// Set by the first successful split, so SplitTaxEngagement moves at most one subtree per
        /// instance.
        /// </summary>
        private bool _foundTaxEngagement;

        #endregion

        #region IsValid

        /// <summary>
        /// Counts GetFolderPath calls on this instance; the visited node's name is left out of the
        /// path only while it is zero.
        /// </summary>
        private int _count;

        public TemplateItem ClientTemplate
        {
            get { return _clientTemplate; }
            set
            {
                if(value == null)
                {
                    throw new ArgumentNullException();
                }
                _clientTemplate = value;
            }
        }

        public TemplateItem TaxYearTemplate
        {
            get { return _taxYearTemplate; }
            set
            {
                if(value == null)
                {
                    throw new ArgumentNullException();
                }
                _taxYearTemplate = value;
            }
        }

        /// <summary>
        /// The client tree is checked first, and a null tax tree fails before any tags are counted.
        /// </summary>
        public bool IsValid()
        {
            if(!ValidateTemplate(ClientTemplate, _clientTemplateTags))
            {
                return false;
            }

            if(TaxYearTemplate == null || !ValidateTemplate(TaxYearTemplate, _taxYearTemplateTags))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Depth-first search that returns the node itself when it is a tax engagement. The split
        /// is done by the immediate parent of the first engagement found: that child moves under a
        /// new "root" in TaxYearTemplate and is removed here, and the parent gets the
        /// client-engagement relationship and client visibility. Outer levels get a non-null
        /// result, but the flag stops them from splitting again; if nothing matches, null comes
        /// back and TaxYearTemplate stays unset.
        /// </summary>
        private TemplateItem SplitTaxEngagement(TemplateItem template)
        {
            if(template.FolderType == TemplateItem.FolderTypes.TaxEngagement)
            {
                return template;
            }

            foreach(var folder in template.Folders)
            {
                if(SplitTaxEngagement(folder) != null && !_foundTaxEngagement)
                {
                    _foundTaxEngagement = true;

                    // The new root gets the moved subtree as its only child, which meets the
                    // one-top-level-folder rule in ValidateTemplate.
                    TaxYearTemplate = new TemplateItem("root");
                    TaxYearTemplate.Folders.Add(folder);
                    // Removing from the collection being enumerated works only because the method
                    // returns right after it.
                    template.Folders.Remove(folder);
                    template.Relationship = "BelnoRen.Accounting.ClientTaxEngagement";
                    template.IsClientVisible = true;

                    return folder;
                }
            }

            return null;
        }

        /// <summary>
        /// A tree passes only if it has at most one top-level folder and each required tag is
        /// associated with exactly one folder below the root. For example, a misc tag on two
        /// folders counts 2 and fails, and a missing tag counts 0 and fails; tags that are not in
        /// the list are ignored.
        /// </summary>
        private bool ValidateTemplate(TemplateItem template, IEnumerable<string> tagsRequired)
        {
            if(template.Folders.Count > 1)
            {
                return false;
            }
            var flatteded = FlattenTemplate(template);
            // Pairs every association with its folder and groups the pairs by tag, so a lookup
            // returns the folders that carry that tag, or an empty sequence for a tag no folder
            // has.
            var tagsToFolders = flatteded.SelectMany(t => t.Associations.Select(a => Tuple.Create(a, t))).ToLookup(t => t.Item1);
            var validations = tagsRequired.Select(t => Tuple.Create(t, tagsToFolders[t].Count()));
            var numInLastFolderValidation = validations.Where(t => t.Item2 != 1);
            return !numInLastFolderValidation.Any();
        }

        /// <summary>
        /// Returns every descendant but not the node itself: the direct children first, then each
        /// child's subtree.
        /// </summary>
        private IEnumerable<TemplateItem> FlattenTemplate(TemplateItem template)
        {
            var templateItems = new List<TemplateItem>();
            templateItems.AddRange(template.Folders);
            foreach(var folder in template.Folders)
            {
                templateItems.AddRange(FlattenTemplate(folder));
            }
            return templateItems;
        }

        #endregion

        #region BuildTemplates

        /// <summary>
        /// Tags must be placed before ids are fixed and the builder runs, because GenerateFolder
        /// copies each folder's Associations into the output.
        /// </summary>
        internal Template BuildTaxEngagementTemplate()
        {
            SetTaxYarTemplateTags();
            FixDuplicateIds(TaxYearTemplate);
            var builder = BuildGroupsAndFolders(TaxYearTemplate);
            builder.AppliesTo = "BelnoRen.Accounting.TaxEngagement";
            builder.ApiName = "Intuit.Accounting.DMS.TaxTemplate2";
            builder.Label = "Intuit DMS Tax Template";
            
            // Adds the vault groups plus the two account groups at template level; the client
            // template gets no template-level groups.
            builder.AddRangeGroups(TaxYearTemplateGroups());

            return builder.Build();
        }

        internal Template BuildClientTemplate()
        {
            FixDuplicateIds(ClientTemplate);
            var builder = BuildGroupsAndFolders(ClientTemplate);
            builder.AppliesTo = "BelnoRen.Accounting.Client";
            builder.ApiName = "Intuit.Accounting.DMS.ClientTemplate2";
            builder.Label = "Intuit DMS Client Template";
            return builder.Build();
        }

        /// <summary>
        /// Four groups created with the vault; their monikers are the principals used in the ACE
        /// lists below. The Rid values are passed through as given.
        /// </summary>
        private List<TemplateGroup> VaultGroups()
        {
            var groups = new List<TemplateGroup>();

            var newGroup = TemplateGroup.CreateBuilder();
            newGroup.Moniker = "FirmManager";
            newGroup.Name = "Firm Managers";
            newGroup.Rid = 8;
            newGroup.Create = true;
            groups.Add(newGroup.Build());

            newGroup = TemplateGroup.CreateBuilder();
            newGroup.Moniker = "FirmEmployees";
            newGroup.Name = "Firm Employees";
            newGroup.Rid = 9;
            newGroup.Create = true;
            groups.Add(newGroup.Build());

            newGroup = TemplateGroup.CreateBuilder();
            newGroup.Moniker = "VaultFullInbox";
            newGroup.Name = "Vault Full Inbox";
            newGroup.Rid = 10;
            newGroup.Create = true;
            groups.Add(newGroup.Build());

            newGroup = TemplateGroup.CreateBuilder();
            newGroup.Moniker = "ClientContacts";
            newGroup.Name = "Client Contacts";
            newGroup.Rid = 16;
            newGroup.Create = true;
            groups.Add(newGroup.Build());

            return groups;
        }

        /// <summary>
        /// The vault groups plus two account groups marked Create = false.
        /// </summary>
        private List<TemplateGroup> TaxYearTemplateGroups()
        {
            var groups = VaultGroups();

            var primary = TemplateGroup.CreateBuilder();
            primary.Moniker = "AccountAdmins";
            primary.Name = "Administrators";
            primary.Rid = 1;
            primary.Create = false;
            groups.Add(primary.Build());

            primary = TemplateGroup.CreateBuilder();
            primary.Moniker = "AccountEmployees";
            primary.Name = "Employees";
            primary.Rid = 18;
            primary.Create = false;
            groups.Add(primary.Build());
            return groups;
        }

        #endregion

        #region Permissions

        /// <summary>
        /// Permission values are sums of bits: 1+2+4+8+32+64 = 111 for the admin and manager
        /// principals, and 1+2+4+8 = 15 for the employee principals.
        /// </summary>
        private List<UpdateACE> DefaultAces()
        {
            var aces = new List<UpdateACE>();
            var acl = UpdateACE.CreateBuilder();
            acl.Principal = "AccountAdmins";
            acl.Permissions = 1 + 2 + 4 + 8 + 32 + 64;
            aces.Add(acl.Build());

            acl = UpdateACE.CreateBuilder();
            acl.Principal = "AccountEmployees";
            acl.Permissions = 1 + 2 + 4 + 8;
            aces.Add(acl.Build());

            acl = UpdateACE.CreateBuilder();
            acl.Principal = "FirmManager";
            acl.Permissions = 1 + 2 + 4 + 8 + 32 + 64;
            aces.Add(acl.Build());

            acl = UpdateACE.CreateBuilder();
            acl.Principal = "FirmEmployees";
            acl.Permissions = 1 + 2 + 4 + 8;
            aces.Add(acl.Build());

            return aces;
        }

        /// <summary>
        /// Default list plus value 1 for the client contacts group.
        /// </summary>
        private List<UpdateACE> ClientVisibleAces()
        {
            var aces = DefaultAces();
            var acl = UpdateACE.CreateBuilder();
            acl.Principal = "ClientContacts";
            acl.Permissions = 1;
            aces.Add(acl.Build());
            return aces;
        }

        /// <summary>
        /// Default list plus value 7 (1+2+4) for the client contacts group.
        /// </summary>
        private List<UpdateACE> ClientWritableAces()
        {
            var aces = DefaultAces();
            var acl = UpdateACE.CreateBuilder();
            acl.Principal = "ClientContacts";
            acl.Permissions = 1 + 2 + 4;
            aces.Add(acl.Build());
            return aces;
        }

        #endregion

        #region Generators

        /// <summary>
        /// Spreads client visibility first, then sets each top-level item's id to "root",
        /// overwriting whatever FixDuplicateIds gave it at that level. Items marked as vaults
        /// become vaults and all others become folders.
        /// </summary>
        private Template.Builder BuildGroupsAndFolders(TemplateItem template)
        {
            FixPermissions(template);
            var builder = Template.CreateBuilder();
            foreach(var folder in template.Folders)
            {
                folder.Id = "root";

                if(folder.IsVault)
                {
                    builder.AddVaults(GenerateVault(folder));
                }
                else
                {
                    builder.AddFolders(GenerateFolder(folder));
                }
            }
            return builder;
        }

        /// <summary>
        /// Post-order recursion: a node becomes client visible when any child is visible or
        /// writable once that child's own subtree is processed, so a writable folder three levels
        /// down makes every ancestor visible. The flag is only ever set here, never cleared.
        /// </summary>
        private TemplateItem FixPermissions(TemplateItem template)
        {
            foreach(var folder in template.Folders)
            {
                var flattenedTemplate = FixPermissions(folder);
                if(flattenedTemplate.IsClientVisible || flattenedTemplate.IsClientWritable)
                {
                    template.IsClientVisible = true;
                }
            }
            return template;
        }

        /// <summary>
        /// Writable takes precedence over visible, so a vault that is both gets ClientWritableAces,
        /// and a vault that is neither gets DefaultAces. Every vault also carries the four vault
        /// groups.
        /// </summary>
        private TemplateVault GenerateVault(TemplateItem vault)
        {
            var builder = TemplateVault.CreateBuilder();
            foreach(var folder in vault.Folders)
            {
                builder.AddFolders(GenerateFolder(folder));
            }
            builder.Name = vault.Name;
            builder.Id = vault.Id;

            if(vault.Relationship != null)
            {
                builder.Relationship = vault.Relationship;
            }

            if(vault.IsClientWritable)
            {
                var dacl = UpdateACL.CreateBuilder();
                dacl.AddRangeAces(ClientWritableAces());
                builder.Acl = dacl.Build();
            }
            else if(vault.IsClientVisible)
            {
                var dacl = UpdateACL.CreateBuilder();
                dacl.AddRangeAces(ClientVisibleAces());
                builder.Acl = dacl.Build();
            }
            else
            {
                var dacl = UpdateACL.CreateBuilder();
                dacl.AddRangeAces(DefaultAces());
                builder.Acl = dacl.Build();
            }

            builder.AddRangeGroups(VaultGroups());
            return builder.Build();
        }

        /// <summary>
        /// Picks the ACL the same way as GenerateVault. Each association string also becomes a tag
        /// in the folder association, which stays empty when the folder has no associations.
        /// </summary>
        private TemplateFolder GenerateFolder(TemplateItem folder)
        {
            var builder = TemplateFolder.CreateBuilder();
            foreach(var sub_folder in folder.Folders)
            {
                builder.AddFolders(GenerateFolder(sub_folder));
            }
            builder.Name = folder.Name;
            builder.Id = folder.Id;
            
            if(folder.Relationship != null)
            {
                builder.Relationship = folder.Relationship;
            }

            if(folder.IsClientWritable)
            {
                var acl = UpdateACL.CreateBuilder();
                acl.AddRangeAces(ClientWritableAces());
                builder.Acl = acl.Build();
            }
            else if(folder.IsClientVisible)
            {
                var acl = UpdateACL.CreateBuilder();
                acl.AddRangeAces(ClientVisibleAces());
                builder.Acl = acl.Build();
            }
            else
            {
                var acl = UpdateACL.CreateBuilder();
                acl.AddRangeAces(DefaultAces());
                builder.Acl = acl.Build();
            }

            var fa = FolderAssociation.CreateBuilder();
            foreach(var tag in folder.Associations)
            {
                var newTag = Tag.CreateBuilder();
                newTag.Value = tag;
                fa.AddTags(newTag);
            }
            builder.FolderAssociation = fa.Build();
            return builder.Build();
        }

        #endregion

        #region Tag Helpers

        /// <summary>
        /// Uses the first ClientTaxReturns and TaxReturns folders found depth-first. For instance,
        /// with SharedClientCopy and SharedGovernmentCopy true and SharedCompleteReturn false, the
        /// client copy and government copy tags go to the client returns folder and the complete
        /// tag goes to the tax returns folder.
        /// </summary>
        private void SetTaxYarTemplateTags()
        {
            var clientReturns = FindFolderByType(TaxYearTemplate, TemplateItem.FolderTypes.ClientTaxReturns);
            var taxReturns = FindFolderByType(TaxYearTemplate, TemplateItem.FolderTypes.TaxReturns);
            if(SharedClientCopy)
            {
                clientReturns.Associations.Add("clientcopy.taxreturn.tags.accounting.belnoren.com");
            }
            else
            {
                taxReturns.Associations.Add("clientcopy.taxreturn.tags.accounting.belnoren.com");
            }
            if(SharedGovernmentCopy)
            {
                clientReturns.Associations.Add("governmentcopy.taxreturn.tags.accounting.belnoren.com");
            }
            else
            {
                taxReturns.Associations.Add("governmentcopy.taxreturn.tags.accounting.belnoren.com");
            }
            
            if(SharedCompleteReturn)
            {
                clientReturns.Associations.Add("complete.taxreturn.tags.accounting.belnoren.com");
            }
            else
            {
                taxReturns.Associations.Add("complete.taxreturn.tags.accounting.belnoren.com");
            }

            // The misc tag goes to the tax returns folder only when the tree has no Miscellaneous
            // folder.
            var misc = FindFolderByType(TaxYearTemplate, TemplateItem.FolderTypes.Miscellaneous);
            if(misc == null)
            {
                taxReturns.Associations.Add("misc.tags.core.belnoren.com");
            }

            // These name-matched folders are optional and are tagged only when present.
            var sourceFolder = FindFolderByName(TaxYearTemplate, "Source Documents");
            if(sourceFolder != null)
            {
                sourceFolder.Associations.Add("firmtaxsource.tags.accounting.belnoren.com");
            }

            var reportsFolder = FindFolderByName(TaxYearTemplate, "Tax Plan Reports");
            if(reportsFolder != null)
            {
                reportsFolder.Associations.Add("nextyearsfiles.tags.accounting.belnoren.com");
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Walks children depth-first and registers each id in _folderIds. A repeated id gets the
        /// first free numeric suffix: with "docs" and "docs_2" taken, the next "docs" becomes
        /// "docs_3". The renamed node is the child itself if its type is Unknown, otherwise the
        /// first node in this subtree that already holds that id.
        /// </summary>
        private void FixDuplicateIds(TemplateItem template)
        {
            foreach(var subfolder in template.Folders)
            {
                if(!_folderIds.Contains(subfolder.Id))
                {
                    _folderIds.Add(subfolder.Id);
                }
                else
                {
                    var lastFolder = FindFolderById(template, subfolder.Id);
                    // A typed folder keeps its id where possible, and the untyped one takes the
                    // suffix.
                    var nameFolder = subfolder.FolderType == TemplateItem.FolderTypes.Unknown ? subfolder : lastFolder;
                    var valid = false;
                    var id = "";
                    var count = 2;
                    while(!valid)
                    {
                        // count starts at 2, so the first alternative tried is id_2.
                        id = nameFolder.Id + '_' + count;
                        valid = !_folderIds.Contains(id);
                        count++;
                    }
                    nameFolder.Id = id;
                    _folderIds.Add(id);
                }
                // Recurses only after this child's id is settled, so its descendants are checked
                // against it.
                FixDuplicateIds(subfolder);
                // Compares this child's name with every other sibling. For two siblings named
                // "Letters", the other one is renamed if its type is Unknown, otherwise this child
                // is; the new name is "Letters (2)", or "Letters (3)" if "(2)" is already a
                // sibling name.
                var list = template.Folders.Except(new[] { subfolder }).ToList();
                foreach(var b in list)
                {
                    if(b.Name == subfolder.Name)
                    {
                        var nameFolder = b.FolderType == TemplateItem.FolderTypes.Unknown ? b : subfolder;
                        var name = "";
                        var valid = false;
                        var count = 2;
                        while(!valid)
                        {
                            valid = true;
                            name = nameFolder.Name + " (" + count + ")";
                            foreach(var t in template.Folders)
                            {
                                if(t.Name == name)
                                {
                                    valid = false;
                                }
                            }
                            count++;
                        }
                        nameFolder.Name = name;
                    }
                }
            }
        }

        /// <summary>
        /// Pre-order and depth-first: a matching child wins over its own descendants, and earlier
        /// siblings' subtrees win over later siblings. Returns null when nothing below the node
        /// matches; the node passed in is never tested.
        /// </summary>
        private TemplateItem FindFolderByType(TemplateItem template, TemplateItem.FolderTypes type)
        {
            foreach(var folder in template.Folders)
            {
                if(folder.FolderType == type)
                {
                    return folder;
                }

                var found = FindFolderByType(folder, type);
                if(found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search order as FindFolderByType, using exact name equality.
        /// </summary>
        private TemplateItem FindFolderByName(TemplateItem template, string name)
        {
            foreach(var folder in template.Folders)
            {
                if(folder.Name == name)
                {
                    return folder;
                }

                var found = FindFolderByName(folder, name);
                if(found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search order as FindFolderByType; used by FixDuplicateIds to find the node that
        /// first holds an id.
        /// </summary>
        private TemplateItem FindFolderById(TemplateItem template, string id)
        {
            foreach(var folder in template.Folders)
            {
                if(folder.Id == id)
                {
                    return folder;
                }

                var found = FindFolderById(folder, id);
                if(found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a "/"-separated path of names from the given node down to the first descendant of
        /// the type, or returns null if there is none. Example on an instance's first call:
        /// engagement, then "Tax", then "Returns" of type TaxReturns gives "/Tax/Returns", because
        /// _count is zero only for the starting node; on later calls the starting node's name is
        /// put in front as well.
        /// </summary>
        private string GetFolderPath(TemplateItem template, TemplateItem.FolderTypes type)
        {
            var path = "";
            if(_count != 0)
            {
                path = "/" + template.Name;
            }
            _count++;
            if(template.FolderType == type)
            {
                return path;
            }
            foreach(var folder in template.Folders)
            {
                var child = GetFolderPath(folder, type);
                if(child != null)
                {
                    path += child;
                    return path;
                }
            }

            return null;
        }

        #endregion

        #region Save

        /// <summary>
        /// The client template is posted before the tax template, so the tax build's
        /// FixDuplicateIds already sees the client ids. Each POST replaces the named template under
        /// the account's My Templates path, and its cached copy is then dropped. Selectors and
        /// migration rules are updated last.
        /// </summary>
        void ITemplateUpdate.Save(RestConnection connection, AccountNode accountNode)
        {
            var clientTemplateAbsolutePath =
                AccountNode.TemplateRootPath.Append(accountNode.Name).Append("My Templates").Append(
                    "Intuit.Accounting.DMS.ClientTemplate2");
            var taxTemplateAbsolutePath = AccountNode.TemplateRootPath.Append(accountNode.Name).Append("My Templates").Append(
                "Intuit.Accounting.DMS.TaxTemplate2");
            var change = ChangeTemplateRequest.CreateBuilder();
            change.Replace = BuildClientTemplate();
            connection.FetchItemBypassCache(clientTemplateAbsolutePath, new NodeOptions(), BelnoRen.Net.Http.HttpMethods.POST,
                                            change.Build());
            connection.ClearCache(clientTemplateAbsolutePath.ToString());

            change = ChangeTemplateRequest.CreateBuilder();
            change.Replace = BuildTaxEngagementTemplate();
            connection.FetchItemBypassCache(taxTemplateAbsolutePath, new NodeOptions(), BelnoRen.Net.Http.HttpMethods.POST, change.Build());
            connection.ClearCache(taxTemplateAbsolutePath.ToString());

            UpdateTemplateSelectors(connection, accountNode);
            UpdateMigrationSelectors(accountNode);
        }

        /// <summary>
        /// Keeps every existing selector except those for the client and tax-engagement entities
        /// and puts the two new ones first, client at index 0 and tax engagement at index 1. The
        /// list is posted with the update-selectors flag set. The -1 version is passed through as
        /// given.
        /// </summary>
        private void UpdateTemplateSelectors(RestConnection connection, AccountNode accountNode)
        {
            var clientSelector = TemplateSelector.CreateBuilder();
            clientSelector.EntityDefinition = "BelnoRen.Accounting.Client";
            clientSelector.TemplateName = "Intuit.Accounting.DMS.ClientTemplate2";
            clientSelector.TemplateVersion = -1;
            clientSelector.Global = false;

            var taxEngagementSelector = TemplateSelector.CreateBuilder();
            taxEngagementSelector.EntityDefinition = "BelnoRen.Accounting.TaxEngagement";
            taxEngagementSelector.TemplateName = "Intuit.Accounting.DMS.TaxTemplate2";
            taxEngagementSelector.TemplateVersion = -1;
            taxEngagementSelector.Global = false;

            var nodePath = NavigationRoot.RootPath.Append(accountNode.Name);
            // Filtering out these two entities stops repeated saves from adding more selectors for
            // them.
            var selectors = accountNode.Node.AccountExProperties.SelectorsList.Where(
                x => x.EntityDefinition != "BelnoRen.Accounting.Client" && x.EntityDefinition != "BelnoRen.Accounting.TaxEngagement")
                                       .ToList();
            selectors.Insert(0, clientSelector.Build());
            selectors.Insert(1, taxEngagementSelector.Build());

            var request = ChangeNodeRequest.CreateBuilder();
            var update = UpdateNodeRequest.CreateBuilder();
            update.SetUpdateSelectors(true);
            update.AddRangeSelectors(selectors);
            request.SetUpdate(update);
            connection.FetchItemBypassCache(nodePath, new NodeOptions(), BelnoRen.Net.Http.HttpMethods.POST, request.Build());
            connection.ClearCache(nodePath.ToString());
        }

        #endregion

        #region Migration

        /// <summary>
        /// Builds one migration entity per template. The client entity moves root-level files to
        /// the miscellaneous association; the tax entity does the same and also sends return PDFs
        /// in the tax returns folder to their tags. It also stores on the account a regex built
        /// from the engagement folder's name pattern.
        /// </summary>
        private void UpdateMigrationSelectors(AccountNode accountNode)
        {
            var taxEngagementTemplate = FindFolderByType(TaxYearTemplate, TemplateItem.FolderTypes.TaxEngagement);
            // This path is the prefix of each tax-return selector below.
            var taxReturnFolderPath = GetFolderPath(taxEngagementTemplate, TemplateItem.FolderTypes.TaxReturns);

            var control = MigrationControl.CreateBuilder();
            control.SetSource(ImportDomain);

            var clientEntity = MigrationEntity.CreateBuilder();
            clientEntity.SetAppliesTo("BelnoRen.Accounting.Client");

            var miscSelector = MigrationSelector.CreateBuilder();
            miscSelector.SetApplyTo(MigrationSelector.Types.ApplyTo.FILE);
            // Matches files directly under the root, such as "/letter.pdf", but not
            // "/2019/letter.pdf".
            miscSelector.SetExpression(@"^/[^/]+$");
            miscSelector.SetDisplayName("Move root documents to miscellaneous (using association)");
            miscSelector.SetMatchToAssociation("misc.tags.core.belnoren.com");
            clientEntity.AddSelectors(miscSelector);

            control.AddEntities(clientEntity);

            var taxEntitity = MigrationEntity.CreateBuilder();
            taxEntitity.SetAppliesTo("BelnoRen.Accounting.TaxEngagement");

            // Example: the name "replace:%YEAR% Returns" becomes "%YEAR% Returns"; escaping turns
            // the space into "\ " and leaves the percent signs; the placeholder becomes a
            // four-digit group named Year; anchoring gives "^(?<Year>\d\d\d\d)\ Returns$".
            // Placeholders match in any case, and %year2% gives two digits.
            var regexPattern = Regex.Replace(taxEngagementTemplate.Name, "^replace:", "");
            var regexCustomName = Regex.Escape(regexPattern);
            regexCustomName = Regex.Replace(regexCustomName, @"%year2%", @"(?<Year>\d\d)", RegexOptions.IgnoreCase);
            regexCustomName = Regex.Replace(regexCustomName, @"%year4%", @"(?<Year>\d\d\d\d)", RegexOptions.IgnoreCase);
            regexCustomName = Regex.Replace(regexCustomName, @"%year%", @"(?<Year>\d\d\d\d)", RegexOptions.IgnoreCase);
            regexCustomName = @"^" + regexCustomName + '$';

            accountNode.SetProperty("dms.migration.belnoren.com", "tax_engagement_expression", regexCustomName);

            var accountMiscSelector = MigrationSelector.CreateBuilder();
            accountMiscSelector.SetApplyTo(MigrationSelector.Types.ApplyTo.FILE);
            accountMiscSelector.SetExpression(@"^/[^/]+$");
            accountMiscSelector.SetDisplayName("Move root documents to miscellaneous (using association)");
            accountMiscSelector.SetMatchToAssociation("misc.tags.core.belnoren.com");
            taxEntitity.AddSelectors(accountMiscSelector);

            var clientCopySelector = MigrationSelector.CreateBuilder();
            clientCopySelector.SetApplyTo(MigrationSelector.Types.ApplyTo.FILE);
            // The folder path is escaped so names with regex characters match literally, e.g.
            // "/Tax/Returns/2019 Client Copy.pdf".
            clientCopySelector.SetExpression("^" + Regex.Escape(taxReturnFolderPath) + "/.*Client Copy.*\\.pdf$");
            clientCopySelector.SetDisplayName("Move client copy of tax return to location of Client Copy (using association)");
            clientCopySelector.SetMatchToAssociation("clientcopy.taxreturn.tags.accounting.belnoren.com");
            taxEntitity.AddSelectors(clientCopySelector);

            var governmentCopySelector = MigrationSelector.CreateBuilder();
            governmentCopySelector.SetApplyTo(MigrationSelector.Types.ApplyTo.FILE);
            governmentCopySelector.SetExpression("^" + Regex.Escape(taxReturnFolderPath) + "/.*Government filing copy.*\\.pdf$");
            governmentCopySelector.SetDisplayName(
                "Move Government copy of tax return to location of Goverment/File Copy (using association)");
            governmentCopySelector.SetMatchToAssociation(
                "governmentcopy.taxreturn.tags.accounting.belnoren.com");
            taxEntitity.AddSelectors(governmentCopySelector);

            var fileCopySelector = MigrationSelector.CreateBuilder();
            fileCopySelector.SetApplyTo(MigrationSelector.Types.ApplyTo.FILE);
            // Both this selector and the government one map to the government copy tag; this one
            // needs a four-digit start, e.g. "2019 File Copy for client.pdf".
            fileCopySelector.SetExpression("^" + Regex.Escape(taxReturnFolderPath) + @"/[0-9]{4} File Copy for.*\.pdf$");
            fileCopySelector.SetDisplayName("Move filing copy of tax return to location of Goverment/File Copy (using association)");
            fileCopySelector.SetMatchToAssociation("governmentcopy.taxreturn.tags.accounting.belnoren.com");
            taxEntitity.AddSelectors(fileCopySelector);

            var completeSelector = MigrationSelector.CreateBuilder();
            completeSelector.SetApplyTo(MigrationSelector.Types.ApplyTo.FILE);
            completeSelector.SetExpression("^" + Regex.Escape(taxReturnFolderPath) + @"/[0-9]{4} Complete return.*\.pdf$");
            completeSelector.SetDisplayName(
                "Move complete copy of tax return to location of Complete Copy (using association)");
            completeSelector.SetMatchToAssociation("complete.taxreturn.tags.accounting.belnoren.com");
            taxEntitity.AddSelectors(completeSelector);

            control.AddEntities(taxEntitity);
            // Sent as one control that holds both entities.
            accountNode.UpdateMigrationControl(control.Build());
        }

        #endregion
    }
}
