namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using PelvaVio.Core;

	#endregion

	/// <summary>
	/// An EnumeratedValue type representing the known types of SignUpStateId.
	/// </summary>
	[Serializable()]
	public sealed class SignUpStateId : EnumeratedValue {
		// backing variables
		private static readonly Dictionary<int, SignUpStateId> ValueLookup = new Dictionary<int, SignUpStateId>();
		/// <summary>
		/// Case-insensitive, so "freeplanstate" parses to FreePlanState.
		/// </summary>
		private static readonly Dictionary<string, SignUpStateId> NameLookup = new Dictionary<string, SignUpStateId>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Array containing all known SignUpStateId values.</summary>
		public static readonly SignUpStateId[] AllItems = null;
		/// <summary>Array containing all active SignUpStateId values.</summary>
		public static readonly SignUpStateId[] ActiveItems = null;
		
		#region "SignUpStateId() constructor"
		/// <summary>
		/// Numbers skip 5 and 6, jumping from 4 to 7, which is why ValueLookup is a dictionary.
		/// </summary>
		static SignUpStateId() {
			AllItems = new SignUpStateId[] {
				new SignUpStateId(0, "AccountInfoState", true),
				new SignUpStateId(1, "UserInfoState", true),
				new SignUpStateId(2, "PaidPlanState", true),
				new SignUpStateId(3, "FreePlanState", true),
				new SignUpStateId(4, "AffiliateConfirmationState", true),
				new SignUpStateId(7, "AccountVersion3State", true)
			};

			// All six states are active.
			ActiveItems = new SignUpStateId[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[4], AllItems[5] };

			foreach (SignUpStateId item in AllItems) {
				// Keyed by number, so the gap costs nothing; a repeated number would overwrite
				// silently.
				ValueLookup[item.Value] = item;
				// A repeated name throws from Add and fails type initialization.
				NameLookup.Add(item.Name, item);
			}
		}

		private SignUpStateId(int value, string name, bool active) : base(value, name, active) { }
		#endregion

		// type-conversion operator overloads
		
		#region "Conversion operators"
		public static explicit operator Int32(SignUpStateId type) {
			return type.Value;
		}

		/// <summary>
		/// 5, 6 and any other unlisted number throw KeyNotFoundException.
		/// </summary>
		public static explicit operator SignUpStateId(Int32 type) {
			// AccountVersion3State is number 7 but AllItems index 5, so the number is not a
			// position in AllItems.
			return ValueLookup[type];
		}

		/// <summary>
		/// Returns false and null for unknown names; null text throws.
		/// </summary>
		public static bool TryParse(string text, out SignUpStateId value) {
			return NameLookup.TryGetValue(text, out value);
		}

		public static SignUpStateId Parse(string text) {
			SignUpStateId value;

			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			} else {
				return value;
			}
		}		
		#endregion

		// equality operator overloads
		
		#region "Equality operators"
		public static bool operator ==(SignUpStateId a, SignUpStateId b) {
			// The Object casts stop the null test from calling this operator recursively.
			if ((Object)a == null) {
				return ((Object)b == null);
			} else {
				return a.Equals(b);
			}
		}

		public static bool operator !=(SignUpStateId a, SignUpStateId b) {
			if ((Object)a == null) {
				return !((Object)b == null);
			} else {
				return !a.Equals(b);
			}
		}

		public override bool Equals(object obj) {
			// Equality compares numbers only, consistent with GetHashCode.
			return ((obj is SignUpStateId) && (((SignUpStateId)obj).Value == Value));
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}		
		#endregion
		
		#region "Known SignUpStateId values"
		/// <summary>
		/// Gets a AccountInfoState instance.
		/// </summary>
		public static SignUpStateId AccountInfoState {
			get { return AllItems[0]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the AccountInfoState member.
		/// </summary>
		public bool IsAccountInfoState {
			get { return (this.Value == AllItems[0].Value); }
		}
		/// <summary>
		/// Gets a UserInfoState instance.
		/// </summary>
		public static SignUpStateId UserInfoState {
			get { return AllItems[1]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the UserInfoState member.
		/// </summary>
		public bool IsUserInfoState {
			get { return (this.Value == AllItems[1].Value); }
		}
		/// <summary>
		/// Gets a PaidPlanState instance.
		/// </summary>
		public static SignUpStateId PaidPlanState {
			get { return AllItems[2]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the PaidPlanState member.
		/// </summary>
		public bool IsPaidPlanState {
			get { return (this.Value == AllItems[2].Value); }
		}
		/// <summary>
		/// Gets a FreePlanState instance.
		/// </summary>
		public static SignUpStateId FreePlanState {
			get { return AllItems[3]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the FreePlanState member.
		/// </summary>
		public bool IsFreePlanState {
			get { return (this.Value == AllItems[3].Value); }
		}
		/// <summary>
		/// Gets a AffiliateConfirmationState instance.
		/// </summary>
		public static SignUpStateId AffiliateConfirmationState {
			get { return AllItems[4]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the AffiliateConfirmationState member.
		/// </summary>
		public bool IsAffiliateConfirmationState {
			get { return (this.Value == AllItems[4].Value); }
		}
		/// <summary>
		/// Gets a AccountVersion3State instance.
		/// </summary>
		public static SignUpStateId AccountVersion3State {
			// Index 5 in AllItems holds the value numbered 7, not 5.
			get { return AllItems[5]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the AccountVersion3State member.
		/// </summary>
		public bool IsAccountVersion3State {
			get { return (this.Value == AllItems[5].Value); }
		}
		#endregion
	}
}
