/*
 * Defines three states, Lock, Committed and Error, as singleton instances built once in the static
 * constructor, each with an integer value and display name. Named properties read AllItems by
 * position, and integer casts and parsing return the same instances through lookup tables filled
 * from AllItems. Equality and hashing compare only the integer value.
 */
using System;

using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	[Serializable]
	public sealed class ApplyChangesState : EnumeratedValue {
#region Enum Values

		private const int BaseOffset = 0; 

		public static ApplyChangesState Lock { get { return AllItems[0]; } } 
		public bool IsLock { get { return Value == AllItems[0].Value; } }
		public static ApplyChangesState Committed { get { return AllItems[1]; } } 
		public bool IsCommitted { get { return Value == AllItems[1].Value; } }
		public static ApplyChangesState Error { get { return AllItems[2]; } } 
		public bool IsError { get { return Value == AllItems[2].Value; } }

#endregion Enum Values
#region Lookup Tables and constructors

		private static readonly ApplyChangesState[] ValueLookup = new ApplyChangesState[3];
		private static readonly Dictionary<string, ApplyChangesState> NameLookup = new Dictionary<string, ApplyChangesState>(StringComparer.OrdinalIgnoreCase);
		public static readonly ApplyChangesState[] AllItems = null;
		public static readonly ApplyChangesState[] ActiveItems = null;

		private ApplyChangesState(int value, string name, bool active) : base(value, name, active) {
		}

		/// <summary>
		/// Static field initializers run before this body, so both lookups exist when the loop
		/// fills them; adding a fourth value means growing ValueLookup and both arrays to match.
		/// </summary>
		static ApplyChangesState() {
			AllItems = new ApplyChangesState[3] {
				new ApplyChangesState(0+BaseOffset, "Lock", true),
				new ApplyChangesState(1+BaseOffset, "Committed", true),
				new ApplyChangesState(2+BaseOffset, "Error", true)
			};


			ActiveItems = new ApplyChangesState[3] {     AllItems[0],		
				AllItems[1],		
				AllItems[2]		
			};

			foreach (ApplyChangesState item in AllItems) {
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

#endregion
#region Type Conversion

		public static explicit operator int(ApplyChangesState type) {
			return type.Value;
		}

		/// <summary>
		/// Integers 0 to 2 map to Lock, Committed and Error; anything else throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static explicit operator ApplyChangesState(int type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// Case-insensitive match on display names, so "committed" and "COMMITTED" both yield
		/// Committed; null text throws from the dictionary.
		/// </summary>
		public static bool TryParse(string text, out ApplyChangesState value) {
			return NameLookup.TryGetValue(text, out value);
		}
		
		/// <summary>
		/// Unlike TryParse, an unknown name raises ArgumentException with no message.
		/// </summary>
		public static ApplyChangesState Parse(string text) {
			ApplyChangesState value;
			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			}
			return value;
		}

#endregion
#region Equality

		public static bool operator ==(ApplyChangesState a, ApplyChangesState b) {
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
				return true;

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
				return false;

			return a.Equals(b);
		}

		public static bool operator !=(ApplyChangesState a, ApplyChangesState b) {
			// If both are null, or both are same instance, return false.
			if (System.Object.ReferenceEquals(a, b))
				return false;

			// If one is null, but not both, return true.
			if (((object)a == null) || ((object)b == null))
				return true;

			return !a.Equals(b);
		}

		/// <summary>
		/// Returns false for null and other types before comparing integer values.
		/// </summary>
		public override bool Equals(object obj) {
			if (!(obj is ApplyChangesState))
				return false;
			return ((ApplyChangesState)obj).Value == Value;
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}
#endregion
	}
}
