/*
 * Wraps drag data so the client can both offer data with shell drop-effect answers and read
 * dropped files. CreateFrom reuses or wraps an incoming data object, keeping the source so answers
 * and virtual-file reads reach the original; GetFiles turns a FileDrop list or a file group
 * descriptor with its FileContents streams into IFileDropItem objects, local paths becoming
 * LocalFileItem and descriptor entries VirtualFileItem.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Controls;

namespace PelvaVio.Client.Common.UI.VirtualDragDrop
{
    /// <summary>
    /// Drag data with the shell's drop-effect formats, and read access to dropped files: Explorer
    /// files (FileDrop) and virtual files such as Outlook attachments (FileGroupDescriptor(W) +
    /// FileContents).
    /// </summary>
    public class VirutalFileDataObject : DataObject
    {
        private const string PreferredDropEffectFormat = "Preferred DropEffect";
        private const string PerformedDropEffectFormat = "Performed DropEffect";
        private readonly IDataObject _source;

        public VirutalFileDataObject()
        {
        }

        /// <summary>
        /// Keeps the wrapped object so OperationPerformed and the virtual-file reads go to it
        /// rather than to the copy held by the base class.
        /// </summary>
        private VirutalFileDataObject(IDataObject source)
            : base(source)
        {
            _source = source;
        }

        public static VirutalFileDataObject CreateFrom(IDataObject data)
        {
            // Data that is already of this type is returned as is, so wrapping twice never nests.
            return data as VirutalFileDataObject ?? new VirutalFileDataObject(data);
        }

        public DragDropEffects PreferredDropEffect
        {
            get { return ReadEffect(PreferredDropEffectFormat); }
            // Stored as the effect's four int bytes in a MemoryStream, the form ReadEffect expects
            // back.
            set { SetData(PreferredDropEffectFormat, new MemoryStream(BitConverter.GetBytes((int)value))); }
        }

        public DragDropEffects AllowedDropEffect { get; set; }

        public bool IsAsynchronous { get; set; }

        /// <summary>Tells the source which effect the drop had.</summary>
        public void OperationPerformed(DragDropEffects effect)
        {
            // Writes to the wrapped source when there is one, otherwise to this object.
            try
            {
                (_source ?? this).SetData(PerformedDropEffectFormat, new MemoryStream(BitConverter.GetBytes((int)effect)));
            }
            catch (Exception)
            {
                // A read-only source (another process) does not take the answer.
            }
        }

        public bool HasFiles()
        {
            return GetDataPresent(DataFormats.FileDrop) || GetDataPresent("FileGroupDescriptorW") || GetDataPresent("FileGroupDescriptor");
        }

        public IFileDropItem[] GetFiles()
        {
            var files = new List<IFileDropItem>();
            // A FileDrop list wins when a drop offers both it and a file group descriptor.
            var paths = GetData(DataFormats.FileDrop) as string[];
            if (paths != null)
            {
                foreach (var path in paths)
                    files.Add(new LocalFileItem(path));
            }
            else if (GetDataPresent("FileGroupDescriptorW") || GetDataPresent("FileGroupDescriptor"))
            {
                var outlook = new OutlookDropObject(_source ?? this);
                // The Unicode descriptor format is requested even when only the ANSI one was found
                // present.
                var group = (Win32.FILEGROUPDESCRIPTORA)outlook.GetData("FileGroupDescriptorW");
                var contents = (Stream[])outlook.GetData("FileContents");
                // Descriptor i is paired with contents stream i, so the count comes from cItems
                // alone.
                for (int i = 0; i < group.cItems; i++)
                    files.Add(new VirtualFileItem(group.fgd[i], contents[i]));
            }
            return files.ToArray();
        }

        private DragDropEffects ReadEffect(string format)
        {
            var stream = GetData(format) as MemoryStream;
            // A missing or shorter-than-four-byte value reads as None.
            if (stream == null || stream.Length < 4) return DragDropEffects.None;
            return (DragDropEffects)BitConverter.ToInt32(stream.ToArray(), 0);
        }

        private class LocalFileItem : IFileDropItem
        {
            private readonly FileSystemInfo _info;

            public LocalFileItem(string path)
            {
                // A path that is not an existing directory is treated as a file, even if it no
                // longer exists.
                _info = Directory.Exists(path) ? (FileSystemInfo)new DirectoryInfo(path) : new FileInfo(path);
            }

            public bool TryGetLocalPath(out string fullPath) { fullPath = _info.FullName; return true; }
            public string FileName { get { return _info.Name; } }
            public FileAttributes Attributes { get { return _info.Attributes; } }
            /// <summary>
            /// Directories report no size.
            /// </summary>
            public long? Size { get { var f = _info as FileInfo; return f == null ? (long?)null : f.Length; } }
            public DateTime? CreationTime { get { return _info.CreationTime; } }
            public DateTime? LastWriteTime { get { return _info.LastWriteTime; } }
            public DateTime? LastAccessTime { get { return _info.LastAccessTime; } }

            public IEnumerable<IFileDropItem> GetChildren()
            {
                var dir = _info as DirectoryInfo;
                if (dir == null) yield break;
                // One level only; callers recurse through each child's GetChildren.
                foreach (var child in dir.GetFileSystemInfos())
                    yield return new LocalFileItem(child.FullName);
            }

            /// <summary>
            /// Each call opens a new read stream, which the caller must dispose.
            /// </summary>
            public Stream OpenStream() { return File.OpenRead(_info.FullName); }
        }

        private class VirtualFileItem : IFileDropItem
        {
            private readonly Win32.FILEDESCRIPTOR _descriptor;
            private readonly Stream _contents;

            public VirtualFileItem(Win32.FILEDESCRIPTOR descriptor, Stream contents)
            {
                _descriptor = descriptor;
                _contents = contents;
            }

            public bool TryGetLocalPath(out string fullPath) { fullPath = null; return false; }
            public string FileName { get { return _descriptor.cFileName; } }
            public FileAttributes Attributes { get { return (FileAttributes)_descriptor.dwFileAttributes; } }
            /// <summary>
            /// Size is given only when the descriptor's FD_FILESIZE flag says the size fields are
            /// filled.
            /// </summary>
            public long? Size { get { return (_descriptor.dwFlags & Win32.FILEDESCRIPTORFLAGS.FD_FILESIZE) != 0 ? _descriptor.FileSize() : (long?)null; } }
            public DateTime? CreationTime { get { return null; } }
            public DateTime? LastWriteTime { get { return null; } }
            public DateTime? LastAccessTime { get { return null; } }
            public IEnumerable<IFileDropItem> GetChildren() { yield break; }
            /// <summary>
            /// Returns the same stream each time, rewound to the start, so two readers at once
            /// share one position.
            /// </summary>
            public Stream OpenStream() { _contents.Position = 0; return _contents; }
        }
    }
}
