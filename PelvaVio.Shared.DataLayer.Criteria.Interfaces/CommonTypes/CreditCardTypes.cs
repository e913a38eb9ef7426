using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    /// <summary>
    /// Enumerated data-type defining the various kinds of credit card types
    /// Value can be assigned to a new credit card as well as being a search criteria
    /// </summary>
    [Serializable]
    public sealed class CreditCardTypes : EnumeratedValue
    {
        /// <summary>
        /// Values here run from 0 with no gaps, so each Value is also its index in ValueLookup.
        /// </summary>
        private const int BaseOffset = 0; 

        /// <summary>
        /// Sized to the item count and indexed by Value. A fourth card type needs a larger array,
        /// or the static constructor throws and the type becomes unusable.
        /// </summary>
        private static readonly CreditCardTypes[] ValueLookup = new CreditCardTypes[3];
        private static readonly Dictionary<string, CreditCardTypes> NameLookup =
            new Dictionary<string, CreditCardTypes>(StringComparer.OrdinalIgnoreCase);

        public static readonly CreditCardTypes[] AllItems = null;
        public static readonly CreditCardTypes[] ActiveItems = null;

        private CreditCardTypes(int value, string name, bool active)
            : base(value, name, active)
        {
        }

        static CreditCardTypes()
        {
            // The static properties read this array by position, so Visa, Mastercard and American
            // Express must stay at indexes 0, 1 and 2.
            AllItems = new CreditCardTypes[]
	        {
                new CreditCardTypes(0, "Visa", true),
                new CreditCardTypes(1, "Mastercard", true),
                new CreditCardTypes(2, "American Express", true),
	        };

            ActiveItems = new CreditCardTypes[]
	        {
                AllItems[0],
                AllItems[1],
                AllItems[2],
	        };

            foreach (CreditCardTypes item in AllItems)
            {
                ValueLookup[item.Value] = item;
                // Add throws on a duplicate name, and the comparison ignores case.
                NameLookup.Add(item.Name, item);
            }
        }

        public static explicit operator int(CreditCardTypes type)
        {
            return type.Value;
        }

        public static explicit operator CreditCardTypes(int type)
        {
            // An int outside 0 to 2 throws IndexOutOfRangeException rather than returning null.
            return ValueLookup[type];
        }

        public static bool TryParse(string text, out CreditCardTypes value)
        {
            // Names match ignoring case but must include the space, so "american express" parses
            // and "AMEX" does not. A null text throws ArgumentNullException from the dictionary.
            return NameLookup.TryGetValue(text, out value);
        }

        public static CreditCardTypes Parse(string text)
        {
            CreditCardTypes value;
            if (!TryParse(text, out value))
                throw new ArgumentException();
            return value;
        }

        public static bool operator ==(CreditCardTypes a, CreditCardTypes b)
        {
            if (object.ReferenceEquals(a, null))
                return object.ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(CreditCardTypes a, CreditCardTypes b)
        {
            if (object.ReferenceEquals(a, null))
                return !object.ReferenceEquals(b, null);
            return !a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            // Equality uses Value only, so a separate instance with the same Value compares equal.
            // GetHashCode uses the same field to stay consistent.
            return (obj is CreditCardTypes) &&
                ((obj as CreditCardTypes).Value == Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Gets the 'Visa' credit card type.
        /// </summary>
        public static CreditCardTypes Visa
        {
            get { return AllItems[0]; }
        }

        /// <summary>
        /// Determines if this credit card is an 'Visa'
        /// </summary>
        public bool IsVisa
        {
            get { return (Value == AllItems[0].Value); }
        }

        /// <summary>
        /// Gets the 'Mastercard' credit card type.
        /// </summary>
        public static CreditCardTypes Mastercard
        {
            get { return AllItems[1]; }
        }

        /// <summary>
        /// Determines if this credit card is an 'Mastercard'
        /// </summary>
        public bool IsMastercard
        {
            get { return (Value == AllItems[1].Value); }
        }

        /// <summary>
        /// Gets the 'American Express' credit card type.
        /// </summary>
        public static CreditCardTypes AMEX
        {
            get { return AllItems[2]; }
        }

        /// <summary>
        /// Determines if this credit card is an 'American Express'
        /// </summary>
        public bool IsAMEX
        {
            get { return (Value == AllItems[2].Value); }
        }
    }
}
