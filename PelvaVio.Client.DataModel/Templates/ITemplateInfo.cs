namespace PelvaVio.Client.DataModel.Templates
{
    /// <summary>A folder template, or one of its vaults or folders, as a tree.</summary>
    public interface ITemplateInfo
    {
        /// <summary>Whether the template is one of the global templates (else the account's own).</summary>
        bool IsGlobal { get; }

        /// <summary>The template's version (0 for its vaults and folders).</summary>
        int Version { get; }

        /// <summary>The template's api name, or the vault's or folder's id.</summary>
        string Id { get; }

        string Name { get; }

        /// <summary>The vaults and folders below this one.</summary>
        ITemplateInfo[] Folders { get; }
    }
}
