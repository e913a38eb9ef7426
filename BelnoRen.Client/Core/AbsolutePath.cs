// Written for this project (the BelnoRen client SDK did not come with the parts): the path of a node
// of the vault's REST API ("/nodes/pth/<account>/<folder>/..."), kept as unescaped segments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BelnoRen.Core
{
    /// <summary>
    /// An absolute, '/'-separated path of the REST node API. Segments are held unescaped; the
    /// transport escapes each one when it builds the request URL.
    /// </summary>
    public sealed class AbsolutePath : IEquatable<AbsolutePath>
    {
        private readonly string[] _segments;

        public AbsolutePath(string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");
            _segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private AbsolutePath(string[] segments)
        {
            _segments = segments;
        }

        /// <summary>The segments of the path, first to last.</summary>
        public IList<string> Segments { get { return _segments.ToList().AsReadOnly(); } }

        /// <summary>The segment at <paramref name="index"/> (0 is the first).</summary>
        public string this[int index] { get { return _segments[index]; } }

        /// <summary>The number of segments.</summary>
        public int Count { get { return _segments.Length; } }

        /// <summary>The path of <paramref name="count"/> segments from <paramref name="start"/> (0-based).</summary>
        public AbsolutePath Subpath(int start, int count)
        {
            if (start < 0 || count < 0 || start + count > _segments.Length)
                throw new ArgumentOutOfRangeException("count");
            return new AbsolutePath(_segments.Skip(start).Take(count).ToArray());
        }

        /// <summary>The last segment (the node's own name), or "" for the root.</summary>
        public string Last { get { return _segments.Length == 0 ? String.Empty : _segments[_segments.Length - 1]; } }

        /// <summary>The path without its last segment; the root is its own parent.</summary>
        public AbsolutePath Parent
        {
            get { return _segments.Length == 0 ? this : new AbsolutePath(_segments.Take(_segments.Length - 1).ToArray()); }
        }

        /// <summary>
        /// This path with <paramref name="relative"/> appended; a relative path holding '/' adds
        /// one segment per part.
        /// </summary>
        public AbsolutePath Append(string relative)
        {
            if (relative == null)
                throw new ArgumentNullException("relative");
            return new AbsolutePath(_segments.Concat(relative.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
        }

        /// <summary>The path with each segment escaped for use in a URL.</summary>
        public string ToUriPath()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string s in _segments)
                sb.Append('/').Append(Uri.EscapeDataString(s));
            return sb.Length == 0 ? "/" : sb.ToString();
        }

        public override string ToString()
        {
            return _segments.Length == 0 ? "/" : "/" + String.Join("/", _segments);
        }

        public bool Equals(AbsolutePath other)
        {
            return other != null && StringComparer.Ordinal.Equals(ToString(), other.ToString());
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AbsolutePath);
        }

        public override int GetHashCode()
        {
            return StringComparer.Ordinal.GetHashCode(ToString());
        }
    }
}
