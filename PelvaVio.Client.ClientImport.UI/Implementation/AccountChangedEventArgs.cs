/*
 * Defines the change arguments the import dialog applies to its ImportModel, an index of server
 * nodes by name and uuid filtered by a permission bit, and a per-client row for the import status
 * view. AccountChangedEventArgs copies its account into the model only when Valid. AccountList
 * queries the server once in its constructor and then answers lookups from memory. ClientDisplay
 * wraps a protocol client with changeable status and details text.
 */
using System;
using System.Collections.Generic;
using BelnoRen;
using BelnoRen.Proto;
using PelvaVio.Client.BusinessObjects;
using BelnoRen.Rest;
using BelnoRen.Core;

namespace PelvaVio.Client.ClientImport.UI.Implementation {
    public abstract class AdapterChangedEventArgs : EventArgs {
        /// <summary>
        /// Tells UpdateModel whether the carried values may be copied into the model.
        /// </summary>
        public Boolean Valid;

        public abstract void UpdateModel(ImportModel model);
    }



    public class AccountChangedEventArgs : AdapterChangedEventArgs {
        public String Account;
        public String AccountName;

        public override void UpdateModel(ImportModel model) {
            // Account is cleared on every call; when Valid is false the model keeps an empty
            // account and its previous AccountName.
            model.Account = String.Empty;

            if (Valid) {
                model.Account = Account;
                model.AccountName = AccountName;
            }
        }
    }

    class AccountList : IEnumerable<NodeResponse.Types.Message> {
        private readonly Dictionary<string, NodeResponse.Types.Message> _items;
        private readonly Dictionary<string, string> _names;

        public AccountList() {
            // Ordinal comparers make lookups exact and case-sensitive, even though Names sorts
            // case-insensitively.
            _names = new Dictionary<string, string>(StringComparer.Ordinal);
            _items = new Dictionary<string, NodeResponse.Types.Message>(StringComparer.Ordinal);

            // The constructor itself makes the server query, so creating an AccountList costs a
            // round trip and throws whatever Navigate throws.
            DelegatedProtocol p = TokenInfo.Get().CreateDelegatedProtocol();
            NodeOptions o = new NodeOptions { Children = 1, IncludeVersionProperties = true, IncludeExtendedProperties = true };


            foreach (NodeResponse.Types.Message item in p.Navigate(new AbsolutePath("/nodes/pth"), o).Message.ChildrenList) {
                // Only children with a name and a uuid are kept, and only if bit 32768 (0x8000) of
                // YourPermissions is set. A repeated name or uuid overwrites the earlier entry, so
                // two items with one name but different uuids give Count 2 and only one name in
                // Names.
                if (item.HasName && item.HasVersionExProperties && item.VersionExProperties.HasUuid) {
                    if ((item.YourPermissions & 32768) != 0) {
                        _names[item.Name] = item.VersionExProperties.Uuid;
                        _items[item.VersionExProperties.Uuid] = item;
                    }
                }
            }
        }

        public Int32 Count { get { return _items.Count; } }

        public String[] Names {
            get {
                // Returns a fresh sorted copy on each call, so callers may change it freely.
                List<String> n = new List<String>(_names.Keys);
                n.Sort(StringComparer.InvariantCultureIgnoreCase);

                return n.ToArray();
            }
        }

        public NodeResponse.Types.Message this[String nameOrId] {
            get {
                NodeResponse.Types.Message item;
                if (TryGetItem(nameOrId, out item))
                    return item;
                // The indexer throws ObjectNotFound in the cases where TryGetItem would return
                // false.
                throw new ObjectNotFound();
            }
        }


        public Boolean TryGetItem(String nameOrId, out NodeResponse.Types.Message item) {
            String k;
            // A key is tried as a name first and then as a uuid; if one item's name equals another
            // item's uuid, the named item wins.
            if (_names.TryGetValue(nameOrId, out k) && _items.TryGetValue(k, out item))
                return true;
            if (_items.TryGetValue(nameOrId, out item))
                return true;

            item = null;
            return false;
        }



        #region IEnumerable<NodeResponse.Types.Message> Members

        public IEnumerator<NodeResponse.Types.Message> GetEnumerator() {
            // Enumerates the kept items in dictionary order, not sorted by name.
            return _items.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        #endregion
    }

    public class ClientDisplay {
        private readonly BelnoRen.Proto.Client _client;
        private string  _status;
        private string  _details;
        public BelnoRen.Proto.Client Client { get { return _client; } }
        /// <summary>
        /// A new Guid per instance, so two rows for the same client still differ.
        /// </summary>
        public readonly Guid Guid = Guid.NewGuid();

        public ClientDisplay(BelnoRen.Proto.Client c) {
            _client = c;
            // A new row starts with the discovered status text.
            Status  = Resources.StatusDiscovered;
        }
        public string Status {
            get { return _status; }
            set { _status = value; }
        }

        public string Details {
            get { return _details; }
            set { _details = value; }
        }

        public string ClientId {
            // ClientId and Name read through to the wrapped client on each access.
            get { return _client.Identity.Value; }
        }

        public string Name {
            get { return _client.DisplayName; }
        }
    }

}
