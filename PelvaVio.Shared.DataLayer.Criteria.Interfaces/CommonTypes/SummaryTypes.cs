/*
 * Models a summary kind as four fixed instances, Backup 0, General 1, UrgentNotes 2 and
 * NormalNotes 3, created once by the static constructor. The constructor records them in AllItems
 * by position and copies all of them into ActiveItems. It also registers each one in a
 * value-indexed array and a case-insensitive name dictionary, which back the explicit int cast and
 * Parse/TryParse. Equality and hashing use only the value, so a cast, a parse and the static
 * property for the same value all compare equal.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    [Serializable]
    public sealed class SummaryTypes : EnumeratedValue
    {
        private const int BaseOffset = 0; 

        /// <summary>
        /// Four slots indexed by value, so the values must remain 0 to 3 with no gaps or the static
        /// constructor throws.
        /// </summary>
        private static readonly SummaryTypes[] ValueLookup = new SummaryTypes[4];
        private static readonly Dictionary<string, SummaryTypes> NameLookup =
            new Dictionary<string, SummaryTypes>(StringComparer.OrdinalIgnoreCase);

        public static readonly SummaryTypes[] AllItems = null;
        public static readonly SummaryTypes[] ActiveItems = null;

        private SummaryTypes(int value, string name, bool active)
            : base(value, name, active)
        {
        }

        static SummaryTypes()
        {
            AllItems = new SummaryTypes[]
	        {
                new SummaryTypes(0, "Backup", true),
                new SummaryTypes(1, "General", true),
                new SummaryTypes(2, "UrgentNotes", true),
                new SummaryTypes(3, "NormalNotes", true),
	        };

            // All four are active, and ActiveItems shares the same instances as AllItems.
            ActiveItems = new SummaryTypes[]
	        {
                AllItems[0],
                AllItems[1],
                AllItems[2],
                AllItems[3],
	        };

            foreach (SummaryTypes item in AllItems)
            {
                ValueLookup[item.Value] = item;
                // Names have no spaces, so "urgentnotes" parses to UrgentNotes but "Urgent Notes"
                // does not.
                NameLookup.Add(item.Name, item);
            }
        }

        public static explicit operator int(SummaryTypes type)
        {
            return type.Value;
        }

        public static explicit operator SummaryTypes(int type)
        {
            // (SummaryTypes)3 returns NormalNotes, while 4 throws IndexOutOfRangeException.
            return ValueLookup[type];
        }

        public static bool TryParse(string text, out SummaryTypes value)
        {
            return NameLookup.TryGetValue(text, out value);
        }

        public static SummaryTypes Parse(string text)
        {
            SummaryTypes value;
            if (!TryParse(text, out value))
                throw new ArgumentException();
            return value;
        }

        public static bool operator ==(SummaryTypes a, SummaryTypes b)
        {
            // Two nulls compare equal, and a null on just one side gives false.
            if (object.ReferenceEquals(a, null))
                return object.ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(SummaryTypes a, SummaryTypes b)
        {
            // Mirrors ==, returning the exact negation for every combination of null and non-null.
            if (object.ReferenceEquals(a, null))
                return !object.ReferenceEquals(b, null);
            return !a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            return (obj is SummaryTypes) &&
                ((obj as SummaryTypes).Value == Value);
        }

        public override int GetHashCode()
        {
            // Matches Equals, so items work as dictionary keys by value.
            return Value.GetHashCode();
        }

        /// <summary>
        /// Gets a backup summary type
        /// </summary>
        public static SummaryTypes Backup
        {
            get { return AllItems[0]; }
        }

        /// <summary>
        /// Determines if this summary is a backup document
        /// </summary>
        public bool IsBackup
        {
            get { return (Value == AllItems[0].Value); }
        }

        /// <summary>
        /// Gets a General summary type
        /// </summary>
        public static SummaryTypes General
        {
            get { return AllItems[1]; }
        }

        /// <summary>
        /// Determines if this summary is a General document
        /// </summary>
        public bool IsGeneral
        {
            get { return (Value == AllItems[1].Value); }
        }

        /// <summary>
        /// Gets a UrgentNotes summary type
        /// </summary>
        public static SummaryTypes UrgentNotes
        {
            get { return AllItems[2]; }
        }

        /// <summary>
        /// Determines if this summary is a UrgentNotes document
        /// </summary>
        public bool IsUrgentNotes
        {
            // Compares values, so this is true for any instance with value 2.
            get { return (Value == AllItems[2].Value); }
        }

        /// <summary>
        /// Gets a NormalNotes summary type
        /// </summary>
        public static SummaryTypes NormalNotes
        {
            get { return AllItems[3]; }
        }

        /// <summary>
        /// Determines if this summary is a NormalNotes document
        /// </summary>
        public bool IsNormalNotes
        {
            get { return (Value == AllItems[3].Value); }
        }
    }
}
