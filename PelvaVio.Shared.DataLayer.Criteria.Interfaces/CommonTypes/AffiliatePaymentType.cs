/*
 * Defines five affiliate payment kinds as singleton instances created once in the static
 * constructor, each pairing an integer with a name that here matches its property name. Static
 * properties and the Is checks use positions in AllItems, while integer casts and parsing go
 * through lookup tables filled from that same array, so every path ends at one shared instance per
 * value. Equality and hashing use only the integer value.
 */
using System;

using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	[Serializable]
	public sealed class AffiliatePaymentType : EnumeratedValue {
#region Enum Values

		/// <summary>
		/// Added to each value; because ValueLookup has five slots indexed by value, the values
		/// must stay 0 to 4.
		/// </summary>
		private const int BaseOffset = 0; 

		public static AffiliatePaymentType FirstMonthPayment { get { return AllItems[0]; } } 
		public bool IsFirstMonthPayment { get { return Value == AllItems[0].Value; } }
		public static AffiliatePaymentType IndirectFirstMonthPayment { get { return AllItems[1]; } } 
		public bool IsIndirectFirstMonthPayment { get { return Value == AllItems[1].Value; } }
		public static AffiliatePaymentType RecurringPayment { get { return AllItems[2]; } } 
		public bool IsRecurringPayment { get { return Value == AllItems[2].Value; } }
		public static AffiliatePaymentType IndirectRecurringPayment { get { return AllItems[3]; } } 
		public bool IsIndirectRecurringPayment { get { return Value == AllItems[3].Value; } }
		public static AffiliatePaymentType Bonus { get { return AllItems[4]; } } 
		public bool IsBonus { get { return Value == AllItems[4].Value; } }

#endregion Enum Values
#region Lookup Tables and constructors

		private static readonly AffiliatePaymentType[] ValueLookup = new AffiliatePaymentType[5];
		private static readonly Dictionary<string, AffiliatePaymentType> NameLookup = new Dictionary<string, AffiliatePaymentType>(StringComparer.OrdinalIgnoreCase);
		public static readonly AffiliatePaymentType[] AllItems = null;
		/// <summary>
		/// Holds the same five instances as AllItems, since every value is created active.
		/// </summary>
		public static readonly AffiliatePaymentType[] ActiveItems = null;

		private AffiliatePaymentType(int value, string name, bool active) : base(value, name, active) {
		}

		static AffiliatePaymentType() {
			AllItems = new AffiliatePaymentType[5] {
				new AffiliatePaymentType(0+BaseOffset, "FirstMonthPayment", true),
				new AffiliatePaymentType(1+BaseOffset, "IndirectFirstMonthPayment", true),
				new AffiliatePaymentType(2+BaseOffset, "RecurringPayment", true),
				new AffiliatePaymentType(3+BaseOffset, "IndirectRecurringPayment", true),
				new AffiliatePaymentType(4+BaseOffset, "Bonus", true)
			};


			ActiveItems = new AffiliatePaymentType[5] {     AllItems[0],		
				AllItems[1],		
				AllItems[2],		
				AllItems[3],		
				AllItems[4]		
			};

			foreach (AffiliatePaymentType item in AllItems) {
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

#endregion
#region Type Conversion

		public static explicit operator int(AffiliatePaymentType type) {
			return type.Value;
		}

		/// <summary>
		/// Looks up by array index: (AffiliatePaymentType)2 returns RecurringPayment, and 5 or -1
		/// throws IndexOutOfRangeException.
		/// </summary>
		public static explicit operator AffiliatePaymentType(int type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// Names here have no spaces, so "recurringpayment" parses to RecurringPayment because the
		/// comparer ignores case; null text throws.
		/// </summary>
		public static bool TryParse(string text, out AffiliatePaymentType value) {
			return NameLookup.TryGetValue(text, out value);
		}
		
		public static AffiliatePaymentType Parse(string text) {
			AffiliatePaymentType value;
			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			}
			return value;
		}

#endregion
#region Equality

		/// <summary>
		/// Checks reference identity first, which also covers both sides being null, and casts to
		/// object so the null tests do not call this operator again.
		/// </summary>
		public static bool operator ==(AffiliatePaymentType a, AffiliatePaymentType b) {
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
				return true;

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
				return false;

			return a.Equals(b);
		}

		public static bool operator !=(AffiliatePaymentType a, AffiliatePaymentType b) {
			// If both are null, or both are same instance, return false.
			if (System.Object.ReferenceEquals(a, b))
				return false;

			// If one is null, but not both, return true.
			if (((object)a == null) || ((object)b == null))
				return true;

			return !a.Equals(b);
		}

		public override bool Equals(object obj) {
			if (!(obj is AffiliatePaymentType))
				return false;
			return ((AffiliatePaymentType)obj).Value == Value;
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}
#endregion
	}
}
