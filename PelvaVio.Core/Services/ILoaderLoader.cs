namespace PelvaVio.Core.Services
{
    /// <summary>
    /// Builds the strategy for load statements that start with its Key.
    /// </summary>
    public interface ILoaderLoader
    {
        string Key { get; }

        ILoadStrategy Create(LoadStatement statement);
    }
}
