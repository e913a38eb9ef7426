// Written for this project (the BelnoRen client SDK did not come with the parts): the content types
// the REST client sends and reads.
using System;

namespace BelnoRen.Net
{
    /// <summary>A content type (type/subtype, without parameters), compared ignoring case.</summary>
    public sealed class MimeTypes : IEquatable<MimeTypes>
    {
        public static readonly MimeTypes ApplicationProtobuf = new MimeTypes("application/x-protobuf");
        public static readonly MimeTypes ApplicationJson = new MimeTypes("application/json");
        public static readonly MimeTypes ApplicationBinary = new MimeTypes("application/octet-stream");
        public static readonly MimeTypes TextHtml = new MimeTypes("text/html");

        private readonly string _name;

        public MimeTypes(string name)
        {
            _name = (name ?? String.Empty).Trim().ToLowerInvariant();
        }

        /// <summary>Binary protocol buffers (application/x-protobuf, application/protobuf, application/vnd.google.protobuf).</summary>
        public bool IsProtobuf
        {
            get { return _name == "application/x-protobuf" || _name == "application/protobuf" || _name == "application/vnd.google.protobuf"; }
        }

        /// <summary>The JSON form of a message.</summary>
        public bool IsJson { get { return _name == "application/json" || _name == "text/json"; } }

        public bool IsHtml { get { return _name == "text/html" || _name == "application/xhtml+xml"; } }

        public bool Equals(MimeTypes other)
        {
            return other != null && other._name == _name;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MimeTypes);
        }

        public override int GetHashCode()
        {
            return _name.GetHashCode();
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
