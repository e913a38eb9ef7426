/*
 * Defines five backup outcomes, None, Complete, Failed, Timeout and Abort, as singleton instances
 * created once in the static constructor. Each pairs an integer with a display name; named
 * properties read AllItems by position, and integer casts and name parsing hand back those same
 * instances through lookup tables filled from AllItems. Equality and hashing compare only the
 * integer value, so a cast result equals the matching named property.
 */
using System;

using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes {
	[Serializable]
	public sealed class BackupStatus : EnumeratedValue {
#region Enum Values

		/// <summary>
		/// Added to each value; ValueLookup is indexed by value with five slots, so values must
		/// stay 0 to 4.
		/// </summary>
		private const int BaseOffset = 0; 

		public static BackupStatus None { get { return AllItems[0]; } } 
		public bool IsNone { get { return Value == AllItems[0].Value; } }
		public static BackupStatus Complete { get { return AllItems[1]; } } 
		public bool IsComplete { get { return Value == AllItems[1].Value; } }
		public static BackupStatus Failed { get { return AllItems[2]; } } 
		public bool IsFailed { get { return Value == AllItems[2].Value; } }
		public static BackupStatus Timeout { get { return AllItems[3]; } } 
		public bool IsTimeout { get { return Value == AllItems[3].Value; } }
		public static BackupStatus Abort { get { return AllItems[4]; } } 
		public bool IsAbort { get { return Value == AllItems[4].Value; } }

#endregion Enum Values
#region Lookup Tables and constructors

		private static readonly BackupStatus[] ValueLookup = new BackupStatus[5];
		private static readonly Dictionary<string, BackupStatus> NameLookup = new Dictionary<string, BackupStatus>(StringComparer.OrdinalIgnoreCase);
		public static readonly BackupStatus[] AllItems = null;
		public static readonly BackupStatus[] ActiveItems = null;

		private BackupStatus(int value, string name, bool active) : base(value, name, active) {
		}

		/// <summary>
		/// Static initializers have already built ValueLookup and NameLookup before this body runs,
		/// so the loop can fill them from AllItems.
		/// </summary>
		static BackupStatus() {
			AllItems = new BackupStatus[5] {
				new BackupStatus(0+BaseOffset, "None", true),
				new BackupStatus(1+BaseOffset, "Complete", true),
				new BackupStatus(2+BaseOffset, "Failed", true),
				new BackupStatus(3+BaseOffset, "Timeout", true),
				new BackupStatus(4+BaseOffset, "Abort", true)
			};


			ActiveItems = new BackupStatus[5] {     AllItems[0],		
				AllItems[1],		
				AllItems[2],		
				AllItems[3],		
				AllItems[4]		
			};

			foreach (BackupStatus item in AllItems) {
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

#endregion
#region Type Conversion

		public static explicit operator int(BackupStatus type) {
			return type.Value;
		}

		/// <summary>
		/// (BackupStatus)3 returns Timeout; 5 or a negative value throws IndexOutOfRangeException.
		/// </summary>
		public static explicit operator BackupStatus(int type) {
			return ValueLookup[type];
		}

		/// <summary>
		/// Matches display names ignoring case, so "failed" yields Failed; unknown text returns
		/// false with value null, and null text throws.
		/// </summary>
		public static bool TryParse(string text, out BackupStatus value) {
			return NameLookup.TryGetValue(text, out value);
		}
		
		public static BackupStatus Parse(string text) {
			BackupStatus value;
			if (!TryParse(text, out value)) {
				throw new ArgumentException();
			}
			return value;
		}

#endregion
#region Equality

		public static bool operator ==(BackupStatus a, BackupStatus b) {
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
				return true;

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
				return false;

			return a.Equals(b);
		}

		public static bool operator !=(BackupStatus a, BackupStatus b) {
			// If both are null, or both are same instance, return false.
			if (System.Object.ReferenceEquals(a, b))
				return false;

			// If one is null, but not both, return true.
			if (((object)a == null) || ((object)b == null))
				return true;

			return !a.Equals(b);
		}

		public override bool Equals(object obj) {
			if (!(obj is BackupStatus))
				return false;
			return ((BackupStatus)obj).Value == Value;
		}

		/// <summary>
		/// Hashes the integer value, matching Equals, so instances work as dictionary keys by
		/// value.
		/// </summary>
		public override int GetHashCode() {
			return Value.GetHashCode();
		}
#endregion
	}
}
