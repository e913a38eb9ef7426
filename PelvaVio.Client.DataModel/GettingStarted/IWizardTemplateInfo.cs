/*
 * Lets the Getting Started wizard inspect and edit a folder template: read or replace its root
 * item, check for its tax folders, find items by name or folder type, and remove items or tax
 * types.
 */
using System.Collections.Generic;
using PelvaVio.Client.DataModel.Templates;

namespace PelvaVio.Client.DataModel.GettingStarted
{
    /// <summary>The folder template the Getting Started wizard builds.</summary>
    public interface IWizardTemplateInfo
    {
        TemplateItem Template { get; set; }
        bool HasFolders { get; }
        bool HasTaxEngagementFolder { get; }
        bool HasTaxReturnsFolder { get; }
        void RemoveItemByName(string name);
        List<TemplateItem> FindItemsByName(string searchText);
        List<TemplateItem> FindItemsByFolderType(TemplateItem.FolderTypes folderType);
        void ClearTaxEngagementTypes();
        void ClearTaxReturnTypes();
    }
}
