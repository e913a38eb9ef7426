/*
 * Lists three collection kinds, CreditCard, ACHDebit and PO, as singleton instances built by the
 * static constructor. They are indexed by number in an array and by name in a case-insensitive
 * dictionary. Named properties return items by position, and the casts and Parse/TryParse
 * translate between an item and its number or name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PelvaVio.Core.Utils;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
  [Serializable]
  public sealed class CollectionType : PelvaVio.Core.EnumeratedValue
  {
    private const int BaseOffset = 0;
    /// <summary>
    /// Three slots for values 0, 1 and 2; the value doubles as the index, so a new item needs both
    /// the next number and a longer array.
    /// </summary>
    private static readonly CollectionType[] ValueLookup = new CollectionType[3];
    private static readonly Dictionary<string, CollectionType> NameLookup = new Dictionary<string, CollectionType>(StringComparer.OrdinalIgnoreCase);

    public static readonly CollectionType[] AllItems = null;

    public static readonly CollectionType[] ActiveItems = null;

    private CollectionType(int value, string name, bool active) : base(value, name, active) { }

    static CollectionType()
    {
      AllItems = new CollectionType[]
      {
        new CollectionType(0, @"CreditCard", true),
        new CollectionType(1, @"ACHDebit", true),
        new CollectionType(2, @"PO", true),
      };

      // Every item is active, so this matches AllItems item for item.
      ActiveItems = new CollectionType[]
      {
        AllItems[0],
        AllItems[1],
        AllItems[2],
      };

      foreach (var value in AllItems)
      {
        ValueLookup[value.Value] = value;
        // Add throws if two names collide when case is ignored, e.g. "PO" and "po", which fails
        // type initialization.
        NameLookup.Add(value.Name, value);
      }
    }

    public static CollectionType CreditCard { get { return AllItems[0]; }}
    public bool IsCreditCard { get { return Value == AllItems[0].Value; }}
    public static CollectionType ACHDebit { get { return AllItems[1]; }}
    public bool IsACHDebit { get { return Value == AllItems[1].Value; }}
    public static CollectionType PO { get { return AllItems[2]; }}
    public bool IsPO { get { return Value == AllItems[2].Value; }}

    public static explicit operator int(CollectionType type) { return type.Value; }
    /// <summary>
    /// (CollectionType)1 gives ACHDebit; 3 or -1 throws IndexOutOfRangeException.
    /// </summary>
    public static explicit operator CollectionType(int type) { return ValueLookup[type]; }

    public static bool TryParse(string text, out CollectionType value)
    {
      return NameLookup.TryGetValue(text, out value);
    }

    public static CollectionType Parse(string text)
    {
      CollectionType value;
      if (! TryParse(text, out value))
        throw new ArgumentException();
      return value;
    }

    public static bool operator ==(CollectionType a, CollectionType b)
    {
      // The object casts compare references with null without re-entering this operator.
      return (object)a == null ? (object)b == null : a.Equals(b);
    }

    public static bool operator !=(CollectionType a, CollectionType b) 
    {
      return (object)a == null ? !((object)b == null) : !a.Equals(b);
    }

    public override bool Equals(object obj)
    {
      return
        (obj is CollectionType) &&
        ((CollectionType)obj).Value == Value;
    }

    public override int GetHashCode()
    {
      return Value.GetHashCode();
    }
  }
}
