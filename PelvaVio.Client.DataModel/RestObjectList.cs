/*
 * Collects RestObject items in a backing list that stays null until it is loaded, so a list that
 * was never filled can be told apart from one filled with nothing. The internal Set, Add and
 * AddRange methods fill it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PelvaVio.Client.DataModel
{
    class RestObjectList<T> : IEnumerable<T>, ICollection
        where T : RestObject
    {
        private List<T> _items = null;

        public RestObjectList()
        {
            _items = null;
        }

        public bool Initialized
        {
            get { return _items != null; }
            // Setting true keeps an existing list or creates an empty one. Setting false drops the
            // items and marks the list as not loaded again.
            set { _items = value ? _items ?? new List<T>() : null; }
        }

        internal void Set(List<T> items)
        {
            _items = items;
        }

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            if (_items != null)
                ((ICollection)_items).CopyTo(array, index);
        }

        public int Count
        {
            get { return _items != null ? _items.Count : 0; }
        }

        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            // A list that was never loaded enumerates the shared empty array, so callers never
            // receive null.
            return (_items ?? EmptyList).GetEnumerator();
        }

        #endregion

        internal void Add(T item)
        {
            // Adding creates the backing list on demand, which also makes Initialized true.
            if(_items == null) _items = new List<T>();
            _items.Add(item);
        }

        internal void AddRange(IEnumerable<T> items)
        {
            if (_items == null)
                _items = new List<T>();
            _items.AddRange(items);
        }

        private static readonly IEnumerable<T> EmptyList = new T[0];
    }
}
