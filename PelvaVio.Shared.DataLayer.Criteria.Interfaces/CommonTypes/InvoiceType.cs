/*
 * Enumerates four invoice kinds, Unknown, Account, Vault and OneTime, as singleton instances
 * created by the static constructor. The constructor lists them all as active and registers each
 * by number and by case-insensitive name. Casts, Parse/TryParse and the named properties all
 * return these same instances, and equality compares only the number.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PelvaVio.Core.Utils;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
  [Serializable]
  public sealed class InvoiceType : PelvaVio.Core.EnumeratedValue
  {
    /// <summary>
    /// A dictionary because the numbers skip 3; OneTime is value 4 but sits at AllItems[3].
    /// </summary>
    private static readonly Dictionary<int, InvoiceType> ValueLookup = new Dictionary<int, InvoiceType>();
    private static readonly Dictionary<string, InvoiceType> NameLookup = new Dictionary<string, InvoiceType>(StringComparer.OrdinalIgnoreCase);

    public static readonly InvoiceType[] AllItems = null;

    public static readonly InvoiceType[] ActiveItems = null;

    private InvoiceType(int value, string name, bool active) : base(value, name, active) { }

    static InvoiceType()
    {
      AllItems = new InvoiceType[]
      {
        new InvoiceType(0, @"Unknown", true),
        new InvoiceType(1, @"Account", true),
        new InvoiceType(2, @"Vault", true),
        new InvoiceType(4, @"OneTime", true),
      };

      ActiveItems = new InvoiceType[]
      {
        AllItems[0],
        AllItems[1],
        AllItems[2],
        AllItems[3],
      };

      foreach (var value in AllItems)
      {
        ValueLookup[value.Value] = value;
        NameLookup.Add(value.Name, value);
      }
    }

    /// <summary>
    /// Unknown is a regular active item with value 0; lookups return it only for 0 or the text
    /// "Unknown".
    /// </summary>
    public static InvoiceType Unknown { get { return AllItems[0]; }}
    public bool IsUnknown { get { return Value == AllItems[0].Value; }}
    public static InvoiceType Account { get { return AllItems[1]; }}
    public bool IsAccount { get { return Value == AllItems[1].Value; }}
    public static InvoiceType Vault { get { return AllItems[2]; }}
    public bool IsVault { get { return Value == AllItems[2].Value; }}
    /// <summary>
    /// IsOneTime checks Value against 4, read from AllItems[3], so it follows the array rather than
    /// a literal.
    /// </summary>
    public static InvoiceType OneTime { get { return AllItems[3]; }}
    public bool IsOneTime { get { return Value == AllItems[3].Value; }}

    public static explicit operator int(InvoiceType type) { return type.Value; }
    /// <summary>
    /// (InvoiceType)4 returns OneTime; (InvoiceType)3 throws KeyNotFoundException.
    /// </summary>
    public static explicit operator InvoiceType(int type) { return ValueLookup[type]; }

    public static bool TryParse(string text, out InvoiceType value)
    {
      // Unknown text leaves value null and returns false; it does not fall back to Unknown.
      return NameLookup.TryGetValue(text, out value);
    }

    public static InvoiceType Parse(string text)
    {
      InvoiceType value;
      if (! TryParse(text, out value))
        throw new ArgumentException();
      return value;
    }

    public static bool operator ==(InvoiceType a, InvoiceType b)
    {
      return (object)a == null ? (object)b == null : a.Equals(b);
    }

    public static bool operator !=(InvoiceType a, InvoiceType b) 
    {
      return (object)a == null ? !((object)b == null) : !a.Equals(b);
    }

    public override bool Equals(object obj)
    {
      return
        (obj is InvoiceType) &&
        ((InvoiceType)obj).Value == Value;
    }

    public override int GetHashCode()
    {
      return Value.GetHashCode();
    }
  }
}
