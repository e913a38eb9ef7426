/*
 * Represents ranges of client counts as seven singleton instances whose names are display labels
 * such as "1-10" or "More than 500". The static constructor builds them and exposes six as active.
 * It registers all seven in a number-indexed array and a case-insensitive name dictionary, which
 * back the explicit casts and Parse/TryParse.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PelvaVio.Core.Utils;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
  [Serializable]
  public sealed class ClientsServed : PelvaVio.Core.EnumeratedValue
  {
    private const int BaseOffset = 0;
    /// <summary>
    /// Slot i holds the item with value i, which requires the values to stay 0 through 6 with no
    /// gap; the length of 7 must change with the item count.
    /// </summary>
    private static readonly ClientsServed[] ValueLookup = new ClientsServed[7];
    private static readonly Dictionary<string, ClientsServed> NameLookup = new Dictionary<string, ClientsServed>(StringComparer.OrdinalIgnoreCase);

    public static readonly ClientsServed[] AllItems = null;

    public static readonly ClientsServed[] ActiveItems = null;

    private ClientsServed(int value, string name, bool active) : base(value, name, active) { }

    static ClientsServed()
    {
      // The last label contains a typographic apostrophe (U+2019); under ordinal comparison, text
      // with a straight apostrophe will not match it in TryParse.
      AllItems = new ClientsServed[]
      {
        new ClientsServed(0, @"1-10", true),
        new ClientsServed(1, @"11-25", true),
        new ClientsServed(2, @"26-50", true),
        new ClientsServed(3, @"51-100", true),
        new ClientsServed(4, @"101-500", true),
        new ClientsServed(5, @"More than 500", true),
        new ClientsServed(6, @"I don’t work with clients outside my company", false),
      };

      // Leaves out the inactive seventh item, which stays reachable through Group7, the cast and
      // Parse.
      ActiveItems = new ClientsServed[]
      {
        AllItems[0],
        AllItems[1],
        AllItems[2],
        AllItems[3],
        AllItems[4],
        AllItems[5],
      };

      foreach (var value in AllItems)
      {
        ValueLookup[value.Value] = value;
        NameLookup.Add(value.Name, value);
      }
    }

    /// <summary>
    /// GroupN returns AllItems[N-1], whose value is N-1: Group5 is value 4, "101-500".
    /// </summary>
    public static ClientsServed Group1 { get { return AllItems[0]; }}
    public bool IsGroup1 { get { return Value == AllItems[0].Value; }}
    public static ClientsServed Group2 { get { return AllItems[1]; }}
    public bool IsGroup2 { get { return Value == AllItems[1].Value; }}
    public static ClientsServed Group3 { get { return AllItems[2]; }}
    public bool IsGroup3 { get { return Value == AllItems[2].Value; }}
    public static ClientsServed Group4 { get { return AllItems[3]; }}
    public bool IsGroup4 { get { return Value == AllItems[3].Value; }}
    public static ClientsServed Group5 { get { return AllItems[4]; }}
    public bool IsGroup5 { get { return Value == AllItems[4].Value; }}
    public static ClientsServed Group6 { get { return AllItems[5]; }}
    public bool IsGroup6 { get { return Value == AllItems[5].Value; }}
    public static ClientsServed Group7 { get { return AllItems[6]; }}
    public bool IsGroup7 { get { return Value == AllItems[6].Value; }}

    public static explicit operator int(ClientsServed type) { return type.Value; }
    /// <summary>
    /// Numbers outside 0–6 throw IndexOutOfRangeException rather than returning null.
    /// </summary>
    public static explicit operator ClientsServed(int type) { return ValueLookup[type]; }

    public static bool TryParse(string text, out ClientsServed value)
    {
      return NameLookup.TryGetValue(text, out value);
    }

    /// <summary>
    /// Throws ArgumentException for any label not listed, e.g. "500+".
    /// </summary>
    public static ClientsServed Parse(string text)
    {
      ClientsServed value;
      if (! TryParse(text, out value))
        throw new ArgumentException();
      return value;
    }

    public static bool operator ==(ClientsServed a, ClientsServed b)
    {
      return (object)a == null ? (object)b == null : a.Equals(b);
    }

    public static bool operator !=(ClientsServed a, ClientsServed b) 
    {
      return (object)a == null ? !((object)b == null) : !a.Equals(b);
    }

    public override bool Equals(object obj)
    {
      return
        (obj is ClientsServed) &&
        ((ClientsServed)obj).Value == Value;
    }

    public override int GetHashCode()
    {
      return Value.GetHashCode();
    }
  }
}
