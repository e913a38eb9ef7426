// Stand-in for the CSharpTest.Net library, written for this project: LurchTable, a dictionary that
// keeps its entries in insertion, modification or access order and drops the oldest beyond a limit.
using System;
using System.Collections;
using System.Collections.Generic;

namespace CSharpTest.Net.Collections
{
    /// <summary>The order a LurchTable keeps (and evicts) its entries in.</summary>
    public enum LurchTableOrder
    {
        /// <summary>No order: nothing is evicted.</summary>
        None,
        /// <summary>Oldest added first.</summary>
        Insertion,
        /// <summary>Oldest added or changed first.</summary>
        Modified,
        /// <summary>Least recently read or written first.</summary>
        Access,
    }

    /// <summary>
    /// Keeps every entry both in a dictionary from key to linked-list node and in a linked list
    /// that holds the table's order, oldest first. Touch moves a node to the end on every read in
    /// Access order, or only on a change in Modified order. AddNew appends new entries and, unless
    /// the order is None, drops entries from the front while the count exceeds the limit. All work
    /// is done under the one _sync lock, and the add, update and remove events are raised after it
    /// is released, from lists gathered inside it.
    /// </summary>
    public class LurchTable<TKey, TValue> : IConcurrentDictionary<TKey, TValue>
    {
        private readonly object _sync = new object();
        private readonly LurchTableOrder _order;
        private readonly int _limit;
        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _map;
        private readonly LinkedList<KeyValuePair<TKey, TValue>> _list = new LinkedList<KeyValuePair<TKey, TValue>>();

        /// <summary>An unordered table of about <paramref name="capacity"/> entries.</summary>
        public LurchTable(int capacity)
            : this(LurchTableOrder.None, int.MaxValue, capacity, 0, 0, EqualityComparer<TKey>.Default)
        {
        }

        public LurchTable(LurchTableOrder ordering, int limit)
            : this(ordering, limit, Math.Min(limit, 1024), 0, 0, EqualityComparer<TKey>.Default)
        {
        }

        /// <summary>
        /// A table in <paramref name="ordering"/> that holds at most <paramref name="limit"/> entries
        /// (the oldest in that order is removed, raising ItemRemoved). The hash and allocation sizes
        /// of the library only tune its storage.
        /// </summary>
        public LurchTable(LurchTableOrder ordering, int limit, int hashSize, int allocSize, int lockSize, IEqualityComparer<TKey> comparer)
        {
            if (limit <= 0)
                throw new ArgumentOutOfRangeException("limit");
            _order = ordering;
            _limit = limit;
            // In this stub, allocSize and lockSize are ignored and hashSize only presizes the
            // dictionary, capped at 65536; in the library, lockSize sets how many locks share the
            // table's work, where this stub has one lock for everything.
            _map = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>(Math.Max(0, Math.Min(hashSize, 1 << 16)), comparer ?? EqualityComparer<TKey>.Default);
        }

        /// <summary>Raised (outside the table's lock) for each entry evicted or removed.</summary>
        public event Action<KeyValuePair<TKey, TValue>> ItemRemoved;

        /// <summary>Raised for each entry added.</summary>
        public event Action<KeyValuePair<TKey, TValue>> ItemAdded;

        /// <summary>Raised for each entry whose value is replaced (old, new).</summary>
        public event Action<KeyValuePair<TKey, TValue>, KeyValuePair<TKey, TValue>> ItemUpdated;

        public LurchTableOrder Ordering { get { return _order; } }
        public int Limit { get { return _limit; } }

        public int Count { get { lock (_sync) return _map.Count; } }
        public bool IsReadOnly { get { return false; } }

        private void Touch(LinkedListNode<KeyValuePair<TKey, TValue>> node, bool modified)
        {
            if (_order == LurchTableOrder.Access || (modified && _order == LurchTableOrder.Modified))
            {
                _list.Remove(node);
                _list.AddLast(node);
            }
        }

        /// <summary>Adds an entry, evicting beyond the limit; returns the evicted entries.</summary>
        private List<KeyValuePair<TKey, TValue>> AddNew(TKey key, TValue value)
        {
            _map.Add(key, _list.AddLast(new KeyValuePair<TKey, TValue>(key, value)));
            List<KeyValuePair<TKey, TValue>> removed = null;
            if (_order != LurchTableOrder.None)
            {
                while (_map.Count > _limit)
                {
                    LinkedListNode<KeyValuePair<TKey, TValue>> oldest = _list.First;
                    _list.RemoveFirst();
                    _map.Remove(oldest.Value.Key);
                    (removed ?? (removed = new List<KeyValuePair<TKey, TValue>>())).Add(oldest.Value);
                }
            }
            return removed;
        }

        private void Raise(KeyValuePair<TKey, TValue>? added, List<KeyValuePair<TKey, TValue>> removed)
        {
            if (added.HasValue && ItemAdded != null)
                ItemAdded(added.Value);
            if (removed != null && ItemRemoved != null)
                foreach (KeyValuePair<TKey, TValue> item in removed)
                    ItemRemoved(item);
        }

