/*
 * Stores multi-valued properties grouped by NamedKey, with each key mapped to a set of distinct
 * strings, and turns them back into Property objects on demand. Reading the indexer creates an
 * empty set for an unknown key, and Add and Replace rely on that. Remove(NamedValue) drops a key
 * once its set is empty.
 */
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
    public class PropertyCollection
    {
        private readonly Dictionary<NamedKey, HashSet<string>> _properties;

        public PropertyCollection()
        {
            _properties = new Dictionary<NamedKey, HashSet<string>>(NamedKey.KeyComparer);
        }

        public PropertyCollection(IEnumerable<Property> properties)
            : this()
        {
            if (properties != null)
            {
                // Duplicate values under one key collapse. For example, values "a", "a", "b" for
                // the same key become the set {"a","b"}.
                foreach (var lk in properties.ToLookup(p => new NamedKey(p)))
                {
                    _properties.Add(lk.Key, new HashSet<string>(lk.Select(p => p.Value)));
                }
            }
        }

        public HashSet<string> this[NamedKey key]
        {
            get
            {
                HashSet<string> set;
                // Reading has a side effect: a missing key gets a new empty set, which stays in
                // the dictionary and yields nothing from AsProperties.
                if (!_properties.TryGetValue(key, out set))
                    _properties.Add(key, set = new HashSet<string>());
                return set;
            }
        }

        public void Remove(NamedKey key)
        {
            _properties.Remove(key);
        }

        public void Remove(NamedValue key)
        {
            HashSet<string> set;
            // A missing key or a missing value makes this call do nothing.
            if (_properties.TryGetValue(key, out set))
            {
                set.Remove(key.Value);
                if (set.Count == 0)
                    _properties.Remove(key);
            }
        }

        public void Add(NamedValue value)
        {
            this[value].Add(value.Value);
        }

        public void Replace(NamedValue value)
        {
            // Afterwards the key holds exactly this one value.
            var set = this[value];
            set.Clear();
            set.Add(value.Value);
        }

        public void Clear()
        {
            _properties.Clear();
        }

        public IEnumerable<Property> AsProperties()
        {
            // The query is deferred, so it reflects the collection when it is enumerated. Changing
            // the collection during enumeration throws InvalidOperationException. Pairs that fail
            // IsValid are dropped.
            return _properties
                .SelectMany(kv => kv.Value.Select(v => kv.Key.ToValue(v)))
                .Where(nv => nv.IsValid())
                .Select(nv => nv.ToProperty());
        }
    }
}
