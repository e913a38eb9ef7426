/*
 * Describes one dropped file or folder: its name, attributes, nullable size and times, an optional
 * local path, its child items, and a stream for its content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices.ComTypes;

namespace PelvaVio.Client.Common.UI.VirtualDragDrop
{
    public interface IFileDropItem
    {
        bool TryGetLocalPath(out string fullPath);
        string FileName { get; }
        FileAttributes Attributes { get; }
        long? Size { get; }
        DateTime? CreationTime { get; }
        DateTime? LastWriteTime { get; }
        DateTime? LastAccessTime { get; }
        IEnumerable<IFileDropItem> GetChildren();
        Stream OpenStream();
    }
}
