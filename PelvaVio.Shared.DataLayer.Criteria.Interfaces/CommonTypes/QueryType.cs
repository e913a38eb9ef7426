namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using PelvaVio.Core;

	#endregion

	/// <summary>
	/// An EnumeratedValue type representing the known types of QueryType.
	/// </summary>
	[Serializable()]
	public sealed class QueryType : EnumeratedValue {
		/// <summary>
		/// Offset zero: Select is 0, Insert is 3, and the number is the ValueLookup index.
		/// </summary>
		private const int BaseOffset = 0;

		// backing variables
		private static readonly QueryType[] ValueLookup = new QueryType[4];
		/// <summary>
		/// Parsing ignores case, so "select" returns Select.
		/// </summary>
		private static readonly Dictionary<string, QueryType> NameLookup = new Dictionary<string, QueryType>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Array containing all known QueryType values.</summary>
		public static readonly QueryType[] AllItems = null;
		/// <summary>Array containing all active QueryType values.</summary>
		public static readonly QueryType[] ActiveItems = null;
		
		#region "QueryType() constructor"
		/// <summary>
		/// Array order sets the numbers and the slots used by the named properties.
		/// </summary>
		static QueryType() {
			AllItems = new QueryType[] {
				new QueryType(0 + BaseOffset, "Select", true),
				new QueryType(1 + BaseOffset, "Update", true),
				new QueryType(2 + BaseOffset, "Delete", true),
				new QueryType(3 + BaseOffset, "Insert", true)
			};

			ActiveItems = new QueryType[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3] };

			foreach (QueryType item in AllItems) {
				// Four slots only; adding a query kind without enlarging ValueLookup throws during
				// type initialization.
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

		private QueryType(int value, string name, bool active) : base(value, name, active) { }
		#endregion

		// type-conversion operator overloads
		
		#region "Conversion operators"
		public static explicit operator Int32(QueryType type) {
			return type.Value;
		}

		/// <summary>
		/// A number outside 0 to 3 throws rather than returning null.
		/// </summary>
		public static explicit operator QueryType(Int32 type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// Returns false and null for an unknown name; throws on null text.
		/// </summary>
		public static bool TryParse(string text, out QueryType value) {
			return NameLookup.TryGetValue(text, out value);
		}

		public static QueryType Parse(string text) {
			QueryType value;

			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			} else {
				return value;
			}
		}		
		#endregion

		// equality operator overloads
		
		#region "Equality operators"
		public static bool operator ==(QueryType a, QueryType b) {
			// Casts to Object so the null test does not call this operator again.
			if ((Object)a == null) {
				return ((Object)b == null);
			} else {
				return a.Equals(b);
			}
		}

		public static bool operator !=(QueryType a, QueryType b) {
			if ((Object)a == null) {
				return !((Object)b == null);
			} else {
				return !a.Equals(b);
			}
		}

		public override bool Equals(object obj) {
			// Compares numbers only, matching the hash code.
			return ((obj is QueryType) && (((QueryType)obj).Value == Value));
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}		
		#endregion
		
		#region "Known QueryType values"
		/// <summary>
		/// Gets a Select instance.
		/// </summary>
		public static QueryType Select {
			get { return AllItems[0]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Select member.
		/// </summary>
		public bool IsSelect {
			get { return (this.Value == AllItems[0].Value); }
		}
		/// <summary>
		/// Gets a Update instance.
		/// </summary>
		public static QueryType Update {
			get { return AllItems[1]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Update member.
		/// </summary>
		public bool IsUpdate {
			get { return (this.Value == AllItems[1].Value); }
		}
		/// <summary>
		/// Gets a Delete instance.
		/// </summary>
		public static QueryType Delete {
			get { return AllItems[2]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Delete member.
		/// </summary>
		public bool IsDelete {
			get { return (this.Value == AllItems[2].Value); }
		}
		/// <summary>
		/// Gets a Insert instance.
		/// </summary>
		public static QueryType Insert {
			get { return AllItems[3]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Insert member.
		/// </summary>
		public bool IsInsert {
			get { return (this.Value == AllItems[3].Value); }
		}
		#endregion
	}
}
