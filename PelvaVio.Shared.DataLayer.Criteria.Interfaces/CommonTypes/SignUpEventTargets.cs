namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using PelvaVio.Core;

	#endregion

	/// <summary>
	/// An EnumeratedValue type representing the known types of SignUpEventTargets.
	/// </summary>
	[Serializable()]
	public sealed class SignUpEventTargets : EnumeratedValue {
		/// <summary>
		/// Zero offset: the submit button is 0 and the confirmation step button is 9, each number
		/// its ValueLookup slot.
		/// </summary>
		private const int BaseOffset = 0;

		// backing variables
		private static readonly SignUpEventTargets[] ValueLookup = new SignUpEventTargets[10];
		/// <summary>
		/// Names are whole control identifiers matched ignoring case, so an identifier in any case
		/// finds its value; identifiers must not collide ignoring case.
		/// </summary>
		private static readonly Dictionary<string, SignUpEventTargets> NameLookup = new Dictionary<string, SignUpEventTargets>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Array containing all known SignUpEventTargets values.</summary>
		public static readonly SignUpEventTargets[] AllItems = null;
		/// <summary>Array containing all active SignUpEventTargets values.</summary>
		public static readonly SignUpEventTargets[] ActiveItems = null;
		
		#region "SignUpEventTargets() constructor"
		/// <summary>
		/// Each name is kept exactly as written, including the "SingUp" spelling, because parsing
		/// looks up by this text; changing the spelling would stop the old text from matching.
		/// </summary>
		static SignUpEventTargets() {
			AllItems = new SignUpEventTargets[] {
				new SignUpEventTargets(0 + BaseOffset, "ctl00__mainContent__SignUpActionButtons__BtnSignUpSubmitAction", true),
				new SignUpEventTargets(1 + BaseOffset, "ctl00__mainContent__PlanSelection__RadioFreePlan", true),
				new SignUpEventTargets(2 + BaseOffset, "ctl00__mainContent__AffiliateReferral__BtnSignUpApplyReferral", true),
				new SignUpEventTargets(3 + BaseOffset, "ctl00__mainContent__SignUpActionButtons__CancelLinkButton", true),
				new SignUpEventTargets(4 + BaseOffset, "ctl00__mainContent__SignUpActionButtons__BtnSignUpBack", true),
				new SignUpEventTargets(5 + BaseOffset, "NONESTATE", true),
				new SignUpEventTargets(6 + BaseOffset, "ctl00__SignIn__SignInButton", true),
				new SignUpEventTargets(7 + BaseOffset, "ctl00__SingUpStepIndicator__btnUserInfoState", true),
				new SignUpEventTargets(8 + BaseOffset, "ctl00__SingUpStepIndicator__btnAccountInformation", true),
				new SignUpEventTargets(9 + BaseOffset, "ctl00__SingUpStepIndicator__btnConfirmation", true)
			};

			// All ten targets are active, listed in the same order as AllItems.
			ActiveItems = new SignUpEventTargets[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[4], AllItems[5], AllItems[6], AllItems[7], AllItems[8], AllItems[9] };

			foreach (SignUpEventTargets item in AllItems) {
				// ValueLookup has ten slots; an eleventh target needs it enlarged or this throws
				// during type initialization.
				ValueLookup[item.Value] = item;
				// A duplicate identifier throws from Add and fails the type on first use.
				NameLookup.Add(item.Name, item);
			}
		}

		private SignUpEventTargets(int value, string name, bool active) : base(value, name, active) { }
		#endregion

		// type-conversion operator overloads
		
		#region "Conversion operators"
		public static explicit operator Int32(SignUpEventTargets type) {
			return type.Value;
		}

		/// <summary>
		/// Only 0 to 9 convert; any other number throws IndexOutOfRangeException.
		/// </summary>
		public static explicit operator SignUpEventTargets(Int32 type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// Returns false and a null value when the text matches no known identifier, so callers can
		/// fall back; null text throws ArgumentNullException.
		/// </summary>
		public static bool TryParse(string text, out SignUpEventTargets value) {
			return NameLookup.TryGetValue(text, out value);
		}

		/// <summary>
		/// Throws ArgumentException with no message for text that is not one of the ten
		/// identifiers.
		/// </summary>
		public static SignUpEventTargets Parse(string text) {
			SignUpEventTargets value;

			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			} else {
				return value;
			}
		}		
		#endregion

		// equality operator overloads
		
		#region "Equality operators"
		public static bool operator ==(SignUpEventTargets a, SignUpEventTargets b) {
			// Casting to Object compares references and avoids recursion into this operator.
			if ((Object)a == null) {
				return ((Object)b == null);
			} else {
				return a.Equals(b);
			}
		}

		public static bool operator !=(SignUpEventTargets a, SignUpEventTargets b) {
			if ((Object)a == null) {
				return !((Object)b == null);
			} else {
				return !a.Equals(b);
			}
		}

		public override bool Equals(object obj) {
			// Equal whenever the numbers match, regardless of which property produced the
			// instance.
			return ((obj is SignUpEventTargets) && (((SignUpEventTargets)obj).Value == Value));
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}		
		#endregion
		
		#region "Known SignUpEventTargets values"
		/// <summary>
		/// Gets a ctl00__mainContent__SignUpActionButtons__BtnSignUpSubmitAction instance.
		/// </summary>
		public static SignUpEventTargets ctl00__mainContent__SignUpActionButtons__BtnSignUpSubmitAction {
			get { return AllItems[0]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the ctl00__mainContent__SignUpActionButtons__BtnSignUpSubmitAction member.
		/// </summary>
		public bool Isctl00__mainContent__SignUpActionButtons__BtnSignUpSubmitAction {
			get { return (this.Value == AllItems[0].Value); }
		}
		/// <summary>
		/// Gets a ctl00__mainContent__PlanSelection__RadioFreePlan instance.
		/// </summary>
		public static SignUpEventTargets ctl00__mainContent__PlanSelection__RadioFreePlan {
			get { return AllItems[1]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the ctl00__mainContent__PlanSelection__RadioFreePlan member.
		/// </summary>
		public bool Isctl00__mainContent__PlanSelection__RadioFreePlan {
			get { return (this.Value == AllItems[1].Value); }
		}
		/// <summary>
		/// Gets a ctl00__mainContent__AffiliateReferral__BtnSignUpApplyReferral instance.
		/// </summary>
		public static SignUpEventTargets ctl00__mainContent__AffiliateReferral__BtnSignUpApplyReferral {
			get { return AllItems[2]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the ctl00__mainContent__AffiliateReferral__BtnSignUpApplyReferral member.
		/// </summary>
		public bool Isctl00__mainContent__AffiliateReferral__BtnSignUpApplyReferral {
			get { return (this.Value == AllItems[2].Value); }
		}
		/// <summary>
		/// Gets a ctl00__mainContent__SignUpActionButtons__CancelLinkButton instance.
		/// </summary>
		public static SignUpEventTargets ctl00__mainContent__SignUpActionButtons__CancelLinkButton {
			get { return AllItems[3]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the ctl00__mainContent__SignUpActionButtons__CancelLinkButton member.
		/// </summary>
		public bool Isctl00__mainContent__SignUpActionButtons__CancelLinkButton {
			get { return (this.Value == AllItems[3].Value); }
		}
		/// <summary>
		/// Gets a ctl00__mainContent__SignUpActionButtons__BtnSignUpBack instance.
		/// </summary>
		public static SignUpEventTargets ctl00__mainContent__SignUpActionButtons__BtnSignUpBack {
			get { return AllItems[4]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the ctl00__mainContent__SignUpActionButtons__BtnSignUpBack member.
		/// </summary>
		public bool Isctl00__mainContent__SignUpActionButtons__BtnSignUpBack {
			get { return (this.Value == AllItems[4].Value); }
		}
		/// <summary>
		/// Gets a NONESTATE instance.
		/// </summary>
		public static SignUpEventTargets NONESTATE {
			// NONESTATE, numbered 5, is a plain name rather than a control identifier like the
			// others.
			get { return AllItems[5]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the NONESTATE member.
		/// </summary>
		public bool IsNONESTATE {
			get { return (this.Value == AllItems[5].Value); }
		}
		/// <summary>
		/// Gets a ctl00__SignIn__SignInButton instance.
		/// </summary>
		public static SignUpEventTargets ctl00__SignIn__SignInButton {
			get { return AllItems[6]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the ctl00__SignIn__SignInButton member.
		/// </summary>
		public bool Isctl00__SignIn__SignInButton {
			get { return (this.Value == AllItems[6].Value); }
		}
		/// <summary>
		/// Gets a ctl00__SingUpStepIndicator__btnUserInfoState instance.
		/// </summary>
		public static SignUpEventTargets ctl00__SingUpStepIndicator__btnUserInfoState {
			get { return AllItems[7]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the ctl00__SingUpStepIndicator__btnUserInfoState member.
		/// </summary>
		public bool Isctl00__SingUpStepIndicator__btnUserInfoState {
			get { return (this.Value == AllItems[7].Value); }
		}
		/// <summary>
		/// Gets a ctl00__SingUpStepIndicator__btnAccountInformation instance.
		/// </summary>
		public static SignUpEventTargets ctl00__SingUpStepIndicator__btnAccountInformation {
			get { return AllItems[8]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the ctl00__SingUpStepIndicator__btnAccountInformation member.
		/// </summary>
		public bool Isctl00__SingUpStepIndicator__btnAccountInformation {
			get { return (this.Value == AllItems[8].Value); }
		}
		/// <summary>
		/// Gets a ctl00__SingUpStepIndicator__btnConfirmation instance.
		/// </summary>
		public static SignUpEventTargets ctl00__SingUpStepIndicator__btnConfirmation {
			get { return AllItems[9]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the ctl00__SingUpStepIndicator__btnConfirmation member.
		/// </summary>
		public bool Isctl00__SingUpStepIndicator__btnConfirmation {
			get { return (this.Value == AllItems[9].Value); }
		}
		#endregion
	}
}
