// Stand-in for ProSeries' CodeBase engine (c4dll), written for this project: a read-only dBase table reader.
namespace CodeBase
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Stand-in for the CodeBase engine (c4dll): reads the rows of a dBase III table (.dbf) as
    /// column-name to trimmed-text maps, skipping rows marked deleted. Read-only, no indexes.
    /// </summary>
    public static class DbfTable
    {
        public static List<Dictionary<string, string>> Read(string path)
        {
            var rows = new List<Dictionary<string, string>>();
            byte[] data = File.ReadAllBytes(path);
            int count = BitConverter.ToInt32(data, 4);
            int headerLength = BitConverter.ToInt16(data, 8);
            int recordLength = BitConverter.ToInt16(data, 10);
            var names = new List<string>();
            var lengths = new List<int>();
            for (int at = 32; at + 32 <= headerLength && data[at] != 0x0D; at += 32)
            {
                names.Add(Encoding.ASCII.GetString(data, at, 11).TrimEnd('\0', ' ').ToUpperInvariant());
                lengths.Add(data[at + 16]);
            }
            Encoding text = Encoding.GetEncoding(1252);
            for (int r = 0; r < count; r++)
            {
                int at = headerLength + r * recordLength;
                if (at + recordLength > data.Length) break;
                if (data[at] == (byte)'*') continue;
                var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                int field = at + 1;
                for (int f = 0; f < names.Count; f++)
                {
                    row[names[f]] = text.GetString(data, field, lengths[f]).Trim();
                    field += lengths[f];
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Writes a dBase III table of character columns (used by whoever plays the host program).
        /// </summary>
        public static void Write(string path, string[] columns, int width, IEnumerable<string[]> rows)
        {
            var list = new List<string[]>(rows);
            int headerLength = 32 + 32 * columns.Length + 1;
            int recordLength = 1 + width * columns.Length;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write((byte)3); w.Write((byte)26); w.Write((byte)1); w.Write((byte)1);
                w.Write(list.Count); w.Write((short)headerLength); w.Write((short)recordLength);
                w.Write(new byte[20]);
                foreach (string c in columns)
                {
                    byte[] name = new byte[11];
                    Encoding.ASCII.GetBytes(c, 0, Math.Min(10, c.Length), name, 0);
                    w.Write(name); w.Write((byte)'C'); w.Write(new byte[4]); w.Write((byte)width); w.Write(new byte[15]);
                }
                w.Write((byte)0x0D);
                foreach (string[] row in list)
                {
                    w.Write((byte)' ');
                    foreach (string v in row)
                        w.Write(Encoding.GetEncoding(1252).GetBytes((v ?? "").PadRight(width).Substring(0, width)));
                }
                w.Write((byte)0x1A);
            }
        }
    }
}
