/*
 * Models the two client identities, Default (0) and IOS (1), as singleton instances created by the
 * static constructor. The constructor also records them in a number-indexed array and a
 * case-insensitive name dictionary, which the casts and Parse/TryParse use.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PelvaVio.Core.Utils;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
  [Serializable]
  public sealed class ClientIdType : PelvaVio.Core.EnumeratedValue
  {
    private const int BaseOffset = 0;
    /// <summary>
    /// Indexing directly by number works because the values run 0 and 1 with no gap; the length
    /// must grow with any new item, or the static constructor throws IndexOutOfRangeException.
    /// </summary>
    private static readonly ClientIdType[] ValueLookup = new ClientIdType[2];
    private static readonly Dictionary<string, ClientIdType> NameLookup = new Dictionary<string, ClientIdType>(StringComparer.OrdinalIgnoreCase);

    public static readonly ClientIdType[] AllItems = null;

    public static readonly ClientIdType[] ActiveItems = null;

    private ClientIdType(int value, string name, bool active) : base(value, name, active) { }

    static ClientIdType()
    {
      AllItems = new ClientIdType[]
      {
        new ClientIdType(0, @"Default", true),
        new ClientIdType(1, @"IOS", true),
      };

      ActiveItems = new ClientIdType[]
      {
        AllItems[0],
        AllItems[1],
      };

      foreach (var value in AllItems)
      {
        ValueLookup[value.Value] = value;
        NameLookup.Add(value.Name, value);
      }
    }

    public static ClientIdType Default { get { return AllItems[0]; }}
    /// <summary>
    /// Compares numbers, so it holds for any instance whose Value is 0.
    /// </summary>
    public bool IsDefault { get { return Value == AllItems[0].Value; }}
    public static ClientIdType IOS { get { return AllItems[1]; }}
    public bool IsIOS { get { return Value == AllItems[1].Value; }}

    public static explicit operator int(ClientIdType type) { return type.Value; }
    /// <summary>
    /// Any number outside 0–1, including negatives, throws IndexOutOfRangeException.
    /// </summary>
    public static explicit operator ClientIdType(int type) { return ValueLookup[type]; }

    /// <summary>
    /// Matching ignores case, so "ios" and "IOS" both give IOS.
    /// </summary>
    public static bool TryParse(string text, out ClientIdType value)
    {
      return NameLookup.TryGetValue(text, out value);
    }

    public static ClientIdType Parse(string text)
    {
      ClientIdType value;
      if (! TryParse(text, out value))
        throw new ArgumentException();
      return value;
    }

    public static bool operator ==(ClientIdType a, ClientIdType b)
    {
      return (object)a == null ? (object)b == null : a.Equals(b);
    }

    public static bool operator !=(ClientIdType a, ClientIdType b) 
    {
      return (object)a == null ? !((object)b == null) : !a.Equals(b);
    }

    /// <summary>
    /// Equality rests solely on Value; name and active flag play no part.
    /// </summary>
    public override bool Equals(object obj)
    {
      return
        (obj is ClientIdType) &&
        ((ClientIdType)obj).Value == Value;
    }

    public override int GetHashCode()
    {
      return Value.GetHashCode();
    }
  }
}
