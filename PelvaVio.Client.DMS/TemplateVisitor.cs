/*
 * Builds a TemplateItem tree from an import walk that visits folders only: the first StartFolder
 * maps onto the item given to the constructor, and each later one adds a child under the folder on
 * top of the stack. EndFolder pops, so Start and End calls must arrive balanced and nested.
 * Documents, issues, client info and hidden folders are all declined.
 */
using System;
using System.Collections.Generic;

using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Client.DMS.DmsDataModel;
using PelvaVio.Client.Import.Interfaces.Visitor;

namespace PelvaVio.Client.DMS
{
    internal class TemplateVisitor : IClientImportVisitor
    {
        private readonly TemplateItem _item;
        /// <summary>
        /// Holds the path from the root item down to the folder currently being visited.
        /// </summary>
        private readonly Stack<TemplateItem> _stack;

        public TemplateVisitor(TemplateItem item)
        {
            _item = item;
            _stack = new Stack<TemplateItem>();
        }

        public void Initialize(ImportVisitor importVisitor, int count)
        {
        }

        public bool RecurseSubFolders { get { return true; } }

        public bool StartFolder(ImportFolderData folderData)
        {
            // An empty stack means this is the first folder, which becomes the supplied item
            // itself rather than a new child.
            if (_stack.Count == 0)
            {
                _stack.Push(_item);
            }
            else
            {
                var parent = _stack.Peek();
                var frm = parent.AddFolder(folderData.Name);
                _stack.Push(frm);
            }
            return true;
        }
        public void EndFolder(ImportFolderData folderData) { _stack.Pop(); }
        public IEnumerable<string> GetPassword(ImportFolderData info)
        {
            yield break;
        }

        public bool VisitHidden { get { return false; } }
        public bool QueryClientInfo { get { return false; } }
        public bool QueryIssues { get { return false; } }
        public bool QueryDocuments { get { return false; } }
        public void AddClientInfo(string name, object value) { }
        public void AddIssue(string issueId, DateTime issueDate, string issueDesc, bool resolved, DateTime resolutionDate, string resolutionDesc) { }
        public void VisitDocument(ImportDocumentData documentData) { }
    }

}
