using System;

namespace PelvaVio.Client.DataModel
{
    /// <summary>How a file is taken from the local document cache.</summary>
    [Flags]
    public enum CacheFlags
    {
        /// <summary>The cached copy is used as it is.</summary>
        None = 0,
        /// <summary>The server is asked first whether a newer version exists; the node is refreshed if so.</summary>
        LatestVersion = 1,
    }
}
