namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using PelvaVio.Core;

	#endregion

	/// <summary>
	/// An EnumeratedValue type representing the known types of MediaType.
	/// </summary>
	[Serializable()]
	public sealed class MediaType : EnumeratedValue {
		// backing variables
		private static readonly Dictionary<int, MediaType> ValueLookup = new Dictionary<int, MediaType>();
		/// <summary>
		/// Names match without regard to case, so "any" parses to Any.
		/// </summary>
		private static readonly Dictionary<string, MediaType> NameLookup = new Dictionary<string, MediaType>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Array containing all known MediaType values.</summary>
		public static readonly MediaType[] AllItems = null;
		/// <summary>Array containing all active MediaType values.</summary>
		public static readonly MediaType[] ActiveItems = null;
		
		#region "MediaType() constructor"
		/// <summary>
		/// The numbers are not contiguous: 1 to 4 then 255 for Any, which is why ValueLookup is a
		/// dictionary rather than an array.
		/// </summary>
		static MediaType() {
			AllItems = new MediaType[] {
				new MediaType(1, "CurrentBackup", true),
				new MediaType(2, "CurrentMirror", true),
				new MediaType(3, "StandbyDevice", true),
				new MediaType(4, "PermanentBackup", true),
				new MediaType(255, "Any", true)
			};

			ActiveItems = new MediaType[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[4] };

			foreach (MediaType item in AllItems) {
				// Keyed by the number itself, so 255 needs no array of 256 slots; a repeated
				// number would silently replace the earlier entry here.
				ValueLookup[item.Value] = item;
				// A repeated name throws ArgumentException from Add, failing type initialization.
				NameLookup.Add(item.Name, item);
			}
		}

		private MediaType(int value, string name, bool active) : base(value, name, active) { }
		#endregion

		// type-conversion operator overloads
		
		#region "Conversion operators"
		public static explicit operator Int32(MediaType type) {
			return type.Value;
		}

		/// <summary>
		/// There is no value 0; casting 0 or any unlisted number throws KeyNotFoundException.
		/// </summary>
		public static explicit operator MediaType(Int32 type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// Returns false with a null value for an unknown name; a null text throws.
		/// </summary>
		public static bool TryParse(string text, out MediaType value) {
			return NameLookup.TryGetValue(text, out value);
		}

		public static MediaType Parse(string text) {
			MediaType value;

			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			} else {
				return value;
			}
		}		
		#endregion

		// equality operator overloads
		
		#region "Equality operators"
		public static bool operator ==(MediaType a, MediaType b) {
			// The Object casts keep the null check from calling this operator recursively.
			if ((Object)a == null) {
				return ((Object)b == null);
			} else {
				return a.Equals(b);
			}
		}

		public static bool operator !=(MediaType a, MediaType b) {
			if ((Object)a == null) {
				return !((Object)b == null);
			} else {
				return !a.Equals(b);
			}
		}

		public override bool Equals(object obj) {
			// Equal when the numbers match, so two references to Any are always equal.
			return ((obj is MediaType) && (((MediaType)obj).Value == Value));
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}		
		#endregion
		
		#region "Known MediaType values"
		/// <summary>
		/// Gets a CurrentBackup instance.
		/// </summary>
		public static MediaType CurrentBackup {
			get { return AllItems[0]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the CurrentBackup member.
		/// </summary>
		public bool IsCurrentBackup {
			get { return (this.Value == AllItems[0].Value); }
		}
		/// <summary>
		/// Gets a CurrentMirror instance.
		/// </summary>
		public static MediaType CurrentMirror {
			get { return AllItems[1]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the CurrentMirror member.
		/// </summary>
		public bool IsCurrentMirror {
			get { return (this.Value == AllItems[1].Value); }
		}
		/// <summary>
		/// Gets a StandbyDevice instance.
		/// </summary>
		public static MediaType StandbyDevice {
			get { return AllItems[2]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the StandbyDevice member.
		/// </summary>
		public bool IsStandbyDevice {
			get { return (this.Value == AllItems[2].Value); }
		}
		/// <summary>
		/// Gets a PermanentBackup instance.
		/// </summary>
		public static MediaType PermanentBackup {
			get { return AllItems[3]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the PermanentBackup member.
		/// </summary>
		public bool IsPermanentBackup {
			get { return (this.Value == AllItems[3].Value); }
		}
		/// <summary>
		/// Gets a Any instance.
		/// </summary>
		public static MediaType Any {
			get { return AllItems[4]; }
		}

		/// <summary>
		/// Gets whether the value of this instance is equal to the value 
		/// of the Any member.
		/// </summary>
		public bool IsAny {
			get { return (this.Value == AllItems[4].Value); }
		}
		#endregion
	}
}
