using System;
using System.Collections.Generic;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
    /// <summary>
    /// A value under a domain and key: a property (domain, key, value) or an identity (domain, type,
    /// value) of the vault's entities. Two named values are equal when all three parts are equal
    /// (ordinal); KeyComparer compares the domain and key only.
    /// </summary>
    public class NamedValue : IEquatable<NamedValue>
    {
        /// <summary>Compares named values by domain and key, ignoring the value.</summary>
        public static readonly IEqualityComparer<NamedValue> KeyComparer = new NamedValueKeyComparer();

        public NamedValue()
        {
            Domain = Key = Value = String.Empty;
        }

        public NamedValue(string domain, string key, string value)
        {
            Domain = domain ?? String.Empty;
            Key = key ?? String.Empty;
            Value = value ?? String.Empty;
        }

        public NamedValue(string key, string value)
            : this(null, key, value)
        {
        }

        public NamedValue(Identity identity)
            : this(identity.Domain, identity.Type, identity.Value)
        {
        }

        public NamedValue(Property property)
            : this(property.Domain, property.Key, property.Value)
        {
        }

        /// <summary>The named value of a property node (account or user property).</summary>
        public NamedValue(PropertyExtendedProperties property)
            : this(property.Domain, property.Key, property.Value)
        {
        }

        public string Domain { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }

        public bool KeyEquals(NamedKey key)
        {
            return key != null && key.KeyEquals(Domain, Key);
        }

        public NamedKey ToKey()
        {
            return new NamedKey(Domain, Key);
        }

        /// <summary>A named value is valid when its domain, key and value are all set.</summary>
        public bool IsValid()
        {
            return !String.IsNullOrEmpty(Domain) && !String.IsNullOrEmpty(Key) && !String.IsNullOrEmpty(Value);
        }

        /// <summary>The value's key (a value is found under its key in keyed collections).</summary>
        public static implicit operator NamedKey(NamedValue value)
        {
            return value == null ? null : value.ToKey();
        }

        public Property ToProperty()
        {
            return Property.CreateBuilder().SetDomain(Domain).SetKey(Key).SetValue(Value).Build();
        }

        public Identity ToIdentity()
        {
            return Identity.CreateBuilder().SetDomain(Domain).SetType(Key).SetValue(Value).Build();
        }

        public bool Equals(NamedValue other)
        {
            return other != null && StringComparer.Ordinal.Equals(Domain, other.Domain)
                && StringComparer.Ordinal.Equals(Key, other.Key) && StringComparer.Ordinal.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as NamedValue);
        }

        public override int GetHashCode()
        {
            return StringComparer.Ordinal.GetHashCode(Domain ?? "") ^ StringComparer.Ordinal.GetHashCode(Key ?? "") * 31
                ^ StringComparer.Ordinal.GetHashCode(Value ?? "") * 17;
        }

        public override string ToString()
        {
            return Domain + ":" + Key + "=" + Value;
        }

        private sealed class NamedValueKeyComparer : IEqualityComparer<NamedValue>
        {
            public bool Equals(NamedValue x, NamedValue y)
            {
                return ReferenceEquals(x, y) || (x != null && y != null && x.KeyEquals(y.ToKey()));
            }

            public int GetHashCode(NamedValue obj)
            {
                return obj == null ? 0 : obj.ToKey().GetHashCode();
            }
        }
    }
}
