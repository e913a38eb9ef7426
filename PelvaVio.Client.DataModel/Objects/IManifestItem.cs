using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
    /// <summary>An entry of an import manifest (a file, a folder or an issue).</summary>
    public interface IManifestItem
    {
        /// <summary>The entry as an entity of <paramref name="domain"/>.</summary>
        SimpleEntity Build(string domain);
    }
}
