/*
 * Defines thirteen account states as singleton instances created in the static constructor, each
 * pairing an integer with a display name. Beyond one-state checks, it groups states into derived
 * conditions: terminal or functional, able to manage billing, and payment accruing. Integer casts
 * and name parsing resolve back to the same shared instances through lookup tables filled from
 * AllItems, and equality compares only the integer value.
 */
using System;

using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	[Serializable]
	public sealed class AccountState : EnumeratedValue {
#region Enum Values

		private const int BaseOffset = 0; 

		public static AccountState Pending { get { return AllItems[0]; } } 
		public bool IsPending { get { return Value == AllItems[0].Value; } }
		public static AccountState Assessing { get { return AllItems[1]; } } 
		public bool IsAssessing { get { return Value == AllItems[1].Value; } }
		public static AccountState Trialing { get { return AllItems[2]; } } 
		public bool IsTrialing { get { return Value == AllItems[2].Value; } }
		public static AccountState Operational { get { return AllItems[3]; } } 
		public bool IsOperational { get { return Value == AllItems[3].Value; } }
		public static AccountState SoftFailure { get { return AllItems[4]; } } 
		public bool IsSoftFailure { get { return Value == AllItems[4].Value; } }
		public static AccountState Delinquent { get { return AllItems[5]; } } 
		public bool IsDelinquent { get { return Value == AllItems[5].Value; } }
		public static AccountState Unpaid { get { return AllItems[6]; } } 
		public bool IsUnpaid { get { return Value == AllItems[6].Value; } }
		public static AccountState Suspended { get { return AllItems[7]; } } 
		public bool IsSuspended { get { return Value == AllItems[7].Value; } }
		public static AccountState Cancelled { get { return AllItems[8]; } } 
		public bool IsCancelled { get { return Value == AllItems[8].Value; } }
		public static AccountState Expired { get { return AllItems[9]; } } 
		public bool IsExpired { get { return Value == AllItems[9].Value; } }
		public static AccountState TrialEnded { get { return AllItems[10]; } } 
		public bool IsTrialEnded { get { return Value == AllItems[10].Value; } }
		public static AccountState Unchanged { get { return AllItems[11]; } } 
		public bool IsUnchanged { get { return Value == AllItems[11].Value; } }
		public static AccountState Terminal { get { return AllItems[12]; } } 
		public bool IsTerminal { get { return Value == AllItems[12].Value; } }

#endregion Enum Values
#region State Groups

		/// <summary>
		/// True only for Trial Ended, Suspended and Cancelled; Expired and Terminal are not part of
		/// this group, so they count as functional.
		/// </summary>
		public bool IsAccountTerminal { get { return IsTrialEnded || IsSuspended || IsCancelled; } }
		public bool IsAccountFunctional { get { return !IsAccountTerminal; } }
		/// <summary>
		/// Works out to every state except Suspended and Cancelled: Trial Ended is terminal but
		/// allowed here, so Trialing gives true, Trial Ended gives true, and Suspended gives false.
		/// </summary>
		public bool CanManageBill { get { return IsTrialEnded || IsAccountFunctional; } }
		/// <summary>
		/// Suspended is both terminal and accruing, so an account can stop being functional while
		/// payment still accrues.
		/// </summary>
		public bool IsPaymentAccruing { get { return IsOperational || IsDelinquent || IsUnpaid || IsSuspended; } }

#endregion
#region Lookup Tables and constructors

		/// <summary>
		/// Sized to the thirteen values and indexed by value, which works only while BaseOffset
		/// stays zero and the values run 0 to 12 without gaps.
		/// </summary>
		private static readonly AccountState[] ValueLookup = new AccountState[13];
		private static readonly Dictionary<string, AccountState> NameLookup = new Dictionary<string, AccountState>(StringComparer.OrdinalIgnoreCase);
		public static readonly AccountState[] AllItems = null;
		public static readonly AccountState[] ActiveItems = null;

		private AccountState(int value, string name, bool active) : base(value, name, active) {
		}

		/// <summary>
		/// Runs once before first use of the type; the lookup fields are already built by their
		/// initializers, and a repeated display name would make NameLookup.Add throw during type
		/// initialization.
		/// </summary>
		static AccountState() {
			AllItems = new AccountState[13] {
				new AccountState(0+BaseOffset, "Pending", true),
				new AccountState(1+BaseOffset, "Assessing", true),
				new AccountState(2+BaseOffset, "Trialing", true),
				new AccountState(3+BaseOffset, "Operational", true),
				new AccountState(4+BaseOffset, "Soft Failure", true),
				new AccountState(5+BaseOffset, "Delinquent", true),
				new AccountState(6+BaseOffset, "Unpaid", true),
				new AccountState(7+BaseOffset, "Suspended", true),
				new AccountState(8+BaseOffset, "Cancelled", true),
				new AccountState(9+BaseOffset, "Expired", true),
				new AccountState(10+BaseOffset, "Trial Ended", true),
				new AccountState(11+BaseOffset, "Unchanged", true),
				new AccountState(12+BaseOffset, "Terminal", true)
			};


			ActiveItems = new AccountState[13] {     AllItems[0],		
				AllItems[1],		
				AllItems[2],		
				AllItems[3],		
				AllItems[4],		
				AllItems[5],		
				AllItems[6],		
				AllItems[7],		
				AllItems[8],		
				AllItems[9],		
				AllItems[10],		
				AllItems[11],		
				AllItems[12]		
			};

			foreach (AccountState item in AllItems) {
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

#endregion
#region Type Conversion

		public static explicit operator int(AccountState type) {
			return type.Value;
		}

		/// <summary>
		/// An integer outside 0 to 12 throws IndexOutOfRangeException, since the array is indexed
		/// with no range check.
		/// </summary>
		public static explicit operator AccountState(int type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// Matches display names ignoring case, so "trial ended" parses but "TrialEnded" does not;
		/// null text throws from the dictionary.
		/// </summary>
		public static bool TryParse(string text, out AccountState value) {
			return NameLookup.TryGetValue(text, out value);
		}
		
		/// <summary>
		/// Throws a bare ArgumentException for unknown names, for callers that treat a bad name as
		/// an error rather than testing a result.
		/// </summary>
		public static AccountState Parse(string text) {
			AccountState value;
			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			}
			return value;
		}

#endregion
#region Equality

		public static bool operator ==(AccountState a, AccountState b) {
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
				return true;

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
				return false;

			return a.Equals(b);
		}

		public static bool operator !=(AccountState a, AccountState b) {
			// If both are null, or both are same instance, return false.
			if (System.Object.ReferenceEquals(a, b))
				return false;

			// If one is null, but not both, return true.
			if (((object)a == null) || ((object)b == null))
				return true;

			return !a.Equals(b);
		}

		/// <summary>
		/// Any object that is not an AccountState, including null, is unequal; otherwise only the
		/// integer value is compared, so hash codes agree with equality.
		/// </summary>
		public override bool Equals(object obj) {
			if (!(obj is AccountState))
				return false;
			return ((AccountState)obj).Value == Value;
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}
#endregion
	}
}
