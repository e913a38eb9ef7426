namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using PelvaVio.Core;

	#endregion

	/// <summary>
	/// An EnumeratedValue type representing the known types of OrganizationalUnitEventType.
	/// </summary>
	[Serializable()]
	public sealed class OrganizationalUnitEventType : EnumeratedValue {
		/// <summary>
		/// Offset zero keeps each number equal to its slot: CreateAccount 0 through Open 5.
		/// </summary>
		private const int BaseOffset = 0;

		// backing variables
		private static readonly OrganizationalUnitEventType[] ValueLookup = new OrganizationalUnitEventType[6];
		/// <summary>
		/// Parsing ignores case, so "accountclose" yields AccountClose; names may not collide
		/// ignoring case.
		/// </summary>
		private static readonly Dictionary<string, OrganizationalUnitEventType> NameLookup = new Dictionary<string, OrganizationalUnitEventType>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Array containing all known OrganizationalUnitEventType values.</summary>
		public static readonly OrganizationalUnitEventType[] AllItems = null;
		/// <summary>Array containing all active OrganizationalUnitEventType values.</summary>
		public static readonly OrganizationalUnitEventType[] ActiveItems = null;
		
		#region "OrganizationalUnitEventType() constructor"
		/// <summary>
		/// Order in this array fixes both the numbers and the index each named property reads.
		/// </summary>
		static OrganizationalUnitEventType() {
			AllItems = new OrganizationalUnitEventType[] {
				new OrganizationalUnitEventType(0 + BaseOffset, "CreateAccount", true),
				new OrganizationalUnitEventType(1 + BaseOffset, "Activate", true),
				new OrganizationalUnitEventType(2 + BaseOffset, "Expire", true),
				new OrganizationalUnitEventType(3 + BaseOffset, "AccountPlanChange", true),
				new OrganizationalUnitEventType(4 + BaseOffset, "AccountClose", true),
				new OrganizationalUnitEventType(5 + BaseOffset, "Open", true)
			};

			// All six values are active; dropping one here hides it from ActiveItems but not from
			// parsing or casting.
			ActiveItems = new OrganizationalUnitEventType[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[4], AllItems[5] };

			foreach (OrganizationalUnitEventType item in AllItems) {
				// ValueLookup is sized to six, matching the six values; a seventh needs the array
				// enlarged or this throws at type initialization.
				ValueLookup[item.Value] = item;
				// Add throws on a duplicate name, so a clash fails the whole type on first use.
				NameLookup.Add(item.Name, item);
			}
		}

		private OrganizationalUnitEventType(int value, string name, bool active) : base(value, name, active) { }
		#endregion

		// type-conversion operator overloads
		
		#region "Conversion operators"
		public static explicit operator Int32(OrganizationalUnitEventType type) {
			return type.Value;
		}

		/// <summary>
		/// Valid numbers are 0 to 5; anything else throws IndexOutOfRangeException.
		/// </summary>
		public static explicit operator OrganizationalUnitEventType(Int32 type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// Unknown names give false and a null out value; null text throws ArgumentNullException.
		/// </summary>
		public static bool TryParse(string text, out OrganizationalUnitEventType value) {
			return NameLookup.TryGetValue(text, out value);
		}

		/// <summary>
		/// Throws ArgumentException with no message when the name is unknown.
		/// </summary>
		public static OrganizationalUnitEventType Parse(string text) {
			OrganizationalUnitEventType value;

			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			} else {
				return value;
			}
		}		
		#endregion

		// equality operator overloads
		
		#region "Equality operators"
		public static bool operator ==(OrganizationalUnitEventType a, OrganizationalUnitEventType b) {
			// Casting to Object compares references and avoids recursive calls into this operator.
			if ((Object)a == null) {
				return ((Object)b == null);
			} else {
				return a.Equals(b);
			}
		}

		public static bool operator !=(OrganizationalUnitEventType a, OrganizationalUnitEventType b) {
			if ((Object)a == null) {
				return !((Object)b == null);
			} else {
				return !a.Equals(b);
			}
		}

		public override bool Equals(object obj) {
			// Equality rests only on the number, consistent with GetHashCode below.
			return ((obj is OrganizationalUnitEventType) && (((OrganizationalUnitEventType)obj).Value == Value));
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}		
		#endregion
		
		#region "Known OrganizationalUnitEventType values"
		/// <summary>
		/// Gets a CreateAccount instance.
		/// </summary>
		public static OrganizationalUnitEventType CreateAccount {
			get { return AllItems[0]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the CreateAccount member.
		/// </summary>
		public bool IsCreateAccount {
			get { return (this.Value == AllItems[0].Value); }
		}
		/// <summary>
		/// Gets a Activate instance.
		/// </summary>
		public static OrganizationalUnitEventType Activate {
			get { return AllItems[1]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Activate member.
		/// </summary>
		public bool IsActivate {
			get { return (this.Value == AllItems[1].Value); }
		}
		/// <summary>
		/// Gets a Expire instance.
		/// </summary>
		public static OrganizationalUnitEventType Expire {
			get { return AllItems[2]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Expire member.
		/// </summary>
		public bool IsExpire {
			get { return (this.Value == AllItems[2].Value); }
		}
		/// <summary>
		/// Gets a AccountPlanChange instance.
		/// </summary>
		public static OrganizationalUnitEventType AccountPlanChange {
			get { return AllItems[3]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the AccountPlanChange member.
		/// </summary>
		public bool IsAccountPlanChange {
			get { return (this.Value == AllItems[3].Value); }
		}
		/// <summary>
		/// Gets a AccountClose instance.
		/// </summary>
		public static OrganizationalUnitEventType AccountClose {
			get { return AllItems[4]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the AccountClose member.
		/// </summary>
		public bool IsAccountClose {
			get { return (this.Value == AllItems[4].Value); }
		}
		/// <summary>
		/// Gets a Open instance.
		/// </summary>
		public static OrganizationalUnitEventType Open {
			get { return AllItems[5]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Open member.
		/// </summary>
		public bool IsOpen {
			get { return (this.Value == AllItems[5].Value); }
		}
		#endregion
	}
}
