/*
 * Defines a closed set of four account activation values as singleton instances created once in
 * the static constructor, each pairing an integer with a display name. Static properties return
 * the shared instances, and integer casts and name parsing map back to those same objects through
 * two lookup tables filled from AllItems. Equality and hashing compare only the integer value, so
 * a cast result equals the matching named property.
 */
using System;

using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	[Serializable]
	public sealed class AccountActivation : EnumeratedValue {
#region Enum Values

		/// <summary>
		/// Added to every value; ValueLookup is sized by count and indexed by value, so any offset
		/// other than zero would make the fill loop index past the array.
		/// </summary>
		private const int BaseOffset = 0; 

		public static AccountActivation PendingSignUp { get { return AllItems[0]; } } 
		public bool IsPendingSignUp { get { return Value == AllItems[0].Value; } }
		public static AccountActivation Activated { get { return AllItems[1]; } } 
		public bool IsActivated { get { return Value == AllItems[1].Value; } }
		public static AccountActivation PendingAdd { get { return AllItems[2]; } } 
		public bool IsPendingAdd { get { return Value == AllItems[2].Value; } }
		public static AccountActivation OneTimeUse { get { return AllItems[3]; } } 
		public bool IsOneTimeUse { get { return Value == AllItems[3].Value; } }

#endregion Enum Values
#region Lookup Tables and constructors

		private static readonly AccountActivation[] ValueLookup = new AccountActivation[4];
		private static readonly Dictionary<string, AccountActivation> NameLookup = new Dictionary<string, AccountActivation>(StringComparer.OrdinalIgnoreCase);
		public static readonly AccountActivation[] AllItems = null;
		public static readonly AccountActivation[] ActiveItems = null;

		private AccountActivation(int value, string name, bool active) : base(value, name, active) {
		}

		/// <summary>
		/// Static field initializers run before this body, so ValueLookup and NameLookup already
		/// exist when the loop fills them; a display name repeated case-insensitively would make
		/// NameLookup.Add throw and fail type initialization.
		/// </summary>
		static AccountActivation() {
			AllItems = new AccountActivation[4] {
				new AccountActivation(0+BaseOffset, "Pending Sign Up", true),
				new AccountActivation(1+BaseOffset, "Activated", true),
				new AccountActivation(2+BaseOffset, "Invited Not Activated", true),
				new AccountActivation(3+BaseOffset, "Email Not Verified", true)
			};


			ActiveItems = new AccountActivation[4] {     AllItems[0],		
				AllItems[1],		
				AllItems[2],		
				AllItems[3]		
			};

			foreach (AccountActivation item in AllItems) {
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

#endregion
#region Type Conversion

		public static explicit operator int(AccountActivation type) {
			return type.Value;
		}

		/// <summary>
		/// Indexes ValueLookup directly, so an integer outside 0 to 3 throws
		/// IndexOutOfRangeException rather than returning null.
		/// </summary>
		public static explicit operator AccountActivation(int type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// Matches display names, not property names, ignoring case: "invited not activated" yields
		/// PendingAdd, while "PendingAdd" returns false; null text throws from the dictionary.
		/// </summary>
		public static bool TryParse(string text, out AccountActivation value) {
			return NameLookup.TryGetValue(text, out value);
		}
		
		public static AccountActivation Parse(string text) {
			AccountActivation value;
			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			}
			return value;
		}

#endregion
#region Equality

		public static bool operator ==(AccountActivation a, AccountActivation b) {
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
				return true;

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
				return false;

			return a.Equals(b);
		}

		public static bool operator !=(AccountActivation a, AccountActivation b) {
			// If both are null, or both are same instance, return false.
			if (System.Object.ReferenceEquals(a, b))
				return false;

			// If one is null, but not both, return true.
			if (((object)a == null) || ((object)b == null))
				return true;

			return !a.Equals(b);
		}

		public override bool Equals(object obj) {
			if (!(obj is AccountActivation))
				return false;
			return ((AccountActivation)obj).Value == Value;
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}
#endregion
	}
}
