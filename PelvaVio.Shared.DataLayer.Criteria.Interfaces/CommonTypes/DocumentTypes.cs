/*
 * Defines two fixed document kinds, Backup with value 0 and General with value 1, each created
 * once by the static constructor. Casts and parsing go through two lookups filled from AllItems:
 * an array indexed by value and a case-insensitive name dictionary. Equality and hashing use the
 * value alone, so the static properties, casts and parsing all agree on which item is which.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    /// <summary>
    /// Constants defining the various types of DocumentTypes within
    /// an Account Document Repository
    /// </summary>
    [Serializable]
    public sealed class DocumentTypes : EnumeratedValue
    {
        private const int BaseOffset = 0; 

        /// <summary>
        /// Indexed directly by Value, so its length must match the item count and the values must
        /// run from 0 to length-1; an item with value 2 here would throw while the type
        /// initializes.
        /// </summary>
        private static readonly DocumentTypes[] ValueLookup = new DocumentTypes[2];
        /// <summary>
        /// Case-insensitive, so "backup" and "BACKUP" both resolve to Backup; two names that differ
        /// only in case would make Add throw in the static constructor.
        /// </summary>
        private static readonly Dictionary<string, DocumentTypes> NameLookup =
            new Dictionary<string, DocumentTypes>(StringComparer.OrdinalIgnoreCase);

        public static readonly DocumentTypes[] AllItems = null;
        public static readonly DocumentTypes[] ActiveItems = null;

        private DocumentTypes(int value, string name, bool active)
            : base(value, name, active)
        {
        }

        /// <summary>
        /// The lookup fields are initialized before this body runs. AllItems must be built first
        /// because ActiveItems and the static and Is properties index into it by position.
        /// </summary>
        static DocumentTypes()
        {
            AllItems = new DocumentTypes[]
	        {
                new DocumentTypes(0, "Backup", true),
                new DocumentTypes(1, "General", true),
	        };

            ActiveItems = new DocumentTypes[]
	        {
                AllItems[0],
                AllItems[1],
	        };

            foreach (DocumentTypes item in AllItems)
            {
                ValueLookup[item.Value] = item;
                NameLookup.Add(item.Name, item);
            }
        }

        public static explicit operator int(DocumentTypes type)
        {
            return type.Value;
        }

        public static explicit operator DocumentTypes(int type)
        {
            // Out-of-range input such as 2 or -1 throws IndexOutOfRangeException rather than
            // returning null.
            return ValueLookup[type];
        }

        public static bool TryParse(string text, out DocumentTypes value)
        {
            return NameLookup.TryGetValue(text, out value);
        }

        public static DocumentTypes Parse(string text)
        {
            DocumentTypes value;
            // Wraps TryParse, turning an unknown name into a parameterless ArgumentException.
            if (!TryParse(text, out value))
                throw new ArgumentException();
            return value;
        }

        public static bool operator ==(DocumentTypes a, DocumentTypes b)
        {
            if (object.ReferenceEquals(a, null))
                return object.ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(DocumentTypes a, DocumentTypes b)
        {
            if (object.ReferenceEquals(a, null))
                return !object.ReferenceEquals(b, null);
            return !a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            return (obj is DocumentTypes) &&
                ((obj as DocumentTypes).Value == Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Gets a backup document
        /// </summary>
        public static DocumentTypes Backup
        {
            get { return AllItems[0]; }
        }

        /// <summary>
        /// Determines if this document is a backup document
        /// </summary>
        public bool IsBackup
        {
            get { return (Value == AllItems[0].Value); }
        }

        /// <summary>
        /// Gets a General document
        /// </summary>
        public static DocumentTypes General
        {
            get { return AllItems[1]; }
        }

        /// <summary>
        /// Determines if this document is a General document
        /// </summary>
        public bool IsGeneral
        {
            get { return (Value == AllItems[1].Value); }
        }
    }
}
