/*
 * Defines three audit kinds as singleton instances built once in the static constructor, each
 * pairing an integer with a display name. Static properties and Is checks read AllItems by
 * position, while integer casts and parsing resolve through lookup tables filled from AllItems, so
 * each value has one shared instance. Equality and hashing depend only on the integer value.
 */
using System;

using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	[Serializable]
	public sealed class AuditType : EnumeratedValue {
#region Enum Values

		private const int BaseOffset = 0; 

		public static AuditType Authenticate { get { return AllItems[0]; } } 
		public bool IsAuthenticate { get { return Value == AllItems[0].Value; } }
		public static AuditType Authorize { get { return AllItems[1]; } } 
		public bool IsAuthorize { get { return Value == AllItems[1].Value; } }
		public static AuditType UnknownUser { get { return AllItems[2]; } } 
		public bool IsUnknownUser { get { return Value == AllItems[2].Value; } }

#endregion Enum Values
#region Lookup Tables and constructors

		private static readonly AuditType[] ValueLookup = new AuditType[3];
		private static readonly Dictionary<string, AuditType> NameLookup = new Dictionary<string, AuditType>(StringComparer.OrdinalIgnoreCase);
		public static readonly AuditType[] AllItems = null;
		public static readonly AuditType[] ActiveItems = null;

		private AuditType(int value, string name, bool active) : base(value, name, active) {
		}

		/// <summary>
		/// Every value is created active, so ActiveItems repeats AllItems; a repeated display name
		/// would make NameLookup.Add throw and fail type initialization.
		/// </summary>
		static AuditType() {
			AllItems = new AuditType[3] {
				new AuditType(0+BaseOffset, "Authenticate", true),
				new AuditType(1+BaseOffset, "Authorize", true),
				new AuditType(2+BaseOffset, "UnknownUser", true)
			};


			ActiveItems = new AuditType[3] {     AllItems[0],		
				AllItems[1],		
				AllItems[2]		
			};

			foreach (AuditType item in AllItems) {
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

#endregion
#region Type Conversion

		public static explicit operator int(AuditType type) {
			return type.Value;
		}

		/// <summary>
		/// (AuditType)1 returns Authorize; values outside 0 to 2 throw IndexOutOfRangeException.
		/// </summary>
		public static explicit operator AuditType(int type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// Display names match property names here, compared ignoring case, so "unknownuser" yields
		/// UnknownUser; null text throws.
		/// </summary>
		public static bool TryParse(string text, out AuditType value) {
			return NameLookup.TryGetValue(text, out value);
		}
		
		public static AuditType Parse(string text) {
			AuditType value;
			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			}
			return value;
		}

#endregion
#region Equality

		/// <summary>
		/// Both null or the same instance compare equal; one null compares unequal; otherwise the
		/// integer values decide.
		/// </summary>
		public static bool operator ==(AuditType a, AuditType b) {
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
				return true;

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
				return false;

			return a.Equals(b);
		}

		public static bool operator !=(AuditType a, AuditType b) {
			// If both are null, or both are same instance, return false.
			if (System.Object.ReferenceEquals(a, b))
				return false;

			// If one is null, but not both, return true.
			if (((object)a == null) || ((object)b == null))
				return true;

			return !a.Equals(b);
		}

		public override bool Equals(object obj) {
			if (!(obj is AuditType))
				return false;
			return ((AuditType)obj).Value == Value;
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}
#endregion
	}
}
