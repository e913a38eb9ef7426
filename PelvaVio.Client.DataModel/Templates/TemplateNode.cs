using BelnoRen.Core;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Templates
{
    /// <summary>
    /// A folder template on the server (a node under /nodes/template that carries the template's
    /// extended properties).
    /// </summary>
    public class TemplateNode : RestObject
    {
        internal TemplateNode(RestConnection conn, AbsolutePath uri) : base(conn, uri)
        {
        }

        internal TemplateNode(RestConnection conn, NodeResponse.Types.Message node) : base(conn, node)
        {
        }

        /// <summary>The template itself.</summary>
        public Template Template { get { return Node.TemplateExProperties; } }

        public string ApiName { get { return Node.TemplateExProperties.ApiName; } }
        public string Label { get { return Node.TemplateExProperties.Label; } }
        public int Version { get { return Node.TemplateExProperties.Version; } }
    }
}
