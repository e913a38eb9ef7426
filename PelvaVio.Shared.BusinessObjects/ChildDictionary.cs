/*
 * Wraps a Dictionary as Csla business objects: a read-only view, and a child object that marks
 * itself dirty when its entries change. The editable one comes from DataPortal.Create, either
 * empty and new through New, or around an existing dictionary and marked old through LoadChild.
 * Both types keep the dictionary they are given, not a copy, so changes made through either
 * reference are shared.
 */
using System;
using System.Collections.Generic;
using Csla;
using PelvaVio.Core;

namespace PelvaVio.Shared.BusinessObjects
{
    [Serializable]
    public class ReadOnlyChildDictionary<K,V> : ReadOnlyBase<ReadOnlyChildDictionary<K, V>>
    {
        private Dictionary<K, V> _values;

        public ReadOnlyChildDictionary(Dictionary<K, V> values)
        {
            ParameterChecker.NotNull(values);
            _values = values;
        }

        public bool ContainsKey(K key)
        {
            return _values.ContainsKey(key);
        }

        public ICollection<K> Keys
        {
            get { return _values.Keys; }
        }

        public bool TryGetValue(K key, out V value)
        {
            return _values.TryGetValue(key, out value);
        }

        public ICollection<V> Values
        {
            get { return _values.Values; }
        }

        public V this[K name]
        {
            get { return _values[name]; }
        }

        public int Count
        {
            get { return _values.Count; }
        }

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }
    }

    [Serializable]
    public class ChildDictionary<K, V>
        : BusinessBase<ChildDictionary<K, V>>, IDictionary<K, V>
    {
        private Dictionary<K, V> _values = new Dictionary<K, V>();

        /// <summary>
        /// Private, so instances come only from New or LoadChild; MarkAsChild flags the object as a
        /// Csla child of a parent object.
        /// </summary>
        private ChildDictionary()
        {
            MarkAsChild();
        }

        private void Initialize(Dictionary<K, V> values)
        {
            ParameterChecker.NotNull(values);
            _values = values;
        }

        public bool ContainsKey(K key)
        {
            return _values.ContainsKey(key);
        }

        /// <summary>
        /// Keys and Values are reachable only through IDictionary, because they are explicit
        /// implementations.
        /// </summary>
        ICollection<K> IDictionary<K, V>.Keys
        {
            get { return _values.Keys; }
        }

        public bool TryGetValue(K key, out V value)
        {
            return _values.TryGetValue(key, out value);
        }

        ICollection<V> IDictionary<K, V>.Values
        {
            get { return _values.Values; }
        }

        public V this[K name]
        {
            get { return _values[name]; }
            // Reads the current value first, so setting a missing key throws KeyNotFoundException;
            // new keys must go through Add. Setting an equal value (by Equals), or null over null,
            // leaves the object clean.
            set
            {
                /* See if there is any difference in the underlying value */
                if ((_values[name] == null && value == null)
                    ||
                    (_values[name] != null && value != null && _values[name].Equals(value)))
                {
                    return;
                }

                _values[name] = value;
                MarkDirty();
            }
        }
        public void Add(KeyValuePair<K, V> item)
        {
            _values.Add(item.Key, item.Value);
            MarkDirty();
        }

        public void Clear()
        {
            // Clearing an already empty dictionary does not mark the object dirty.
            if (_values.Count != 0)
            {
                _values.Clear();
                MarkDirty();
            }
        }

        private ICollection<KeyValuePair<K, V>> AsCollection
        {
            get { return _values; }
        }

        public bool Contains(KeyValuePair<K, V> item)
        {
            return AsCollection.Contains(item);
        }

        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex)
        {
            AsCollection.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _values.Count; }
        }

        public bool IsReadOnly
        {
            get { return AsCollection.IsReadOnly; }
        }

        #region IDictionary<K,V> Members

        public void Add(K key, V value)
        {
            _values.Add(key, value);
            MarkDirty();
        }
        public bool Remove(KeyValuePair<K, V> item)
        {
            // Removes the entry only when both key and value match, and marks dirty only when
            // something was removed.
            if (AsCollection.Remove(item) == true)
            {
                MarkDirty();
                return true;
            }
            return false;
        }

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        public bool Remove(K key)
        {
            if (_values.Remove(key))
            {
                MarkDirty();
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Hands the current dictionary to the caller and leaves an empty one without calling
        /// MarkDirty, so IsDirty is unchanged.
        /// </summary>
        public Dictionary<K, V> Disconnect()
        {
            Dictionary<K, V> values = _values;
            _values = new Dictionary<K, V>();
            return values;
        }

        public static ChildDictionary<K, V> LoadChild(Csla.Core.BusinessBase parent, Dictionary<K, V> values)
        {
            // RunLocal makes DataPortal.Create run DataPortal_Create locally. Initialize then
            // swaps in the given dictionary, and MarkOld marks the object as existing data rather
            // than new.
            var info = DataPortal.Create<ChildDictionary<K, V>>();
            info.Initialize(values);
            info.MarkOld();
            return info;
        }

        public static ChildDictionary<K, V> New()
        {
            return DataPortal.Create<ChildDictionary<K, V>>();
        }

        /// <summary>
        /// Does nothing; the field initializer already supplies an empty dictionary.
        /// </summary>
        [RunLocal]
        protected override void DataPortal_Create()
        {
        }
    }
}
