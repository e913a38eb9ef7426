using System.Collections.Generic;
using System.Linq;

using PelvaVio.Client.DataModel.Templates;

namespace PelvaVio.Client.DataModel.GettingStarted
{
    /// <summary>
    /// Provides a generic implementation of the IWizardTemplateInfo interface.
    /// </summary>
    public abstract class WizardTemplateInfo : IWizardTemplateInfo
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the Template property.
        /// </summary>
        public TemplateItem Template { get; set; }

        #endregion

        #region HasSection Methods

        /// <summary>
        /// Indicates whether the template contains one or more folders.
        /// </summary>
        public bool HasFolders
        {
            // A null Template reports false here, but the folder-type searches below flatten
            // Template directly and so expect it to be set.
            get { return Template != null && Template.Folders.Count > 0; }
        }

        /// <summary>
        /// Indicates whether the template contains a tax engagement folder.
        /// </summary>
        public bool HasTaxEngagementFolder
        {
            get
            {
                // The whole tree is flattened on every read, so the cost grows with the number of
                // folders.
                var items = FindItemsByFolderType(TemplateItem.FolderTypes.TaxEngagement);
                return items.Count > 0;
            }
        }

        /// <summary>
        /// Indicates whether the template contains a tax returns folder.
        /// </summary>
        public bool HasTaxReturnsFolder
        {
            get
            {
                var items = FindItemsByFolderType(TemplateItem.FolderTypes.TaxReturns);
                return items.Count > 0;
            }
        }

        #endregion

        #region Flatten Method

        /// <summary>
        /// Flattens a hierarchical template.
        /// </summary>
        /// <param name="template">The template to flatten.</param>
        /// <returns>An enumerable collection that contains the template items, flattened.</returns>
        private static IEnumerable<TemplateItem> FlattenTemplate(TemplateItem template)
        {
            // Pre-order flattening: each item comes before its descendants, and the root item
            // itself is included.
            var templateItems = new List<TemplateItem> { template };
            foreach (var child in template.Folders)
            {
                // This walks TemplateItem.Folders only; a WizardTemplateItem's hiding Folders list
                // is not visited.
                templateItems.AddRange(FlattenTemplate(child));
            }

            return templateItems;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Removes a template item from the template.
        /// </summary>
        /// <param name="name">The item's name.</param>
        public void RemoveItemByName(string name)
        {
            // The tree is flattened first, and the first matching item is removed from its
            // parent's Folders collection.
            var items = FlattenTemplate(Template).ToList();
            var target = items.FirstOrDefault(item => item.Name == name);
            foreach (var item in items)
                if (item.Folders.Remove(target))
                    break;
        }

        /// <summary>
        /// Finds all template items whose names contain the specified search text.
        /// </summary>
        /// <param name="searchText">The search text.</param>
        /// <returns>A collection of template items.</returns>
        public List<TemplateItem> FindItemsByName(string searchText)
        {
            var items = FlattenTemplate(Template).ToList();
            // This is a whole-name equality match, not a substring match, so "Tax" does not find
            // "Tax Returns".
            return items.FindAll(item => item.Name.Equals(searchText, System.StringComparison.InvariantCulture));
        }

        /// <summary>
        /// Finds all template items whose folder types equal the specified folder type.
        /// </summary>
        /// <param name="folderType">The folder type.</param>
        /// <returns>A collection of template items.</returns>
        public List<TemplateItem> FindItemsByFolderType(TemplateItem.FolderTypes folderType)
        {
            var items = FlattenTemplate(Template).ToList();
            // The tree is flattened first, so items at any depth are returned, including the root.
            return items.FindAll(item => item.FolderType == folderType);
        }

        /// <summary>
        /// Clear the tax engagement folder types for all template items.
        /// </summary>
        public void ClearTaxEngagementTypes()
        {
            // Setting Unknown through the FolderType setter also recomputes Id from Name and
            // clears Associations.
            var items = FlattenTemplate(Template).ToList();
            foreach (var item in items)
                if (item.FolderType == TemplateItem.FolderTypes.TaxEngagement)
                    item.FolderType = TemplateItem.FolderTypes.Unknown;
        }

        /// <summary>
        /// Clear the tax return folder types for all template items.
        /// </summary>
        public void ClearTaxReturnTypes()
        {
            // As above, each reset item gets its Id rebuilt from its Name and its Associations
            // emptied.
            var items = FlattenTemplate(Template).ToList();
            foreach (var item in items)
                if (item.FolderType == TemplateItem.FolderTypes.TaxReturns)
                    item.FolderType = TemplateItem.FolderTypes.Unknown;
        }

        #endregion
    }
}
