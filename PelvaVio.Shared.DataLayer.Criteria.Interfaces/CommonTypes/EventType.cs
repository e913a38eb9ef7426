namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using PelvaVio.Core;

	#endregion

	/// <summary>
	/// An EnumeratedValue type representing the known types of EventType.
	/// </summary>
	[Serializable()]
	public sealed class EventType : EnumeratedValue {
		/// <summary>
		/// Each value equals its array slot plus BaseOffset; with zero here, Upgrade is 0 and
		/// AutoAddBonusPack is 3, so the number doubles as the index into ValueLookup.
		/// </summary>
		private const int BaseOffset = 0;

		// backing variables
		private static readonly EventType[] ValueLookup = new EventType[4];
		/// <summary>
		/// Name lookup ignores case, so "upgrade" and "UPGRADE" both parse to Upgrade; two names
		/// differing only by case would make the static constructor throw.
		/// </summary>
		private static readonly Dictionary<string, EventType> NameLookup = new Dictionary<string, EventType>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Array containing all known EventType values.</summary>
		public static readonly EventType[] AllItems = null;
		/// <summary>Array containing all active EventType values.</summary>
		public static readonly EventType[] ActiveItems = null;
		
		#region "EventType() constructor"
		/// <summary>
		/// Builds every instance once, so each named property hands out the same shared object on
		/// every call.
		/// </summary>
		static EventType() {
			AllItems = new EventType[] {
				new EventType(0 + BaseOffset, "Upgrade", true),
				new EventType(1 + BaseOffset, "AddBonusPack", true),
				new EventType(2 + BaseOffset, "RemoveBonusPack", true),
				new EventType(3 + BaseOffset, "AutoAddBonusPack", true)
			};

			// Lists the same instances as AllItems; a value left out here is still known but no
			// longer active.
			ActiveItems = new EventType[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3] };

			foreach (EventType item in AllItems) {
				// ValueLookup has exactly four slots, so a new value at 4 or above needs the array
				// grown or this line throws during type initialization.
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

		private EventType(int value, string name, bool active) : base(value, name, active) { }
		#endregion

		// type-conversion operator overloads
		
		#region "Conversion operators"
		public static explicit operator Int32(EventType type) {
			return type.Value;
		}

		/// <summary>
		/// A number outside 0 to 3 throws IndexOutOfRangeException rather than returning null.
		/// </summary>
		public static explicit operator EventType(Int32 type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// A null text makes the dictionary throw ArgumentNullException; an unknown name returns
		/// false with value left null.
		/// </summary>
		public static bool TryParse(string text, out EventType value) {
			return NameLookup.TryGetValue(text, out value);
		}

		public static EventType Parse(string text) {
			EventType value;

			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			} else {
				return value;
			}
		}		
		#endregion

		// equality operator overloads
		
		#region "Equality operators"
		public static bool operator ==(EventType a, EventType b) {
			// The casts to Object stop this from calling the overloaded operator again and
			// recursing forever.
			if ((Object)a == null) {
				return ((Object)b == null);
			} else {
				return a.Equals(b);
			}
		}

		public static bool operator !=(EventType a, EventType b) {
			if ((Object)a == null) {
				return !((Object)b == null);
			} else {
				return !a.Equals(b);
			}
		}

		public override bool Equals(object obj) {
			// Equality is by number only, so any two instances holding the same Value compare
			// equal.
			return ((obj is EventType) && (((EventType)obj).Value == Value));
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}		
		#endregion
		
		#region "Known EventType values"
		/// <summary>
		/// Gets a Upgrade instance.
		/// </summary>
		public static EventType Upgrade {
			get { return AllItems[0]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Upgrade member.
		/// </summary>
		public bool IsUpgrade {
			get { return (this.Value == AllItems[0].Value); }
		}
		/// <summary>
		/// Gets a AddBonusPack instance.
		/// </summary>
		public static EventType AddBonusPack {
			get { return AllItems[1]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the AddBonusPack member.
		/// </summary>
		public bool IsAddBonusPack {
			get { return (this.Value == AllItems[1].Value); }
		}
		/// <summary>
		/// Gets a RemoveBonusPack instance.
		/// </summary>
		public static EventType RemoveBonusPack {
			get { return AllItems[2]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the RemoveBonusPack member.
		/// </summary>
		public bool IsRemoveBonusPack {
			get { return (this.Value == AllItems[2].Value); }
		}
		/// <summary>
		/// Gets a AutoAddBonusPack instance.
		/// </summary>
		public static EventType AutoAddBonusPack {
			get { return AllItems[3]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the AutoAddBonusPack member.
		/// </summary>
		public bool IsAutoAddBonusPack {
			get { return (this.Value == AllItems[3].Value); }
		}
		#endregion
	}
}
