using System;
using System.Collections.Generic;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
    /// <summary>
    /// The key of a named value: a domain (who defines it) and a key within the domain. Keys
    /// compare ordinally.
    /// </summary>
    public class NamedKey : IEquatable<NamedKey>
    {
        /// <summary>The client id kept with the tax id ("taxid;clientid") as an alias.</summary>
        public static readonly NamedKey TaxIdClientIdKey = new NamedKey("secure.accounting.belnoren.com", "tax_id_client_id");

        /// <summary>A contact's tax identifier.</summary>
        public static readonly NamedKey TaxIdentifierKey = new NamedKey("secure.accounting.belnoren.com", "tax_id");

        /// <summary>Compares keys by domain and key, ordinally.</summary>
        public static readonly IEqualityComparer<NamedKey> KeyComparer = new NamedKeyComparer();

        public NamedKey(string domain, string key)
        {
            Domain = domain ?? String.Empty;
            Key = key ?? String.Empty;
        }

        public NamedKey(Property property)
            : this(property.Domain, property.Key)
        {
        }

        public string Domain { get; private set; }
        public string Key { get; private set; }

        public bool KeyEquals(string domain, string key)
        {
            return StringComparer.Ordinal.Equals(Domain, domain) && StringComparer.Ordinal.Equals(Key, key);
        }

        public bool KeyEquals(NamedKey other)
        {
            return other != null && KeyEquals(other.Domain, other.Key);
        }

        /// <summary>The named value of this key with <paramref name="value"/>.</summary>
        public NamedValue ToValue(string value)
        {
            return new NamedValue(Domain, Key, value);
        }

        public bool Equals(NamedKey other)
        {
            return KeyEquals(other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as NamedKey);
        }

        public override int GetHashCode()
        {
            return StringComparer.Ordinal.GetHashCode(Domain) ^ StringComparer.Ordinal.GetHashCode(Key);
        }

        public override string ToString()
        {
            return Domain + ":" + Key;
        }

        private sealed class NamedKeyComparer : IEqualityComparer<NamedKey>
        {
            public bool Equals(NamedKey x, NamedKey y)
            {
                return ReferenceEquals(x, y) || (x != null && x.KeyEquals(y));
            }

            public int GetHashCode(NamedKey obj)
            {
                return obj == null ? 0 : obj.GetHashCode();
            }
        }
    }
}
