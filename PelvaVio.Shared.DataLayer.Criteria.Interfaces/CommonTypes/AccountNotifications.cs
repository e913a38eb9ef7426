/*
 * Defines seven notification flags, each built from FlagSet.GetMask of its position in List, and a
 * set type that holds any combination of them. The set is sized by List's length and turns a
 * position back into a flag through GetFlagFromPosition, so a flag's index in List and its mask
 * position must stay in step. Sets can be built from flags or a raw integer, cloned through the
 * copy constructor, or parsed from hexadecimal text.
 */
using System;
using PelvaVio.Core.Utils;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	[Serializable]
	public class AccountNotifications : FlagValue<AccountNotifications> {
		private AccountNotifications(uint value, string symbol)
			: base(value, symbol) {
		}

		/// <summary>
		/// Order matters: the named properties below and GetFlagFromPosition both index this array,
		/// and its length fixes the set's size.
		/// </summary>
		public static AccountNotifications[] List = new AccountNotifications[] 
		{
			new AccountNotifications( FlagSet.GetMask(0), "Credit Card Expiring"),
			new AccountNotifications( FlagSet.GetMask(1), "Credit Card Expiring"),
			new AccountNotifications( FlagSet.GetMask(2), "Annual Billing Renewal"),
			new AccountNotifications( FlagSet.GetMask(3), "Trial Ending Email"),
			new AccountNotifications( FlagSet.GetMask(4), "Trial Ending Email"),
			new AccountNotifications( FlagSet.GetMask(5), "Trial Ending Email"),
			new AccountNotifications( FlagSet.GetMask(6), "Trial Ending Email")
		};

		public static AccountNotifications CreditCardWillExpire1 { get { return List[0]; } }
		public static AccountNotifications CreditCardWillExpire2 { get { return List[1]; } }

		public static AccountNotifications AnnualBillingRenewal { get { return List[2]; } }

		public static AccountNotifications TrialEnding1 { get { return List[3]; } }
		public static AccountNotifications TrialEnding2 { get { return List[4]; } }
		public static AccountNotifications TrialEnding3 { get { return List[5]; } }
		public static AccountNotifications TrialEnding4 { get { return List[6]; } }

		/// <summary>
		/// Each call builds a new array, so callers may change it without affecting the shared
		/// flags.
		/// </summary>
		public static AccountNotifications[] CreditCardWillExpire { get { return new AccountNotifications[] { CreditCardWillExpire1, CreditCardWillExpire2 }; }  }
		public static AccountNotifications[] TrialEnding { get { return new AccountNotifications[] { TrialEnding1, TrialEnding2, TrialEnding3, TrialEnding4 }; } }
	}

	[Serializable]
	public class AccountNotificationsSet : FlagSet<AccountNotifications>, IClone<AccountNotificationsSet> {
		public AccountNotificationsSet() : base(AccountNotifications.List.Length) { }
		public AccountNotificationsSet(AccountNotificationsSet rhs) : base(rhs) { }
		public AccountNotificationsSet(params AccountNotifications[] values)
			: this() {
			Add(values);
		}

		public AccountNotificationsSet(System.Collections.Generic.IEnumerable<AccountNotifications> values)
			: this() {
			Add(values);
		}

		public AccountNotificationsSet(uint value) : base(AccountNotifications.List.Length, value) { }

		protected override AccountNotifications GetFlagFromPosition(int i) {
			return AccountNotifications.List[i];
		}

		/// <summary>
		/// Drops the first two characters and parses the rest as hexadecimal, so "0x05" gives 5;
		/// text shorter than two characters or with non-hex digits throws.
		/// </summary>
		public static AccountNotificationsSet FromString(string text) {
			uint value = uint.Parse(text.Substring(2),
				System.Globalization.NumberStyles.HexNumber);
			return new AccountNotificationsSet(value);
		}

		public AccountNotificationsSet Clone() {
			return new AccountNotificationsSet(this);
		}

		public AccountNotifications[] AsArray() {
			var tmp = new System.Collections.Generic.List<AccountNotifications>();
			tmp.AddRange(Values);
			return tmp.ToArray();
		}
	}
}
