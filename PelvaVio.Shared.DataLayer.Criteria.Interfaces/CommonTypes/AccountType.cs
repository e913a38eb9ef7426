/*
 * Defines a fixed, closed set of account kinds as singleton instances that the static constructor
 * builds once. It fills AllItems, picks the active subset, and indexes every item by number and by
 * case-insensitive name. Callers get items through the named static properties, the explicit int
 * casts or Parse/TryParse. Items compare by their numeric Value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PelvaVio.Core.Utils;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
  [Serializable]
  public sealed class AccountType : PelvaVio.Core.EnumeratedValue
  {
    /// <summary>
    /// Keyed by number rather than held in an array because the values 0, 4 and 5 are not
    /// contiguous; the indexer assignment in the static constructor means a repeated number would
    /// silently replace the earlier item.
    /// </summary>
    private static readonly Dictionary<int, AccountType> ValueLookup = new Dictionary<int, AccountType>();
    private static readonly Dictionary<string, AccountType> NameLookup = new Dictionary<string, AccountType>(StringComparer.OrdinalIgnoreCase);

    public static readonly AccountType[] AllItems = null;

    /// <summary>
    /// Omits UndefinedVaultBased, which is built inactive; it still sits in both lookups, so the
    /// cast and Parse still return it.
    /// </summary>
    public static readonly AccountType[] ActiveItems = null;

    private AccountType(int value, string name, bool active) : base(value, name, active) { }

    static AccountType()
    {
      AllItems = new AccountType[]
      {
        new AccountType(0, @"Affiliate", true),
        new AccountType(4, @"UndefinedVaultBased", false),
        new AccountType(5, @"AccountVersion3", true),
      };

      ActiveItems = new AccountType[]
      {
        AllItems[0],
        AllItems[2],
      };

      foreach (var value in AllItems)
      {
        ValueLookup[value.Value] = value;
        NameLookup.Add(value.Name, value);
      }
    }

    /// <summary>
    /// These properties index AllItems by position, so the array order must not change; the Is
    /// checks compare numbers, not references.
    /// </summary>
    public static AccountType Affiliate { get { return AllItems[0]; }}
    public bool IsAffiliate { get { return Value == AllItems[0].Value; }}
    public static AccountType UndefinedVaultBased { get { return AllItems[1]; }}
    public bool IsUndefinedVaultBased { get { return Value == AllItems[1].Value; }}
    public static AccountType AccountVersion3 { get { return AllItems[2]; }}
    public bool IsAccountVersion3 { get { return Value == AllItems[2].Value; }}

    public static explicit operator int(AccountType type) { return type.Value; }
    /// <summary>
    /// Throws KeyNotFoundException for numbers with no item, such as 1 or 3.
    /// </summary>
    public static explicit operator AccountType(int type) { return ValueLookup[type]; }

    public static bool TryParse(string text, out AccountType value)
    {
      return NameLookup.TryGetValue(text, out value);
    }

    public static AccountType Parse(string text)
    {
      AccountType value;
      if (! TryParse(text, out value))
        throw new ArgumentException();
      return value;
    }

    public static bool operator ==(AccountType a, AccountType b)
    {
      return (object)a == null ? (object)b == null : a.Equals(b);
    }

    public static bool operator !=(AccountType a, AccountType b) 
    {
      return (object)a == null ? !((object)b == null) : !a.Equals(b);
    }

    public override bool Equals(object obj)
    {
      return
        (obj is AccountType) &&
        ((AccountType)obj).Value == Value;
    }

    public override int GetHashCode()
    {
      return Value.GetHashCode();
    }
  }
}
