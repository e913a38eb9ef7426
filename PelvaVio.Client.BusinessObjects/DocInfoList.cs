using System;
using System.Collections.Generic;
using Csla;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// A read-only list of documents; a pending queue lists its queued documents through it.
    /// </summary>
    [Serializable]
    public class DocInfoList : ReadOnlyListBase<DocInfoList, DocInfoInfo>
    {
        /// <summary>
        /// One entry per queued document, keyed by its id in the queue.
        /// </summary>
        public DocInfoList(Dictionary<string, IDocument> documents)
        {
            IsReadOnly = false;
            foreach (KeyValuePair<string, IDocument> item in documents)
            {
                Add(new DocInfoInfo(item.Key, item.Value));
            }
            IsReadOnly = true;
        }

        private DocInfoList(IEnumerable<DocInfoInfo> documents)
        {
            IsReadOnly = false;
            foreach (DocInfoInfo item in documents)
            {
                Add(item);
            }
            IsReadOnly = true;
        }

        /// <summary>
        /// The documents stored in the vault folder parentId, read from the server.
        /// </summary>
        public static DocInfoList GetChildDocuments(string parentId)
        {
            return new DocInfoList(DocInfoEnumerator.FromCriteria(new PelvaVio.Shared.DataLayer.Criteria.Interfaces.DocInfoRequestCriteria { ParentId = parentId },
                PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes.DocumentOrdering.CreatedOn, PelvaVio.Shared.DataLayer.Criteria.Interfaces.SortDirection.Desc));
        }
    }
}
