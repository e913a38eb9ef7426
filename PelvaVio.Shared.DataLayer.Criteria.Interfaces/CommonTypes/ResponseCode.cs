namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using PelvaVio.Core;

	#endregion

	/// <summary>
	/// An EnumeratedValue type representing the known types of ResponseCode.
	/// </summary>
	[Serializable()]
	public sealed class ResponseCode : EnumeratedValue {
		/// <summary>
		/// Offset one makes Success number 1, so stored numbers are one higher than their slots.
		/// </summary>
		private const int BaseOffset = 1;

		// backing variables
		private static readonly ResponseCode[] ValueLookup = new ResponseCode[1];
		private static readonly Dictionary<string, ResponseCode> NameLookup = new Dictionary<string, ResponseCode>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Array containing all known ResponseCode values.</summary>
		public static readonly ResponseCode[] AllItems = null;
		/// <summary>Array containing all active ResponseCode values.</summary>
		public static readonly ResponseCode[] ActiveItems = null;
		
		#region "ResponseCode() constructor"
		static ResponseCode() {
			AllItems = new ResponseCode[] {
				new ResponseCode(0 + BaseOffset, "Success", true)
			};

			ActiveItems = new ResponseCode[] { AllItems[0] };

			foreach (ResponseCode item in AllItems) {
				// Subtracts one to undo BaseOffset: value 1 lands in slot 0.
				ValueLookup[item.Value - 1] = item;
				NameLookup.Add(item.Name, item);
			}
		}

		private ResponseCode(int value, string name, bool active) : base(value, name, active) { }
		#endregion

		// type-conversion operator overloads
		
		#region "Conversion operators"
		public static explicit operator Int32(ResponseCode type) {
			return type.Value;
		}

		public static explicit operator ResponseCode(Int32 type) {
			// Also subtracts one, so only 1 converts; 0 gives index -1 and throws
			// IndexOutOfRangeException, as does 2.
			return ValueLookup[type - 1];
		}

		/// <summary>
		/// An unknown name returns false with a null value; null text throws.
		/// </summary>
		public static bool TryParse(string text, out ResponseCode value) {
			return NameLookup.TryGetValue(text, out value);
		}

		public static ResponseCode Parse(string text) {
			ResponseCode value;

			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			} else {
				return value;
			}
		}		
		#endregion

		// equality operator overloads
		
		#region "Equality operators"
		public static bool operator ==(ResponseCode a, ResponseCode b) {
			// Object casts keep the null check from recursing into this operator.
			if ((Object)a == null) {
				return ((Object)b == null);
			} else {
				return a.Equals(b);
			}
		}

		public static bool operator !=(ResponseCode a, ResponseCode b) {
			if ((Object)a == null) {
				return !((Object)b == null);
			} else {
				return !a.Equals(b);
			}
		}

		public override bool Equals(object obj) {
			// Equality is by number, so any instance with value 1 equals Success.
			return ((obj is ResponseCode) && (((ResponseCode)obj).Value == Value));
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}		
		#endregion
		
		#region "Known ResponseCode values"
		/// <summary>
		/// Gets a Success instance.
		/// </summary>
		public static ResponseCode Success {
			get { return AllItems[0]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Success member.
		/// </summary>
		public bool IsSuccess {
			get { return (this.Value == AllItems[0].Value); }
		}
		#endregion
	}
}
