/*
 * Serves a server-side document list as a pageable, indexable sequence. Pages are requested
 * through the vault client, either on the calling thread or on a short-lived worker thread, and
 * each page is kept in a cache keyed by page index. Item lookups turn an absolute index into a
 * page and an offset, then fetch that page on demand. The total count comes from the constructor
 * or from any server reply. Changing the page size, sort or total empties the cache, so pages
 * built under different settings are never mixed.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using BelnoRen.Client;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using ISecurityAccess = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes.ISecurityAccess;

namespace PelvaVio.Client.BusinessObjects {

    /// <summary>
    /// Enumerates documents, pulling pages from the server either directly or on a worker thread
    /// </summary>
    public sealed class DocInfoEnumerator : IDocInfoEnumerator, IEnumerable<DocInfoInfo>, System.Collections.IEnumerable {
        #region Nested Classes
        /// <summary>
        /// Runs one paged request on a new thread while the caller blocks on the event. The reply
        /// or error passes back through the volatile fields, and both are cleared again after each
        /// call.
        /// </summary>
        private class PagedDocInfoWorker {
            private volatile PagedDocInfoReply _reply;
            private volatile Exception _error;
            private readonly ManualResetEvent _waitForData = new ManualResetEvent(false);
            public PagedDocInfoWorker() { }
            public PagedDocInfoReply Invoke(PagedDocInfoRequest request) {
                // Serializes callers, so two Invoke calls on one instance cannot overwrite each
                // other's reply or error.
                lock(this) {
                    _reply = null;
                    _error = null;
                    try {
                        new Thread(Run).Start(request);
                        // Blocks until Run sets the event, which Run's finally block does on
                        // success and on failure alike.
                        _waitForData.WaitOne();
                        if(_error != null) {
                            // Callers get a WebException that carries the server-side exception as
                            // its inner exception.
                            throw new WebException(_error.Message, _error);
                        }
                        if(_reply == null) {
                            throw new WebException();
                        }
                        return _reply;
                    } finally {
                        _reply = null;
                        _error = null;
                        Thread.MemoryBarrier();
                    }
                }
            }
            private void Run(object request) {
                try {
                    _reply = ServiceManager.Instance.Get<IVaultApplicationClient>().GetPagedDocInfos((PagedDocInfoRequest)request);
                } catch (Exception ex) {
                    _error = ex;
                } finally {
                    // A null reply with no exception is recorded as an error, so Invoke throws
                    // instead of returning null.
                    if(_reply == null && _error == null) {
                        _error = new WebException();
                    }
                    Thread.MemoryBarrier();
                    _waitForData.Set();
                }
            }
        }

        #endregion
        #region Static
	    /// <summary>
	    /// A shared enumerator over zero items, backed by the in-memory list implementation.
	    /// </summary>
	    public static readonly IDocInfoEnumerator Empty = new DocInfoListEnumerator(new DocInfoInfo[0]);
	    public static IDocInfoEnumerator FromList(IEnumerable<DocInfoInfo> items) {
            return new DocInfoListEnumerator(items);
        }
	    public static IDocInfoEnumerator FromCriteria(DocInfoRequestCriteria criteria, DocumentOrdering orderby, SortDirection dir) {
	        // Threaded with an unknown count, so the first Count read or page fetch goes to the
	        // server on a worker thread.
	        return new DocInfoEnumerator(true, null, criteria, orderby, dir);
        }
	    #endregion

	    private readonly PagedDocInfoRequest _criteria;
	    /// <summary>
	    /// Cache of pages keyed by page index. It is cleared when the page size, sort or total
	    /// count changes.
	    /// </summary>
	    private readonly Dictionary<uint, DocInfoInfo[]> _pages;
	    private readonly bool _threaded;

        /// <summary>
        /// Null until known. It is seeded by the constructor or updated from each server reply.
        /// </summary>
        private uint? _totalCount;

        internal DocInfoEnumerator(bool threaded, uint? count, DocInfoRequestCriteria criteria, DocumentOrdering orderby, SortDirection dir) {
            _threaded = threaded;
            _totalCount = count;
            _pages = new Dictionary<uint, DocInfoInfo[]>();
            // Starts at page 0 with 50 items per page. This single request object is mutated for
            // every page fetch.
            _criteria = new PagedDocInfoRequest(criteria, dir, orderby, 0, 50);
        }

        public DocInfoInfo[] GetPage(uint page) {
            DocInfoInfo[] docs = null;
            if(_pages.TryGetValue(page, out docs)) {
                return docs;
            }

            _criteria.PageIndex = page;

            var result = GetPagedDocInfos(_criteria);

            // A different total means earlier pages may no longer line up, so they are dropped
            // before the new page is cached. The first fetch with an unknown total also takes this
            // branch.
            if(_totalCount != result.FullCount) {
                _pages.Clear();
            }
            _totalCount = result.FullCount;

            int index = 0;
            docs = new DocInfoInfo[result.Items.Length];
            foreach(var dto in result.Items) {
                docs[index++] = new DocInfoInfo(dto);
            }

            _pages[page] = docs;
            return docs;
        }
        public bool TryGetItem(uint itemIndex, out DocInfoInfo document) {
            document = null;
            if(itemIndex > Count) {
                return false;
            }
            // Example: item 120 with page size 50 gives page 120/50 = 2 and offset 120%50 = 20.
            uint pageIndex = (itemIndex / PageSize);
            uint offset = (itemIndex % PageSize);
            DocInfoInfo[] docs = GetPage(pageIndex);
            // The last page can be short, so an offset past its end yields no item.
            if(offset >= docs.Length) {
                return false;
            }

            document = docs[offset];
            return true;
        }

        PagedDocInfoReply GetPagedDocInfos(PagedDocInfoRequest req) {
            if(_threaded) {
                return new PagedDocInfoWorker().Invoke(req);
            } else {
                return ServiceManager.Instance.Get<IVaultApplicationClient>().GetPagedDocInfos(req);
            }
        }


        public DocInfoInfo this[int index] {
            get {
                DocInfoInfo item;
                if (index >= 0 && TryGetItem((uint)index, out item)) {
                    return item;
                }
                throw new ArgumentOutOfRangeException();
            }
        }
        public uint Count {
            get {
                if(null == _totalCount) {
                    // A separate request with page size 0 that keeps the criteria and sort. Only
                    // FullCount is read from the reply, and the shared request's page index is
                    // left untouched.
                    var req = new PagedDocInfoRequest(_criteria.Criteria, _criteria.Direction, _criteria.Ordering, 0, 0);
                    var reply = GetPagedDocInfos(req);
                    _totalCount = reply.FullCount;
                }
                return _totalCount.Value;
            }
        }
        /// <summary>
        /// Rounds up. Example: 101 items with page size 50 gives (101+49)/50 = 3 pages.
        /// </summary>
        public uint PageCount { get { return (Count + PageSize - 1) / PageSize; } }
        public uint PageSize {
            get { return _criteria.PageSize; }
            set {
                // Clamped to at least 1 so the divisions in TryGetItem and PageCount never divide
                // by zero. The cache is cleared because page boundaries move.
                _criteria.PageSize = Math.Max(1u, value);
                _pages.Clear();
            }
        }
        public SortDirection SortDirection {
            get { return _criteria.Direction; }
            set { _criteria.Direction = value; _pages.Clear(); }
        }
        public DocumentOrdering SortedBy {
            get { return _criteria.Ordering; }
            set { _criteria.Ordering = value; _pages.Clear(); }
        }

        public IEnumerator<DocInfoInfo> GetEnumerator() {
            // Count is re-read on every pass, and enumeration stops at the first index that cannot
            // be fetched.
            for(uint index = 0; index < Count; index++) {
                DocInfoInfo document;
                if(!TryGetItem(index, out document)) {
                    yield break;
                }
                yield return document;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
