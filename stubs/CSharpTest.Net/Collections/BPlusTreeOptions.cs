// Stand-in for the CSharpTest.Net library, written for this project: the option enums of BPlusTree.
namespace CSharpTest.Net.Collections
{
    /// <summary>Whether the tree's file is created when opened.</summary>
    public enum CreatePolicy
    {
        /// <summary>The file must exist.</summary>
        Never,
        /// <summary>Opened when it exists, else created.</summary>
        IfNeeded,
        /// <summary>Created empty, replacing any existing file.</summary>
        Always,
    }

    /// <summary>What is done at open with a transaction log left by an earlier run.</summary>
    public enum ExistingLogAction
    {
        Default,
        /// <summary>The log is left as is and not read.</summary>
        Ignore,
        /// <summary>The log's changes are applied to the tree.</summary>
        Replay,
        /// <summary>The log's changes are applied and committed to the file.</summary>
        ReplayAndCommit,
        /// <summary>The log is discarded.</summary>
        Truncate,
    }

    /// <summary>How the tree keeps nodes in memory (the stand-in keeps all of them).</summary>
    public enum CachePolicy
    {
        None,
        Recent,
        All,
    }

    /// <summary>How writes reach the disk (the stand-in writes the log at once and the file on commit).</summary>
    public enum StoragePerformance
    {
        Fastest,
        LogFileInCache,
        LogFileNoCache,
        CommitToCache,
        CommitToDisk,
        Default = LogFileInCache,
    }
}