        private TValue Replace(LinkedListNode<KeyValuePair<TKey, TValue>> node, TValue value, out KeyValuePair<TKey, TValue> old)
        {
            old = node.Value;
            node.Value = new KeyValuePair<TKey, TValue>(old.Key, value);
            Touch(node, true);
            return value;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (_sync)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (_map.TryGetValue(key, out node))
                {
                    Touch(node, false);
                    value = node.Value.Value;
                    return true;
                }
            }
            value = default(TValue);
            return false;
        }

        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                if (!TryGetValue(key, out value))
                    throw new KeyNotFoundException();
                return value;
            }
            set { AddOrUpdate(key, k => value, (k, v) => value); }
        }

        public TValue GetOrAdd(TKey key, Func<TKey, TValue> fnCreate)
        {
            TValue value;
            List<KeyValuePair<TKey, TValue>> removed;
            lock (_sync)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (_map.TryGetValue(key, out node))
                {
                    Touch(node, false);
                    return node.Value.Value;
                }
                value = fnCreate(key);
                removed = AddNew(key, value);
            }
            Raise(new KeyValuePair<TKey, TValue>(key, value), removed);
            return value;
        }

        public TValue AddOrUpdate(TKey key, Func<TKey, TValue> fnCreate, KeyValueUpdate<TKey, TValue> fnUpdate)
        {
            TValue value;
            List<KeyValuePair<TKey, TValue>> removed = null;
            KeyValuePair<TKey, TValue> old = default(KeyValuePair<TKey, TValue>);
            bool updated = false;
            lock (_sync)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (_map.TryGetValue(key, out node))
                {
                    value = Replace(node, fnUpdate(key, node.Value.Value), out old);
                    updated = true;
                }
                else
                {
                    value = fnCreate(key);
                    removed = AddNew(key, value);
                }
            }
            if (updated)
            {
                if (ItemUpdated != null)
                    ItemUpdated(old, new KeyValuePair<TKey, TValue>(key, value));
            }
            else
                Raise(new KeyValuePair<TKey, TValue>(key, value), removed);
            return value;
        }

        public bool TryUpdate(TKey key, KeyValueUpdate<TKey, TValue> fnUpdate)
        {
            TValue value;
            KeyValuePair<TKey, TValue> old;
            lock (_sync)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (!_map.TryGetValue(key, out node))
                    return false;
                value = Replace(node, fnUpdate(key, node.Value.Value), out old);
            }
            if (ItemUpdated != null)
                ItemUpdated(old, new KeyValuePair<TKey, TValue>(key, value));
            return true;
        }

        public bool TryRemove(TKey key, out TValue value)
        {
            lock (_sync)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (!_map.TryGetValue(key, out node))
                {
                    value = default(TValue);
                    return false;
                }
                _map.Remove(key);
                _list.Remove(node);
                value = node.Value.Value;
            }
            Raise(null, new List<KeyValuePair<TKey, TValue>> { new KeyValuePair<TKey, TValue>(key, value) });
            return true;
        }

        /// <summary>Removes the entry of <paramref name="key"/> when <paramref name="condition"/> holds for it.</summary>
        public bool TryRemove(TKey key, KeyValuePredicate<TKey, TValue> condition)
        {
            TValue value;
            lock (_sync)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                if (!_map.TryGetValue(key, out node) || !condition(key, node.Value.Value))
                    return false;
                _map.Remove(key);
                _list.Remove(node);
                value = node.Value.Value;
            }
            Raise(null, new List<KeyValuePair<TKey, TValue>> { new KeyValuePair<TKey, TValue>(key, value) });
            return true;
        }

        public void Add(TKey key, TValue value)
        {
            List<KeyValuePair<TKey, TValue>> removed;
            lock (_sync)
            {
                if (_map.ContainsKey(key))
                    throw new ArgumentException("An item with the same key has already been added.");
                removed = AddNew(key, value);
            }
            Raise(new KeyValuePair<TKey, TValue>(key, value), removed);
        }

        public bool Remove(TKey key)
        {
            TValue value;
            return TryRemove(key, out value);
        }

        public bool ContainsKey(TKey key)
        {
            lock (_sync)
                return _map.ContainsKey(key);
        }

        /// <summary>Removes every entry, raising ItemRemoved for each.</summary>
        public void Clear()
        {
            List<KeyValuePair<TKey, TValue>> removed;
            lock (_sync)
            {
                removed = new List<KeyValuePair<TKey, TValue>>(_list);
                _map.Clear();
                _list.Clear();
            }
            Raise(null, removed);
        }

        public ICollection<TKey> Keys
        {
            get { lock (_sync) return new List<TKey>(_map.Keys); }
        }

        public ICollection<TValue> Values
        {
            get
            {
                lock (_sync)
                {
                    List<TValue> values = new List<TValue>(_list.Count);
                    foreach (KeyValuePair<TKey, TValue> item in _list)
                        values.Add(item.Value);
                    return values;
                }
            }
        }

        void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item) { Add(item.Key, item.Value); }

        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
        {
            TValue value;
            return TryGetValue(item.Key, out value) && EqualityComparer<TValue>.Default.Equals(value, item.Value);
        }

        void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            lock (_sync)
                _list.CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item) { return Remove(item.Key); }

        /// <summary>The entries in the table's order (oldest first), as a snapshot.</summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            List<KeyValuePair<TKey, TValue>> copy;
            lock (_sync)
                copy = new List<KeyValuePair<TKey, TValue>>(_list);
            return copy.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public void Dispose()
        {
        }
    }
}
