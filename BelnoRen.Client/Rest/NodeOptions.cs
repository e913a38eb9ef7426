// Written for this project (the BelnoRen client SDK did not come with the parts): what a request of
// the REST node API asks the server to include in the nodes it returns.
using System;
using System.Collections.Generic;
using System.Text;

namespace BelnoRen.Rest
{
    /// <summary>
    /// Options of a node request, sent as the query string: children=N (levels of children),
    /// per_page / page (paging of the children), eprop=1 (extended properties), vprop=1 (version
    /// properties), lprop=1 (lock properties), iprop=1 (import properties).
    /// </summary>
    public sealed class NodeOptions
    {
        /// <summary>Levels of children to include (0 = the node alone).</summary>
        public int Children { get; set; }

        /// <summary>Children per page (0 = the server's default).</summary>
        public int PerPage { get; set; }

        /// <summary>The page of children, from 1 (0 = the first).</summary>
        public int Page { get; set; }

        public bool IncludeExtendedProperties { get; set; }
        public bool IncludeVersionProperties { get; set; }
        public bool IncludeLockProperties { get; set; }
        public bool IncludeImportProperties { get; set; }

        private Dictionary<string, string> _parameters;

        /// <summary>
        /// Further query parameters of the request (the operation's arguments, such as op=rename
        /// and name=...), sent after the options in the order they were set.
        /// </summary>
        public IDictionary<string, string> Parameters
        {
            get { return _parameters ?? (_parameters = new Dictionary<string, string>(StringComparer.Ordinal)); }
        }

        /// <summary>A copy of these options.</summary>
        public NodeOptions Clone()
        {
            NodeOptions copy = (NodeOptions)MemberwiseClone();
            copy._parameters = _parameters == null ? null : new Dictionary<string, string>(_parameters, StringComparer.Ordinal);
            return copy;
        }

        /// <summary>The options as a query string (without '?'); empty when nothing is asked.</summary>
        public string ToQueryString()
        {
            List<string> parts = new List<string>();
            if (Children > 0) parts.Add("children=" + Children);
            if (PerPage > 0) parts.Add("per_page=" + PerPage);
            if (Page > 0) parts.Add("page=" + Page);
            if (IncludeExtendedProperties) parts.Add("eprop=1");
            if (IncludeVersionProperties) parts.Add("vprop=1");
            if (IncludeLockProperties) parts.Add("lprop=1");
            if (IncludeImportProperties) parts.Add("iprop=1");
            if (_parameters != null)
                foreach (KeyValuePair<string, string> p in _parameters)
                    parts.Add(Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? String.Empty));
            return String.Join("&", parts.ToArray());
        }

        public override string ToString()
        {
            return ToQueryString();
        }
    }
}
