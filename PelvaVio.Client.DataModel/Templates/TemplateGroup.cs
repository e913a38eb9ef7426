/*
 * Wraps a template-group node in the REST object model, by default at /nodes/template, listing its
 * child groups and its templates through the base class enumerator, which receives the cached
 * flag.
 */
using System.Collections.Generic;
using BelnoRen.Core;

namespace PelvaVio.Client.DataModel.Templates
{
    public class TemplateGroup : RestObject
    {
        public static readonly AbsolutePath RootPath = new AbsolutePath("/nodes/template");

        internal TemplateGroup(RestConnection conn, AbsolutePath uri) : base(conn, uri)
        {
        }

        internal TemplateGroup(RestConnection conn, BelnoRen.Proto.NodeResponse.Types.Message node) : base(conn, node)
        {
        }

        public IEnumerable<TemplateGroup> GetGroups(bool cached = true)
        {
            return this.GetEnumerator<TemplateGroup>(cached);
        }

        public IEnumerable<TemplateNode> GetTemplates(bool cached = true)
        {
            return this.GetEnumerator<TemplateNode>(cached);
        }
    }
}
