/*
 * Defines a fixed set of five named string values, each pairing a stored value with a display
 * name, created once in the static constructor. The static accessors and Is checks pick items by
 * array position, so the order built in the static constructor must match them. Converting from a
 * string finds an item by exact value, while Parse and TryParse find it by name, ignoring case.
 * Equality and hashing use only the value.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
	[Serializable]
	public sealed class KnownObjectNames : NamedValueMap<string>
	{
		/// <summary>
		/// Matches values case-sensitively; the explicit conversion from string reads it.
		/// </summary>
		private static readonly Dictionary<string, KnownObjectNames> ValueLookup = new Dictionary<string, KnownObjectNames>(StringComparer.Ordinal);
		/// <summary>
		/// Matches names ignoring case, so "companysnapshot" finds CompanySnapshot.
		/// </summary>
		private static readonly Dictionary<string, KnownObjectNames> NameLookup = new Dictionary<string, KnownObjectNames>(StringComparer.OrdinalIgnoreCase);

		public static readonly KnownObjectNames[] AllItems = null;

		public static readonly KnownObjectNames[] ActiveItems = null;


		public static KnownObjectNames Company
		{
			get { return AllItems[0]; }
		}

		public bool IsCompany
		{
			// Compares values rather than references, so any instance whose value is "Company"
			// qualifies.
			get { return Value == AllItems[0].Value; }
		}

		public static KnownObjectNames Home
		{
			get { return AllItems[1]; }
		}

		public bool IsHome
		{
			get { return Value == AllItems[1].Value; }
		}

		public static KnownObjectNames CompanySnapshot
		{
			get { return AllItems[2]; }
		}

		public bool IsCompanySnapshot
		{
			get { return Value == AllItems[2].Value; }
		}

		public static KnownObjectNames ReportCenter
		{
			get { return AllItems[3]; }
		}

		public bool IsReportCenter
		{
			get { return Value == AllItems[3].Value; }
		}

		public static KnownObjectNames NONE_ITEM_TYPE
		{
			get { return AllItems[4]; }
		}

		public bool IsNONE_ITEM_TYPE
		{
			get { return Value == AllItems[4].Value; }
		}


		private KnownObjectNames(string value, string name, bool active)
			: base(value, name, active)
		{ }

		static KnownObjectNames()
		{
			//	Building the values
			KnownObjectNames[] allItems = new KnownObjectNames[5];
			allItems[0] = new KnownObjectNames("Company", "Company", active: true);
			allItems[1] = new KnownObjectNames("Home", "Home", active: true);
			allItems[2] = new KnownObjectNames("Company-Snapshot", "CompanySnapshot", active: true);
			allItems[3] = new KnownObjectNames("Report-Center", "ReportCenter", active: true);
			allItems[4] = new KnownObjectNames("None", "NONE_ITEM_TYPE", active: true);
			AllItems = allItems;

			// Every item is created active, so this holds the same five items in the same order as
			// AllItems.
			KnownObjectNames[] activeItems = new KnownObjectNames[5];
			activeItems[0] = AllItems[0];
			activeItems[1] = AllItems[1];
			activeItems[2] = AllItems[2];
			activeItems[3] = AllItems[3];
			activeItems[4] = AllItems[4];
			ActiveItems = activeItems;

			foreach(KnownObjectNames m in AllItems)
			{
				ValueLookup[m.Value] = m;
				// Add throws on a duplicate name, failing type initialization, whereas the value
				// indexer above keeps the last item for a repeated value.
				NameLookup.Add(m.Name, m);
			}
		}

		public static explicit operator string(KnownObjectNames type)
		{
			return type.Value;
		}

		public static explicit operator KnownObjectNames(string type)
		{
			// An unknown value throws KeyNotFoundException, e.g. "company" fails where "Company"
			// works.
			return ValueLookup[type];
		}

		public static bool TryParse(string text, out KnownObjectNames value)
		{
			// A null text makes the dictionary throw ArgumentNullException rather than return
			// false.
			return NameLookup.TryGetValue(text, out value);
		}

		public static KnownObjectNames Parse(string text)
		{
			KnownObjectNames value;
			if(!TryParse(text, out value))
				throw new ArgumentException();
			return value;
		}

		public static bool operator ==(KnownObjectNames a, KnownObjectNames b)
		{
			// The object cast keeps the null check from calling this operator again.
			if((object)a == null)
				return (object)b == null;
			return a.Equals(b);
		}

		public static bool operator !=(KnownObjectNames a, KnownObjectNames b)
		{
			if((object)a == null)
				return (object)b != null;
			return !a.Equals(b);
		}

		public override bool Equals(object obj)
		{
			// Names are not compared; two items are equal when their values match exactly.
			return obj is KnownObjectNames && (((KnownObjectNames)obj).Value == Value);
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}
	}
}
