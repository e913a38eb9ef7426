/*
 * Wraps a drop's data object so that the virtual files Outlook drags out can be read like ordinary
 * drop formats. Both descriptor formats return one parsed descriptor, and the Unicode stream is
 * preferred over the ANSI one. FileContents asks the underlying COM data object for each described
 * file by index and copies its bytes into a MemoryStream before the storage medium is released, so
 * the returned streams outlive the drop.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace PelvaVio.Client.Common.UI.Controls
{
    /// <summary>
    /// Reads the virtual files of a drop from Outlook (attachments, mails): "FileGroupDescriptorW"
    /// (or the ANSI "FileGroupDescriptor") gives the files' descriptors as a
    /// Win32.FILEGROUPDESCRIPTORA, "FileContents" gives one stream per file (null where a file
    /// cannot be read as a stream). Other formats are read from the drop as they are.
    /// </summary>
    public class OutlookDropObject
    {
        private const int DVASPECT_CONTENT = 1;
        private readonly IDataObject _data;

        public OutlookDropObject(IDataObject data)
        {
            _data = data;
        }

        public object GetData(string format)
        {
            // Both descriptor names parse the same way; the only difference is the width of the
            // name field, chosen by which stream the drop offers.
            switch (format)
            {
                case "FileGroupDescriptorW":
                case "FileGroupDescriptor":
                    return GetDescriptor();
                case "FileContents":
                    Win32.FILEGROUPDESCRIPTORA group = GetDescriptor();
                    // There is one slot per described file, and slot i comes from GetContents(i).
                    // A drop of three attachments gives a three-element array, with null where a
                    // file can't be fetched.
                    Stream[] contents = new Stream[group.cItems];
                    for (int i = 0; i < contents.Length; i++)
                        contents[i] = GetContents(i);
                    return contents;
                default:
                    return _data.GetData(format, true);
            }
        }

        private Win32.FILEGROUPDESCRIPTORA GetDescriptor()
        {
            // The Unicode descriptor wins when present; the ANSI one is read only when the W
            // format is absent or is not a Stream.
            Stream unicode = _data.GetData("FileGroupDescriptorW") as Stream;
            if (unicode != null)
                return ReadDescriptor(unicode, true);
            return ReadDescriptor((Stream)_data.GetData("FileGroupDescriptor"), false);
        }

        /// <summary>
        /// FILEGROUPDESCRIPTOR: the count, then per file flags, clsid, size, point, attributes,
        /// three FILETIMEs, the size (high, low) and a 260 character name.
        /// </summary>
        private static Win32.FILEGROUPDESCRIPTORA ReadDescriptor(Stream stream, bool unicode)
        {
            BinaryReader reader = new BinaryReader(stream);
            Win32.FILEGROUPDESCRIPTORA group = new Win32.FILEGROUPDESCRIPTORA();
            // The count comes first and sizes the array, then cItems entries are read back to
            // back.
            group.cItems = reader.ReadUInt32();
            group.fgd = new Win32.FILEDESCRIPTOR[group.cItems];
            for (int i = 0; i < group.cItems; i++)
            {
                Win32.FILEDESCRIPTOR d = new Win32.FILEDESCRIPTOR();
                d.dwFlags = (Win32.FILEDESCRIPTORFLAGS)reader.ReadUInt32();
                d.clsid = new Guid(reader.ReadBytes(16));
                d.sizelcx = reader.ReadInt32();
                d.sizelcy = reader.ReadInt32();
                d.pointlx = reader.ReadInt32();
                d.pointly = reader.ReadInt32();
                d.dwFileAttributes = reader.ReadUInt32();
                d.ftCreationTime = ReadFileTime(reader);
                d.ftLastAccessTime = ReadFileTime(reader);
                d.ftLastWriteTime = ReadFileTime(reader);
                d.nFileSizeHigh = reader.ReadUInt32();
                d.nFileSizeLow = reader.ReadUInt32();
                // Each entry has 72 bytes of fields before the name, plus 260 ANSI bytes or 260
                // UTF-16 characters (520 bytes), giving 332 or 592 bytes per file.
                byte[] name = reader.ReadBytes(unicode ? 520 : 260);
                string text = unicode ? Encoding.Unicode.GetString(name) : Encoding.Default.GetString(name);
                // The name field is padded with NULs, so mail.msg followed by NULs trims to
                // mail.msg; if there is no NUL, the whole decoded text is kept.
                int end = text.IndexOf('\0');
                d.cFileName = end < 0 ? text : text.Substring(0, end);
                group.fgd[i] = d;
            }
            return group;
        }

        private static ComTypes.FILETIME ReadFileTime(BinaryReader reader)
        {
            return new ComTypes.FILETIME { dwLowDateTime = reader.ReadInt32(), dwHighDateTime = reader.ReadInt32() };
        }

        /// <summary>The content of file index, read from the drop's COM data object.</summary>
        private Stream GetContents(int index)
        {
            ComTypes.IDataObject com = _data as ComTypes.IDataObject;
            if (com == null)
                return null;
            // lindex picks the file within the group, and the medium may come back as either an
            // IStream or an HGLOBAL, both of which are accepted.
            ComTypes.FORMATETC format = new ComTypes.FORMATETC
            {
                cfFormat = (short)DataFormats.GetFormat("FileContents").Id,
                dwAspect = (ComTypes.DVASPECT)DVASPECT_CONTENT,
                lindex = index,
                ptd = IntPtr.Zero,
                tymed = ComTypes.TYMED.TYMED_ISTREAM | ComTypes.TYMED.TYMED_HGLOBAL
            };
            ComTypes.STGMEDIUM medium;
            com.GetData(ref format, out medium);
            try
            {
                // The medium type actually returned decides which reader is used; any other type
                // yields null.
                switch (medium.tymed)
                {
                    case ComTypes.TYMED.TYMED_ISTREAM:
                        return ReadStream((ComTypes.IStream)Marshal.GetObjectForIUnknown(medium.unionmember));
                    case ComTypes.TYMED.TYMED_HGLOBAL:
                        return ReadGlobal(medium.unionmember);
                    default:
                        return null;
                }
            }
            finally
            {
                // This runs after the bytes are copied out, so once GetData succeeds the medium is
                // freed on every path, including a failed read.
                ReleaseStgMedium(ref medium);
            }
        }

        private static Stream ReadStream(ComTypes.IStream source)
        {
            try
            {
                ComTypes.STATSTG stat;
                source.Stat(out stat, 1 /* STATFLAG_NONAME */);
                byte[] buffer = new byte[stat.cbSize];
                source.Read(buffer, buffer.Length, IntPtr.Zero);
                return new MemoryStream(buffer);
            }
            finally
            {
                // Releases the runtime wrapper made in GetContents; ReleaseStgMedium then frees
                // the medium itself.
                Marshal.ReleaseComObject(source);
            }
        }

        private static Stream ReadGlobal(IntPtr global)
        {
            // The HGLOBAL must be locked to get a readable pointer. The block's full GlobalSize is
            // copied, and the unlock in finally pairs with this lock.
            IntPtr data = GlobalLock(global);
            try
            {
                byte[] buffer = new byte[(int)GlobalSize(global)];
                Marshal.Copy(data, buffer, 0, buffer.Length);
                return new MemoryStream(buffer);
            }
            finally
            {
                GlobalUnlock(global);
            }
        }

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium(ref ComTypes.STGMEDIUM medium);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        private static extern UIntPtr GlobalSize(IntPtr hMem);
    }
}
