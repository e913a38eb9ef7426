using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Templates
{
    /// <summary>
    /// Defines fields and methods to retrieve and update 
    /// template item details.
    /// </summary>
    public class TemplateItem
    {
        /// <summary>
        /// Defines folder types.
        /// </summary>
        public enum FolderTypes
        {
            Unknown = 0,
            Miscellaneous = 1,
            TaxReturns = 2,
            ClientTaxReturns = 3,
            ClientSourceDocs = 4,
            ClientOrganizer = 5,
            TaxEngagement = 6,

            // the names the Getting Started wizard uses (the permanent file is the
            // miscellaneous folder: id permanent_files)
            Standard = Unknown,
            PermanentFileFolder = Miscellaneous,
            TaxReturn = TaxReturns,
            TaxEngagementFolder = TaxEngagement,
            ClientTaxReturnFolder = ClientTaxReturns,
            ClientSourceDocumentsFolder = ClientSourceDocs,
            ClientOrganizerFolder = ClientOrganizer,
            Permanent = Miscellaneous
        }

        /// <summary>
        /// Creates a copy of the template item.
        /// </summary>
        /// <returns>A copy of the template item.</returns>
        public virtual TemplateItem Clone()
        {
            // Only public fields of TemplateItem type are deep-cloned. The Folders, Groups and
            // other collection properties stay shared with the original.
            TemplateItem clonedItem = (TemplateItem)MemberwiseClone();

            Type thisItemType = clonedItem.GetType();
            FieldInfo[] aFields = thisItemType.GetFields();
            foreach (FieldInfo fi in aFields)
            {
                object objClone = fi.GetValue(this);
                if (objClone is TemplateItem)
                {
                    TemplateItem objField = objClone as TemplateItem;
                    TemplateItem itmClone = objField.Clone();
                    fi.SetValue(clonedItem, itmClone);
                }
            }

            return clonedItem;
        }

        /// <summary>
        /// Creates a copy whose folders, at every depth, and associations are copies too, for a
        /// caller that changes them (TaxTemplateInfo splits and tags the copy it is given).
        /// </summary>
        public TemplateItem DeepClone()
        {
            TemplateItem copy = Clone();
            copy.Folders = Folders.Select(f => f.DeepClone()).ToList();
            copy.Associations = new HashSet<string>(Associations);
            return copy;
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the TemplateItem class for a folder.
        /// </summary>
        public TemplateItem(string name)
        {
            IsVault = false;
            Name = name;
            // Example: the name "Tax Returns 2!" gives the Id "tax_returns_2", and a name with no
            // letters or digits gives "_".
            Id = Regex.Replace(Name, "[^a-zA-Z0-9]+", "_").ToLowerInvariant().Trim('_');
            if (Id == "") Id = "_";
            Relationship = null;
            Permissions = new List<KeyValuePair<TemplateUserGroup, int>>();
            Groups = new List<TemplateUserGroup>();
            Folders = new List<TemplateItem>();
            Associations = new HashSet<string>();
        }

        /// <summary>
        /// Initializes a new instance of the TemplateItem class for a vault.
        /// </summary>
        internal TemplateItem(TemplateVault template)
            : this(template.Name)
        {
            IsVault = true;
            // The vault's Id comes from the proto rather than from the Name, which overrides the
            // Id set by the chained constructor.
            Id = template.Id;
            Relationship = template.Relationship;
            Folders.AddRange(template.FoldersList.Select(f => new TemplateItem(f)));
            Groups.AddRange(template.GroupsList.Select(g => new TemplateUserGroup(g)));
            Permissions.AddRange(template.Acl.AcesList.Select(ace => new KeyValuePair<TemplateUserGroup, int>(new TemplateUserGroup(ace.Principal), ace.Permissions)));
        }

        /// <summary>
        /// Initializes a new instance of the TemplateItem class for a folder of a vault template.
        /// </summary>
        internal TemplateItem(TemplateFolder template)
        {
            IsVault = false;
            Id = template.Id;
            Name = template.Name;
            Relationship = template.Relationship;
            Permissions = new List<KeyValuePair<TemplateUserGroup, int>>();
            Groups = new List<TemplateUserGroup>();
            Folders = new List<TemplateItem>();
            Associations = new HashSet<string>();
            Folders.AddRange(template.FoldersList.Select(f => new TemplateItem(f)));
            Associations.UnionWith(template.FolderAssociation.TagsList.Select(t => t.Value));
            Permissions.AddRange(template.Acl.AcesList.Select(ace => new KeyValuePair<TemplateUserGroup, int>(new TemplateUserGroup(ace.Principal), ace.Permissions)));
        }

        #endregion

        #region Public Properties

        public bool IsVault { get; set; }
        /// <summary>
        /// Gets or sets Id property.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets Name property.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets Relationship property.
        /// </summary>
        public string Relationship { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
		/// Adds a new folder to the Folders collection.
		/// </summary>
		/// <param name="name">The name of the folder to add.</param>
		/// <returns>Returns the newly created TemplateItem.</returns>
        public TemplateItem AddFolder(string name)
        {
            var item = new TemplateItem(name);
            Folders.Add(item);
            return item;
        }

        #endregion

        #region Public Properties

        public bool IsClientVisible { get; set; }
        public bool IsClientWritable { get; set; }
        public HashSet<string> Associations { get; private set; }
        public List<TemplateItem> Folders { get; private set; }
        public List<TemplateUserGroup> Groups { get; private set; }
        public List<KeyValuePair<TemplateUserGroup, int>> Permissions { get; private set; }

        private FolderTypes _folderType;
        public FolderTypes FolderType
        {
            get { return _folderType; }
            set
            {
                // Setting a type replaces earlier tags and client access flags with those of the
                // new type.
                _folderType = value;
                Associations.Clear();
                IsClientVisible = false;
                IsClientWritable = false;

                if (value == FolderTypes.Unknown)
                {
                    // This needs Name to be non-null; Regex.Replace throws when its input is null.
                    Id = Regex.Replace(Name, "[^a-zA-Z0-9]+", "_").ToLowerInvariant().Trim('_');
                    if (Id == "") Id = "_";
                    Associations.Clear();
                    return;
                }

                if (value == FolderTypes.Miscellaneous)
                {
                    Id = "permanent_files";
                    Associations.Add("misc.tags.core.belnoren.com");
                    return;
                }

                if (value == FolderTypes.TaxReturns)
                {
                    Id = "tax_returns";
                    Associations.Add("preparerreviewcopy.taxreturn.tags.accounting.belnoren.com");
                    Associations.Add("preparerfilecopy.taxreturn.tags.accounting.belnoren.com");
                    return;
                }

                if (value == FolderTypes.ClientTaxReturns)
                {
                    Id = "client_tax_returns";
                    // IsClientVisible is switched on here and switched back off when the type
                    // changes.
                    IsClientVisible = true;
                    Associations.Add("acceptanceletter.efile.tags.accounting.belnoren.com");
                    return;
                }

                if (value == FolderTypes.ClientSourceDocs)
                {
                    Id = "client_source_documents";
                    IsClientWritable = true;
                    Associations.Add("taxsource.tags.accounting.belnoren.com");
                    return;
                }

                // TaxEngagement has no branch here, so it only stores the type and leaves Id and
                // Associations unchanged.
                if (value == FolderTypes.ClientOrganizer)
                {
                    Id = "client_organizer";
                    IsClientVisible = true;
                    Associations.Add("organizer.tags.accounting.belnoren.com");
                }
            }
        }

        #endregion
    }
}
