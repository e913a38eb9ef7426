/*
 * Builds the template choices for an entity from one server response whose children include a
 * "Global Templates" and a "My Templates" node. The constructor indexes each node's children by
 * ApiName, and GetTemplatesFor walks the selectors, picking from the global or local index by each
 * selector's Global flag. Results are exposed as ITemplateInfo: TemplateInfo wraps a matched
 * template, and its Folders list wraps vaults and folders in TemplateVaultInfo and
 * TemplateFolderInfo, which nest further folders in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Templates
{
    public class TemplateList
    {
        private readonly IList<TemplateSelector> _selectors;
        private readonly ILookup<String, NodeResponse.Types.Message> _globalTemplates;
        private readonly ILookup<String, NodeResponse.Types.Message> _localTemplates;

        internal TemplateList(IList<TemplateSelector> selectors, NodeResponse.Types.Message response)
        {
            this._selectors = selectors;
            // The first child with exactly that name is used; if none exists, DefaultInstance
            // supplies an empty child list, so the lookup is empty. A lookup allows several
            // templates with the same ApiName.
            this._globalTemplates = (response.ChildrenList.FirstOrDefault(m => StringComparer.Ordinal.Equals(m.Name, "Global Templates")) ?? NodeResponse.Types.Message.DefaultInstance).ChildrenList.ToLookup(c => c.TemplateExProperties.ApiName);
            this._localTemplates = (response.ChildrenList.FirstOrDefault(m => StringComparer.Ordinal.Equals(m.Name, "My Templates")) ?? NodeResponse.Types.Message.DefaultInstance).ChildrenList.ToLookup(c => c.TemplateExProperties.ApiName);
        }

        /// <summary>
        /// A lazy iterator: selectors are matched only as the result is enumerated. Two matching
        /// selectors with the same name yield the same templates twice.
        /// </summary>
        public IEnumerable<ITemplateInfo> GetTemplatesFor(String entityName)
        {
            foreach (TemplateSelector selector in this._selectors)
            {
                if (StringComparer.Ordinal.Equals(selector.EntityDefinition, entityName))
                {
                    ILookup<String, NodeResponse.Types.Message> lst = selector.Global ? this._globalTemplates : this._localTemplates;

                    // A lookup returns an empty sequence for a missing key, so a selector naming
                    // an unknown template yields nothing instead of throwing.
                    foreach (NodeResponse.Types.Message template in lst[selector.TemplateName])
                        yield return new TemplateInfo(selector, template);
                }
            }
        }

        private class TemplateInfo : ITemplateInfo
        {
            private readonly TemplateSelector _selector;
            private readonly NodeResponse.Types.Message _template;

            public TemplateInfo(TemplateSelector selector, NodeResponse.Types.Message template)
            {
                _selector = selector;
                _template = template;
            }

            public Boolean IsGlobal
            {
                get { return _selector.Global; }
            }

            public Int32 Version
            {
                get { return _template.TemplateExProperties.Version; }
            }

            public String Id
            {
                get { return _template.TemplateExProperties.ApiName; }
            }

            public String Name
            {
                get { return _template.TemplateExProperties.Label; }
            }

            public ITemplateInfo[] Folders
            {
                // Vaults come first, then folders; new wrappers are built on every read.
                get { return _template.TemplateExProperties.VaultsList.Select(v => (ITemplateInfo)new TemplateVaultInfo(v)).Concat(_template.TemplateExProperties.FoldersList.Select(f => new TemplateFolderInfo(f))).ToArray(); }
            }
        }

        private class TemplateVaultInfo : ITemplateInfo
        {
            private readonly TemplateVault _templateFolder;

            public TemplateVaultInfo(TemplateVault templateFolder)
            {
                _templateFolder = templateFolder;
            }

            public String Id
            {
                get { return _templateFolder.Id; }
            }

            public String Name
            {
                get { return _templateFolder.Name; }
            }

            /// <summary>
            /// Vaults and folders carry no version or scope, so Version is always 0 and IsGlobal
            /// false; only TemplateInfo reports real values.
            /// </summary>
            public int Version
            {
                get { return 0; }
            }

            /// <summary>
            /// Implemented explicitly, so IsGlobal is reachable only through ITemplateInfo.
            /// </summary>
            Boolean ITemplateInfo.IsGlobal
            {
                get { return false; }
            }

            public ITemplateInfo[] Folders
            {
                get { return _templateFolder.FoldersList.Select(f => new TemplateFolderInfo(f)).ToArray(); }
            }
        }

        private class TemplateFolderInfo : ITemplateInfo
        {
            private readonly TemplateFolder _templateFolder;

            public TemplateFolderInfo(TemplateFolder templateFolder)
            {
                _templateFolder = templateFolder;
            }

            public String Id
            {
                get { return _templateFolder.Id; }
            }

            public String Name
            {
                get { return _templateFolder.Name; }
            }

            public int Version
            {
                get { return 0; }
            }

            Boolean ITemplateInfo.IsGlobal
            {
                get { return false; }
            }

            public ITemplateInfo[] Folders
            {
                // Each read wraps one level only; deeper folders are wrapped when their own
                // Folders is read.
                get { return _templateFolder.FoldersList.Select(f => new TemplateFolderInfo(f)).ToArray(); }
            }
        }
    }
}
