/*
 * Models a maintenance kind as one of two fixed instances, Scheduled with value 0 and Emergency
 * with value 1. The static constructor builds both and marks them active. It then registers them
 * in an array keyed by value and a case-insensitive name map, which back the explicit int cast and
 * Parse/TryParse respectively. Equality and hashing depend on the value alone.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    [Serializable]
    public sealed class MaintenanceType : EnumeratedValue
    {
        private const int BaseOffset = 0;

        /// <summary>
        /// Length 2 matches the two items; a value outside 0 to 1 in the initializer would throw
        /// during type initialization.
        /// </summary>
        private static readonly MaintenanceType[] ValueLookup = new MaintenanceType[2];
        private static readonly Dictionary<string, MaintenanceType> NameLookup =
            new Dictionary<string, MaintenanceType>(StringComparer.OrdinalIgnoreCase);

        public static readonly MaintenanceType[] AllItems = null;
        public static readonly MaintenanceType[] ActiveItems = null;

        private MaintenanceType(int value, string name, bool active)
            : base(value, name, active)
        {
        }

        static MaintenanceType()
        {
            // Array positions matter, because the Scheduled and Emergency properties read
            // AllItems[0] and AllItems[1].
            AllItems = new MaintenanceType[]
	        {
                new MaintenanceType(0, "Scheduled", true),
                new MaintenanceType(1, "Emergency", true)
	        };

            ActiveItems = new MaintenanceType[]
	        {
                AllItems[0],
                AllItems[1],
	        };

            foreach (MaintenanceType item in AllItems)
            {
                ValueLookup[item.Value] = item;
                NameLookup.Add(item.Name, item);
            }
        }

        public static explicit operator int(MaintenanceType type)
        {
            return type.Value;
        }

        public static explicit operator MaintenanceType(int type)
        {
            // (MaintenanceType)1 returns Emergency; any value other than 0 or 1 throws
            // IndexOutOfRangeException.
            return ValueLookup[type];
        }

        public static bool TryParse(string text, out MaintenanceType value)
        {
            // Matching ignores case, so "emergency" parses to Emergency; a null text throws
            // ArgumentNullException.
            return NameLookup.TryGetValue(text, out value);
        }

        public static MaintenanceType Parse(string text)
        {
            MaintenanceType value;
            if (!TryParse(text, out value))
                throw new ArgumentException();
            return value;
        }

        public static bool operator ==(MaintenanceType a, MaintenanceType b)
        {
            // Handles null on the left before calling Equals, so comparing a null variable to
            // Scheduled returns false instead of throwing.
            if (object.ReferenceEquals(a, null))
                return object.ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(MaintenanceType a, MaintenanceType b)
        {
            if (object.ReferenceEquals(a, null))
                return !object.ReferenceEquals(b, null);
            return !a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            // The is check makes null and any object that is not a MaintenanceType unequal.
            return (obj is MaintenanceType) &&
                ((obj as MaintenanceType).Value == Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Gets a scheduled maintenance type.
        /// </summary>
        public static MaintenanceType Scheduled
        {
            get { return AllItems[0]; }
        }

        /// <summary>
        /// Determines if this maintenance is scheduled
        /// </summary>
        public bool IsScheduled
        {
            get { return (Value == AllItems[0].Value); }
        }

        /// <summary>
        /// Gets a emergency maintenance type.
        /// </summary>
        public static MaintenanceType Emergency
        {
            get { return AllItems[1]; }
        }

        /// <summary>
        /// Determines if this maintenance is an emergency
        /// </summary>
        public bool IsEmergency
        {
            // True for any instance whose value is 1.
            get { return (Value == AllItems[1].Value); }
        }
    }
}
