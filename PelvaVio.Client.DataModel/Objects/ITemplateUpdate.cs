using PelvaVio.Client.DataModel.Navigation;

namespace PelvaVio.Client.DataModel.Objects
{
    /// <summary>Folder templates that replace an account's templates (AccountNode.ReplaceTemplates).</summary>
    public interface ITemplateUpdate
    {
        /// <summary>Saves the templates to <paramref name="accountNode"/> through <paramref name="connection"/>.</summary>
        void Save(RestConnection connection, AccountNode accountNode);
    }
}
