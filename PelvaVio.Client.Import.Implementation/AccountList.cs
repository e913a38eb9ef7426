/*
 * Loads, once in the constructor, the accounts from the REST service that have the
 * accounting-package feature and may create entities, and indexes them by id and by name. Lookups,
 * the sorted name list, Count and enumeration all read these two dictionaries, which nothing
 * changes after construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelvaVio.Client.DataModel;
using PelvaVio.Client.DataModel.Navigation;
using BelnoRen;

namespace PelvaVio.Client.Import.Implementation
{
    public class AccountList : IEnumerable<AccountNode>
    {
        /// <summary>
        /// Main store keyed by account id with ordinal, case-sensitive matching; Count and
        /// enumeration read it.
        /// </summary>
        private readonly Dictionary<string, AccountNode> _items;
        /// <summary>
        /// Maps name to id. If two accounts share a name, the later one overwrites the entry, so
        /// the earlier one can then be found only by its id.
        /// </summary>
        private readonly Dictionary<string, string> _names;

        public AccountList()
        {
            _names = new Dictionary<string, string>(StringComparer.Ordinal);
            _items = new Dictionary<string, AccountNode>(StringComparer.Ordinal);

            var restConnection = new RestConnection(ServiceManager.Get<IHttpRestService>());

            foreach (var acct in restConnection.PathRoot.GetAccounts(true).Where(a => a.IsFeatureAccountingPackage && a.CanCreateEntities))
            {
                _names[acct.Name] = acct.Id;
                _items[acct.Id] = acct;
            }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public string[] Names
        {
            get
            {
                var l = new List<string>(_names.Keys);
                // Sorted ignoring case, although lookups by name are case-sensitive.
                l.Sort(StringComparer.InvariantCultureIgnoreCase);
                return l.ToArray();
            }
        }

        public string[] NamesWithFeatureLacerteProseries
        {
            get
            {
                // Not sorted, unlike Names.
                var l = new List<string>();
                foreach (var kv in _items)
                {
                    if (kv.Value.IsFeatureLacerteProseriesIntegration)
                    {
                        l.Add(kv.Value.Name);
                    }
                }
                return l.ToArray();
            }
        }

        public AccountNode this[string nameOrId]
        {
            get
            {
                AccountNode result;
                if (TryGetItem(nameOrId, out result))
                {
                    return result;
                }

                throw new ObjectNotFound();
            }
        }

        /// <summary>
        /// Tries the value as a name first, then as an id, so a name equal to another account's id
        /// resolves to the named account. A null argument makes the dictionary throw.
        /// </summary>
        public bool TryGetItem(string nameOrId, out AccountNode item)
        {
            string val;
            if (_names.TryGetValue(nameOrId, out val))
            {
                if (_items.TryGetValue(val, out item))
                {
                    return true;
                }
            }

            if (_items.TryGetValue(nameOrId, out item))
            {
                return true;
            }

            item = null;
            return false;
        }

        public IEnumerator<AccountNode> GetEnumerator()
        {
            return _items.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
