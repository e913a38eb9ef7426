using System;
using System.ComponentModel;
using System.IO;
using PelvaVio.Client.DataModel.Navigation;

namespace PelvaVio.Client.DataModel
{
    /// <summary>
    /// The signed-in user's local copies of vault files, opened and edited in place and uploaded
    /// when they change.
    /// </summary>
    public interface IDocumentCache
    {
        /// <summary>The file's content, from the cache (fetched first when missing or out of date).</summary>
        Stream ReadFromCache(FileNode doc);

        /// <summary>Copies the file's content to <paramref name="fileName"/>.</summary>
        void SaveToFile(FileNode doc, string fileName, Action<int> progress);

        /// <summary>Opens the cached copy with the shell verb (open, edit, print ...).</summary>
        bool OpenFromCache(FileNode doc, string verb, Action<int> progress, out Exception error);

        /// <summary>Opens the cached copy with the program <paramref name="onExecute"/> starts.</summary>
        bool OpenWith(FileNode doc, EventHandler<DoWorkEventArgs> onExecute, Action<int> progress, out Exception error);

        /// <summary>Drops the cached copy of the file.</summary>
        void RemoveCache(FileNode doc);
    }
}
