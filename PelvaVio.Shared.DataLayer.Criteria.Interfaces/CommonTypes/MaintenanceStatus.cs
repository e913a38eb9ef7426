/*
 * Models the status of a maintenance item as five fixed instances, Created 0 through Complete 4,
 * built once by the static constructor in that order. Each item can be reached by static property,
 * by explicit cast from its integer, or by case-insensitive name through Parse and TryParse. All
 * three paths return the same shared instance. Equality and hashing compare only the integer
 * value. The class only lists statuses and enforces no order of moving between them.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    [Serializable]
    public sealed class MaintenanceStatus : EnumeratedValue
    {
        private const int BaseOffset = 0;

        /// <summary>
        /// Sized to the five statuses and filled by value, so the values must stay 0 to 4 with no
        /// gaps; adding a sixth item without growing this array makes the static constructor throw.
        /// </summary>
        private static readonly MaintenanceStatus[] ValueLookup = new MaintenanceStatus[5];
        private static readonly Dictionary<string, MaintenanceStatus> NameLookup =
            new Dictionary<string, MaintenanceStatus>(StringComparer.OrdinalIgnoreCase);

        public static readonly MaintenanceStatus[] AllItems = null;
        public static readonly MaintenanceStatus[] ActiveItems = null;

        private MaintenanceStatus(int value, string name, bool active)
            : base(value, name, active)
        {
        }

        /// <summary>
        /// Static field initializers for both lookups run before this body, so the loop below can
        /// fill them; property getters rely on the positions used in AllItems.
        /// </summary>
        static MaintenanceStatus()
        {
            AllItems = new MaintenanceStatus[]
	        {
                new MaintenanceStatus(0, "Created", true),
                new MaintenanceStatus(1, "Approved", true),
                new MaintenanceStatus(2, "Staged", true),
                new MaintenanceStatus(3, "Started", true),
                new MaintenanceStatus(4, "Complete", true)
	        };

            // Every status is active, so ActiveItems holds the same instances as AllItems, in the
            // same order.
            ActiveItems = new MaintenanceStatus[]
	        {
                AllItems[0],
                AllItems[1],
                AllItems[2],
                AllItems[3],
                AllItems[4],
	        };

            foreach (MaintenanceStatus item in AllItems)
            {
                // For example Started, value 3, lands at ValueLookup[3], which is what
                // (MaintenanceStatus)3 returns.
                ValueLookup[item.Value] = item;
                // Dictionary.Add rejects duplicate keys, so two names that are equal ignoring case
                // would fail the type initializer.
                NameLookup.Add(item.Name, item);
            }
        }

        public static explicit operator int(MaintenanceStatus type)
        {
            // A null argument throws NullReferenceException here.
            return type.Value;
        }

        public static explicit operator MaintenanceStatus(int type)
        {
            return ValueLookup[type];
        }

        public static bool TryParse(string text, out MaintenanceStatus value)
        {
            // A null text throws ArgumentNullException from the dictionary; an unknown name
            // returns false with value set to null.
            return NameLookup.TryGetValue(text, out value);
        }

        public static MaintenanceStatus Parse(string text)
        {
            MaintenanceStatus value;
            if (!TryParse(text, out value))
                throw new ArgumentException();
            return value;
        }

        public static bool operator ==(MaintenanceStatus a, MaintenanceStatus b)
        {
            // Two nulls are equal and null never equals an instance; otherwise Equals decides, and
            // it also returns false when b is null.
            if (object.ReferenceEquals(a, null))
                return object.ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(MaintenanceStatus a, MaintenanceStatus b)
        {
            if (object.ReferenceEquals(a, null))
                return !object.ReferenceEquals(b, null);
            return !a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            // Compares Value rather than reference, so any separate instance with the same value,
            // such as one produced by deserialization, equals the shared one.
            return (obj is MaintenanceStatus) &&
                ((obj as MaintenanceStatus).Value == Value);
        }

        public override int GetHashCode()
        {
            // Hashes the value so that it stays consistent with Equals.
            return Value.GetHashCode();
        }

        /// <summary>
        /// Gets a created maintenance status.
        /// </summary>
        public static MaintenanceStatus Created
        {
            get { return AllItems[0]; }
        }

        /// <summary>
        /// Determines if this status is created
        /// </summary>
        public bool IsCreated
        {
            // Compares by value, so this also holds for an equal instance that is not the shared
            // Created object.
            get { return (Value == AllItems[0].Value); }
        }

        /// <summary>
        /// Gets a approved maintenance status.
        /// </summary>
        public static MaintenanceStatus Approved
        {
            get { return AllItems[1]; }
        }

        /// <summary>
        /// Determines if this status is approved
        /// </summary>
        public bool IsApproved
        {
            get { return (Value == AllItems[1].Value); }
        }

        /// <summary>
        /// Gets a staged maintenance status.
        /// </summary>
        public static MaintenanceStatus Staged
        {
            get { return AllItems[2]; }
        }

        /// <summary>
        /// Determines if this status is staged
        /// </summary>
        public bool IsStaged
        {
            get { return (Value == AllItems[2].Value); }
        }

        /// <summary>
        /// Gets a started maintenance status.
        /// </summary>
        public static MaintenanceStatus Started
        {
            get { return AllItems[3]; }
        }

        /// <summary>
        /// Determines if this status is started
        /// </summary>
        public bool IsStarted
        {
            get { return (Value == AllItems[3].Value); }
        }

        /// <summary>
        /// Gets a complete maintenance status.
        /// </summary>
        public static MaintenanceStatus Complete
        {
            get { return AllItems[4]; }
        }

        /// <summary>
        /// Determines if this status is complete
        /// </summary>
        public bool IsComplete
        {
            get { return (Value == AllItems[4].Value); }
        }
    }
}
