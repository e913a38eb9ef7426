// Written for this project (the BelnoRen client SDK did not come with the parts): a Content-Type
// header value split into its type and its parameters.
using System;
using System.Collections.Generic;

namespace BelnoRen.Net
{
    public sealed class MediaType
    {
        private readonly string _text;
        private readonly MimeTypes _type;
        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Parses "type/subtype; name=value; ...". A null or empty header gives an empty type.</summary>
        public MediaType(string contentType)
        {
            _text = contentType ?? String.Empty;
            string[] parts = _text.Split(';');
            _type = new MimeTypes(parts[0]);
            for (int i = 1; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                if (eq > 0)
                    _parameters[parts[i].Substring(0, eq).Trim()] = parts[i].Substring(eq + 1).Trim().Trim('"');
            }
        }

        public MediaType(MimeTypes type)
            : this(type.ToString())
        {
        }

        /// <summary>The type without parameters.</summary>
        public MimeTypes Type { get { return _type; } }

        /// <summary>The charset parameter, or null.</summary>
        public string CharSet
        {
            get { string value; return _parameters.TryGetValue("charset", out value) ? value : null; }
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
