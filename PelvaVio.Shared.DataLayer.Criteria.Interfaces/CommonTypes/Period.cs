namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using PelvaVio.Core;

	#endregion

	/// <summary>
	/// An EnumeratedValue type representing the known types of Period.
	/// </summary>
	[Serializable()]
	public sealed class Period : EnumeratedValue {
		/// <summary>
		/// Zero offset means Daily is 0 and Quarterly is 3, each number equal to its ValueLookup
		/// index.
		/// </summary>
		private const int BaseOffset = 0;

		// backing variables
		private static readonly Period[] ValueLookup = new Period[4];
		/// <summary>
		/// Lookups ignore case, so "MONTHLY" parses to Monthly.
		/// </summary>
		private static readonly Dictionary<string, Period> NameLookup = new Dictionary<string, Period>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Array containing all known Period values.</summary>
		public static readonly Period[] AllItems = null;
		/// <summary>Array containing all active Period values.</summary>
		public static readonly Period[] ActiveItems = null;
		
		#region "Period() constructor"
		/// <summary>
		/// Creates the single shared instance for each period.
		/// </summary>
		static Period() {
			AllItems = new Period[] {
				new Period(0 + BaseOffset, "Daily", true),
				new Period(1 + BaseOffset, "Weekly", true),
				new Period(2 + BaseOffset, "Monthly", true),
				new Period(3 + BaseOffset, "Quarterly", true)
			};

			ActiveItems = new Period[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3] };

			foreach (Period item in AllItems) {
				// ValueLookup has four slots; a fifth period requires resizing it first.
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

		private Period(int value, string name, bool active) : base(value, name, active) { }
		#endregion

		// type-conversion operator overloads
		
		#region "Conversion operators"
		public static explicit operator Int32(Period type) {
			return type.Value;
		}

		/// <summary>
		/// Numbers outside 0 to 3 throw IndexOutOfRangeException.
		/// </summary>
		public static explicit operator Period(Int32 type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// An unknown name yields false and null; null text throws.
		/// </summary>
		public static bool TryParse(string text, out Period value) {
			return NameLookup.TryGetValue(text, out value);
		}

		public static Period Parse(string text) {
			Period value;

			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			} else {
				return value;
			}
		}		
		#endregion

		// equality operator overloads
		
		#region "Equality operators"
		public static bool operator ==(Period a, Period b) {
			// The Object casts avoid recursing into this operator when testing for null.
			if ((Object)a == null) {
				return ((Object)b == null);
			} else {
				return a.Equals(b);
			}
		}

		public static bool operator !=(Period a, Period b) {
			if ((Object)a == null) {
				return !((Object)b == null);
			} else {
				return !a.Equals(b);
			}
		}

		public override bool Equals(object obj) {
			// Two periods are equal whenever their numbers match.
			return ((obj is Period) && (((Period)obj).Value == Value));
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}		
		#endregion
		
		#region "Known Period values"
		/// <summary>
		/// Gets a Daily instance.
		/// </summary>
		public static Period Daily {
			get { return AllItems[0]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Daily member.
		/// </summary>
		public bool IsDaily {
			get { return (this.Value == AllItems[0].Value); }
		}
		/// <summary>
		/// Gets a Weekly instance.
		/// </summary>
		public static Period Weekly {
			get { return AllItems[1]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Weekly member.
		/// </summary>
		public bool IsWeekly {
			get { return (this.Value == AllItems[1].Value); }
		}
		/// <summary>
		/// Gets a Monthly instance.
		/// </summary>
		public static Period Monthly {
			get { return AllItems[2]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Monthly member.
		/// </summary>
		public bool IsMonthly {
			get { return (this.Value == AllItems[2].Value); }
		}
		/// <summary>
		/// Gets a Quarterly instance.
		/// </summary>
		public static Period Quarterly {
			get { return AllItems[3]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Quarterly member.
		/// </summary>
		public bool IsQuarterly {
			get { return (this.Value == AllItems[3].Value); }
		}
		#endregion
	}
}
