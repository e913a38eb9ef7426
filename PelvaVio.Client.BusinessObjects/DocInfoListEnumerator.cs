/*
 * Presents an in-memory set of documents through the same enumerator interface as the
 * server-backed version, as a single page. The list is sorted on construction and re-sorted
 * whenever the sort field or direction changes, with the class acting as its own comparer.
 */
using System;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using System.Collections.Generic;
using BelnoRen.Client;

namespace PelvaVio.Client.BusinessObjects {
    internal class DocInfoListEnumerator : IDocInfoEnumerator, IEnumerable<DocInfoInfo>, System.Collections.IEnumerable, IComparer<DocInfoInfo> {
        SortDirection _dir = SortDirection.Ascending;
		DocumentOrdering _sort = DocumentOrdering.CreatedOn;
		readonly List<DocInfoInfo> _items;
        public DocInfoListEnumerator(IEnumerable<DocInfoInfo> items) {
            // Copies the input into a new list, then sorts it. The default sort is CreatedOn
            // ascending.
            _items = new List<DocInfoInfo>(items);
            _items.Sort(this);
        }
        #region Implementation of IDocInfoEnumerator
        public uint Count { get { return (uint)_items.Count; } }
	    /// <summary>
	    /// The whole list counts as one page, so PageSize reports the item count and ignores any
	    /// assignment.
	    /// </summary>
	    public uint PageCount { get { return 1; } }
        public uint PageSize {
            get { return Count; }
            set { /* nothing to partition */ }
        }
        public SortDirection SortDirection {
            get { return _dir; }
            set {
                _dir = value;
                _items.Sort(this);
            }
        }
        public DocumentOrdering SortedBy {
            get { return _sort; }
            set {
                _sort = value;
                _items.Sort(this);
            }
        }
        public DocInfoInfo[] GetPage(uint page) {
            // Page 0 returns a new array of all items. Any other index returns an empty array.
            return page == 0 ? _items.ToArray() : new DocInfoInfo[0];
        }
        #endregion
        #region Implementation of IDocInfoIterator
        public bool TryGetItem(uint itemIndex, out DocInfoInfo document) {
            if(itemIndex < _items.Count) {
                // An in-range slot holding null is reported as not found.
                return (null != (document = _items[(int)itemIndex]));
            }
            document = null;
            return false;
        }
        public DocInfoInfo this[int index] {
            get {
                DocInfoInfo item;
                if(index >= 0 && TryGetItem((uint)index, out item)) {
                    return item;
                }
                throw new ArgumentOutOfRangeException();
            }
        }
        #endregion
        /// <summary>
        /// CompareBy gives ascending natural order. When the direction is Descending, the sign is
        /// inverted. For example, a result of -5 becomes 1 and a result of 0 stays 0.
        /// </summary>
        int IComparer<DocInfoInfo>.Compare(DocInfoInfo x, DocInfoInfo y) {
            int result = CompareBy(SortedBy, x, y);
            if(_dir == SortDirection.Desc) {
                result = result == 0 ? 0 : result < 0 ? 1 : -1;
            }
            return result;
        }
        private int CompareBy(DocumentOrdering by, DocInfoInfo x, DocInfoInfo y) {
            if(by == DocumentOrdering.Name) {
                // Names compare ordinally, ignoring case.
                return StringComparer.OrdinalIgnoreCase.Compare(x.Name, y.Name);
            }

            if(by == DocumentOrdering.CreatedOn) {
                if(x.CreatedOn == y.CreatedOn) {
                    return 0;
                }
                // Example: equal creation times give 0; a later x gives 1, an earlier one gives
                // -1.
                return x.CreatedOn > y.CreatedOn ? 1 : -1;
            }

            if(by == DocumentOrdering.Size) {
                if(x.OriginalLength == y.OriginalLength) {
                    return 0;
                }
                return x.OriginalLength > y.OriginalLength ? 1 : -1;
            }
            // Any other ordering throws, so assigning such a value to SortedBy fails during the
            // re-sort.
            throw new ArgumentException();
        }

        public IEnumerator<DocInfoInfo> GetEnumerator() {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
	}
}
