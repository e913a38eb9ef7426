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
    }
}
