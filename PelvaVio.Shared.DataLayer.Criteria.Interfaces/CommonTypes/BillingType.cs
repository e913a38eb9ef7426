/*
 * Defines two billing periods, Monthly and Annual, as singleton instances built once in the static
 * constructor, each pairing an integer with a display name. Named properties read AllItems by
 * position, and integer casts and name parsing return the same instances through lookup tables
 * filled from AllItems. Equality and hashing compare only the integer value.
 */
using System;

using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	[Serializable]
	public sealed class BillingType : EnumeratedValue {
#region Enum Values

		private const int BaseOffset = 0; 

		public static BillingType Monthly { get { return AllItems[0]; } } 
		public bool IsMonthly { get { return Value == AllItems[0].Value; } }
		public static BillingType Annual { get { return AllItems[1]; } } 
		public bool IsAnnual { get { return Value == AllItems[1].Value; } }

#endregion Enum Values
#region Lookup Tables and constructors

		/// <summary>
		/// Two slots indexed by value, so values must stay 0 and 1; a third period needs this size
		/// and both arrays grown together.
		/// </summary>
		private static readonly BillingType[] ValueLookup = new BillingType[2];
		private static readonly Dictionary<string, BillingType> NameLookup = new Dictionary<string, BillingType>(StringComparer.OrdinalIgnoreCase);
		public static readonly BillingType[] AllItems = null;
		public static readonly BillingType[] ActiveItems = null;

		private BillingType(int value, string name, bool active) : base(value, name, active) {
		}

		static BillingType() {
			AllItems = new BillingType[2] {
				new BillingType(0+BaseOffset, "Monthly", true),
				new BillingType(1+BaseOffset, "Annual", true)
			};


			ActiveItems = new BillingType[2] {     AllItems[0],		
				AllItems[1]		
			};

			foreach (BillingType item in AllItems) {
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

#endregion
#region Type Conversion

		public static explicit operator int(BillingType type) {
			return type.Value;
		}

		/// <summary>
		/// (BillingType)1 returns Annual; 2 or -1 throws IndexOutOfRangeException.
		/// </summary>
		public static explicit operator BillingType(int type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// Case-insensitive match on display names, so "annual" yields Annual; null text throws
		/// from the dictionary.
		/// </summary>
		public static bool TryParse(string text, out BillingType value) {
			return NameLookup.TryGetValue(text, out value);
		}
		
		public static BillingType Parse(string text) {
			BillingType value;
			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			}
			return value;
		}

#endregion
#region Equality

		public static bool operator ==(BillingType a, BillingType b) {
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
				return true;

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
				return false;

			return a.Equals(b);
		}

		public static bool operator !=(BillingType a, BillingType b) {
			// If both are null, or both are same instance, return false.
			if (System.Object.ReferenceEquals(a, b))
				return false;

			// If one is null, but not both, return true.
			if (((object)a == null) || ((object)b == null))
				return true;

			return !a.Equals(b);
		}

		/// <summary>
		/// Null and other types are unequal; otherwise the integer values decide, so hashing by
		/// value stays consistent with equality.
		/// </summary>
		public override bool Equals(object obj) {
			if (!(obj is BillingType))
				return false;
			return ((BillingType)obj).Value == Value;
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}
#endregion
	}
}
