namespace PelvaVio.Core.Services
{
    /// <summary>
    /// One loadable entry: Load registers it and Unload removes it again. Key identifies the entry,
    /// so only the first of several with one Key is loaded.
    /// </summary>
    public interface ILoadStrategy
    {
        string Key { get; }

        /// <summary>
        /// The loader key written first in the entry's load statement.
        /// </summary>
        string LoadKey { get; }

        ServiceLocation Location { get; }

        ServiceConfiguration Configuration { get; }

        ServiceLoadPriority Priority { get; }

        void Load();

        void Unload();
    }
}
