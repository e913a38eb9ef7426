using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    /// <summary>
    /// Enumerated data-type defining the various month values
    /// </summary>
    [Serializable]
    public sealed class Months : EnumeratedValue
    {
        private const int BaseOffset = 1; 

        /// <summary>
        /// Twelve slots indexed by Value - 1, so January sits in slot 0 and December in slot 11.
        /// </summary>
        private static readonly Months[] ValueLookup = new Months[12];
        private static readonly Dictionary<string, Months> NameLookup =
            new Dictionary<string, Months>(StringComparer.OrdinalIgnoreCase);

        public static readonly Months[] AllItems = null;
        public static readonly Months[] ActiveItems = null;

        private Months(int value, string name, bool active)
            : base(value, name, active)
        {
        }

        static Months()
        {
            // Values are calendar month numbers 1 to 12, so the AllItems index is always Value -
            // 1. For example, Mar has Value 3 and sits at AllItems[2].
            AllItems = new Months[]
	        {
                new Months(1, "Jan", true),
                new Months(2, "Feb", true),
                new Months(3, "Mar", true),
                new Months(4, "Apr", true),
                new Months(5, "May", true),
                new Months(6, "Jun", true),
                new Months(7, "Jul", true),
                new Months(8, "Aug", true),
                new Months(9, "Sep", true),
                new Months(10, "Oct", true),
                new Months(11, "Nov", true),
                new Months(12, "Dec", true),
	        };

            // Every month is active. ActiveItems holds the same instances as AllItems, in January
            // to December order.
            ActiveItems = new Months[]
	        {
                AllItems[0],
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
	        };

            foreach (Months item in AllItems)
            {
                // Shifts by one because values start at 1. Without the shift, December's Value 12
                // would overrun the 12-slot array.
                ValueLookup[item.Value - 1] = item;
                NameLookup.Add(item.Name, item);
            }
        }

        public static explicit operator int(Months type)
        {
            // Returns the calendar number, 1 for Jan through 12 for Dec, not the zero-based index.
            return type.Value;
        }

        public static explicit operator Months(int type)
        {
            // For example, (Months)3 reads slot 2 and returns Mar. (Months)0 reads slot -1 and
            // (Months)13 reads slot 12; both throw IndexOutOfRangeException.
            return ValueLookup[type - 1];
        }

        public static bool TryParse(string text, out Months value)
        {
            // Only the three-letter names match, ignoring case: "sep" parses, but "September" and
            // "Sept" do not.
            return NameLookup.TryGetValue(text, out value);
        }

        public static Months Parse(string text)
        {
            Months value;
            if (!TryParse(text, out value))
                throw new ArgumentException();
            // Reached only when the name matched, so Parse never returns null.
            return value;
        }

        public static bool operator ==(Months a, Months b)
        {
            if (object.ReferenceEquals(a, null))
                return object.ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(Months a, Months b)
        {
            if (object.ReferenceEquals(a, null))
                return !object.ReferenceEquals(b, null);
            return !a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            // Compares calendar numbers, so any two Months with Value 6 are equal regardless of
            // instance.
            return (obj is Months) &&
                ((obj as Months).Value == Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Gets a January month value
        /// </summary>
        public static Months Jan
        {
            get { return AllItems[0]; }
        }

        /// <summary>
        /// Determines if this month is an Jan
        /// </summary>
        public bool IsJan
        {
            // AllItems[0].Value is 1, so this is true exactly when Value is 1.
            get { return (Value == AllItems[0].Value); }
        }

        /// <summary>
        /// Gets a February month value
        /// </summary>
        public static Months Feb
        {
            get { return AllItems[1]; }
        }

        /// <summary>
        /// Determines if this month is an Feb
        /// </summary>
        public bool IsFeb
        {
            get { return (Value == AllItems[1].Value); }
        }

        /// <summary>
        /// Gets a March month value
        /// </summary>
        public static Months Mar
        {
            get { return AllItems[2]; }
        }

        /// <summary>
        /// Determines if this month is an Mar
        /// </summary>
        public bool IsMar
        {
            get { return (Value == AllItems[2].Value); }
        }

        /// <summary>
        /// Gets a April month value
        /// </summary>
        public static Months Apr
        {
            get { return AllItems[3]; }
        }

        /// <summary>
        /// Determines if this month is an Apr
        /// </summary>
        public bool IsApr
        {
            get { return (Value == AllItems[3].Value); }
        }

        /// <summary>
        /// Gets a May month value
        /// </summary>
        public static Months May
        {
            get { return AllItems[4]; }
        }

        /// <summary>
        /// Determines if this month is an May
        /// </summary>
        public bool IsMay
        {
            get { return (Value == AllItems[4].Value); }
        }

        /// <summary>
        /// Gets a June month value
        /// </summary>
        public static Months Jun
        {
            get { return AllItems[5]; }
        }

        /// <summary>
        /// Determines if this month is an Jun
        /// </summary>
        public bool IsJun
        {
            get { return (Value == AllItems[5].Value); }
        }

        /// <summary>
        /// Gets a July month value
        /// </summary>
        public static Months Jul
        {
            get { return AllItems[6]; }
        }

        /// <summary>
        /// Determines if this month is an Jul
        /// </summary>
        public bool IsJul
        {
            get { return (Value == AllItems[6].Value); }
        }

        /// <summary>
        /// Gets a August month value
        /// </summary>
        public static Months Aug
        {
            get { return AllItems[7]; }
        }

        /// <summary>
        /// Determines if this month is an Aug
        /// </summary>
        public bool IsAug
        {
            get { return (Value == AllItems[7].Value); }
        }

        /// <summary>
        /// Gets a September month value
        /// </summary>
        public static Months Sep
        {
            get { return AllItems[8]; }
        }

        /// <summary>
        /// Determines if this month is an Sep
        /// </summary>
        public bool IsSep
        {
            get { return (Value == AllItems[8].Value); }
        }

        /// <summary>
        /// Gets a October month value
        /// </summary>
        public static Months Oct
        {
            get { return AllItems[9]; }
        }

        /// <summary>
        /// Determines if this month is an Oct
        /// </summary>
        public bool IsOct
        {
            get { return (Value == AllItems[9].Value); }
        }

        /// <summary>
        /// Gets a November month value
        /// </summary>
        public static Months Nov
        {
            get { return AllItems[10]; }
        }

        /// <summary>
        /// Determines if this month is an Nov
        /// </summary>
        public bool IsNov
        {
            get { return (Value == AllItems[10].Value); }
        }

        /// <summary>
        /// Gets a December month value
        /// </summary>
        public static Months Dec
        {
            get { return AllItems[11]; }
        }

        /// <summary>
        /// Determines if this month is an Dec
        /// </summary>
        public bool IsDec
        {
            // AllItems[11] holds Dec with Value 12, the last array slot.
            get { return (Value == AllItems[11].Value); }
        }
    }
}
