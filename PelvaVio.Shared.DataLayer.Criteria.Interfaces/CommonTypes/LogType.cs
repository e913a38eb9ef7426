namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using PelvaVio.Core;

	#endregion

	/// <summary>
	/// An EnumeratedValue type representing the known types of LogType.
	/// </summary>
	[Serializable()]
	public sealed class LogType : EnumeratedValue {
		/// <summary>
		/// With a zero offset the numbers run 0 to 3 and index ValueLookup directly.
		/// </summary>
		private const int BaseOffset = 0;

		// backing variables
		private static readonly LogType[] ValueLookup = new LogType[4];
		/// <summary>
		/// Case is ignored when parsing, so "iis" finds IIS; names must stay distinct ignoring
		/// case.
		/// </summary>
		private static readonly Dictionary<string, LogType> NameLookup = new Dictionary<string, LogType>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Array containing all known LogType values.</summary>
		public static readonly LogType[] AllItems = null;
		/// <summary>Array containing all active LogType values.</summary>
		public static readonly LogType[] ActiveItems = null;
		
		#region "LogType() constructor"
		/// <summary>
		/// Creates the four shared instances that every property and lookup returns.
		/// </summary>
		static LogType() {
			AllItems = new LogType[] {
				new LogType(0 + BaseOffset, "IIS", true),
				new LogType(1 + BaseOffset, "Audit", true),
				new LogType(2 + BaseOffset, "Event", true),
				new LogType(3 + BaseOffset, "Normal", true)
			};

			ActiveItems = new LogType[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3] };

			foreach (LogType item in AllItems) {
				// ValueLookup holds four slots; adding a fifth value without enlarging it throws
				// while the type initializes.
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

		private LogType(int value, string name, bool active) : base(value, name, active) { }
		#endregion

		// type-conversion operator overloads
		
		#region "Conversion operators"
		public static explicit operator Int32(LogType type) {
			return type.Value;
		}

		/// <summary>
		/// Only 0 to 3 map; any other number throws IndexOutOfRangeException.
		/// </summary>
		public static explicit operator LogType(Int32 type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// An unmatched name returns false and a null value; a null text throws.
		/// </summary>
		public static bool TryParse(string text, out LogType value) {
			return NameLookup.TryGetValue(text, out value);
		}

		public static LogType Parse(string text) {
			LogType value;

			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			} else {
				return value;
			}
		}		
		#endregion

		// equality operator overloads
		
		#region "Equality operators"
		public static bool operator ==(LogType a, LogType b) {
			// Cast to Object so the null test does not reenter this operator.
			if ((Object)a == null) {
				return ((Object)b == null);
			} else {
				return a.Equals(b);
			}
		}

		public static bool operator !=(LogType a, LogType b) {
			if ((Object)a == null) {
				return !((Object)b == null);
			} else {
				return !a.Equals(b);
			}
		}

		public override bool Equals(object obj) {
			// Compares by Value alone, matching GetHashCode so instances work as dictionary keys.
			return ((obj is LogType) && (((LogType)obj).Value == Value));
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}		
		#endregion
		
		#region "Known LogType values"
		/// <summary>
		/// Gets a IIS instance.
		/// </summary>
		public static LogType IIS {
			get { return AllItems[0]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the IIS member.
		/// </summary>
		public bool IsIIS {
			get { return (this.Value == AllItems[0].Value); }
		}
		/// <summary>
		/// Gets a Audit instance.
		/// </summary>
		public static LogType Audit {
			get { return AllItems[1]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Audit member.
		/// </summary>
		public bool IsAudit {
			get { return (this.Value == AllItems[1].Value); }
		}
		/// <summary>
		/// Gets a Event instance.
		/// </summary>
		public static LogType Event {
			get { return AllItems[2]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Event member.
		/// </summary>
		public bool IsEvent {
			get { return (this.Value == AllItems[2].Value); }
		}
		/// <summary>
		/// Gets a Normal instance.
		/// </summary>
		public static LogType Normal {
			get { return AllItems[3]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Normal member.
		/// </summary>
		public bool IsNormal {
			get { return (this.Value == AllItems[3].Value); }
		}
		#endregion
	}
}
