/*
 * Models the kind of a sub account as four fixed instances with values 0 to 3 and the text names
 * "Affiliate", "Developer", "Solution Provider" and "Hosting Partner". The static constructor
 * builds them and registers each by value in an array and by name in a case-insensitive
 * dictionary. These two lookups back the explicit int cast and Parse/TryParse. Equality and
 * hashing use only the value.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    /// <summary>
    /// Constants defining the various types of SubAccountTypes.
    /// </summary>
    [Serializable]
    public sealed class SubAccountType : EnumeratedValue
    {
        private const int BaseOffset = 0; 

        /// <summary>
        /// Four slots indexed by value, so every value must be 0 to 3.
        /// </summary>
        private static readonly SubAccountType[] ValueLookup = new SubAccountType[4];
        private static readonly Dictionary<string, SubAccountType> NameLookup =
            new Dictionary<string, SubAccountType>(StringComparer.OrdinalIgnoreCase);

        public static readonly SubAccountType[] AllItems = null;
        public static readonly SubAccountType[] ActiveItems = null;

        private SubAccountType(int value, string name, bool active)
            : base(value, name, active)
        {
        }

        static SubAccountType()
        {
            // Names keep their spaces, so Parse needs "Solution Provider", not "SolutionProvider".
            AllItems = new SubAccountType[]
	        {
                new SubAccountType( 0, "Affiliate", true),
                new SubAccountType( 1, "Developer", true),
                new SubAccountType( 2, "Solution Provider", true),
                new SubAccountType( 3, "Hosting Partner", true),
	        };

            ActiveItems = new SubAccountType[]
	        {
                AllItems[0],
                AllItems[1],
                AllItems[2],
                AllItems[3],
	        };

            foreach (SubAccountType item in AllItems)
            {
                ValueLookup[item.Value] = item;
                // Registers the text names, not the property names, so TryParse("Hosting Partner")
                // succeeds while TryParse("Hosting") returns false.
                NameLookup.Add(item.Name, item);
            }
        }

        public static explicit operator int(SubAccountType type)
        {
            return type.Value;
        }

        public static explicit operator SubAccountType(int type)
        {
            // (SubAccountType)2 returns the Solution Provider item; 4 or a negative value throws
            // IndexOutOfRangeException.
            return ValueLookup[type];
        }

        public static bool TryParse(string text, out SubAccountType value)
        {
            return NameLookup.TryGetValue(text, out value);
        }

        public static SubAccountType Parse(string text)
        {
            SubAccountType value;
            // Unknown text, including a property name that differs from the item's text name,
            // throws a parameterless ArgumentException.
            if (!TryParse(text, out value))
                throw new ArgumentException();
            return value;
        }

        public static bool operator ==(SubAccountType a, SubAccountType b)
        {
            if (object.ReferenceEquals(a, null))
                return object.ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(SubAccountType a, SubAccountType b)
        {
            if (object.ReferenceEquals(a, null))
                return !object.ReferenceEquals(b, null);
            return !a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            // Comparing values makes a deserialized copy equal to the shared instance.
            return (obj is SubAccountType) &&
                ((obj as SubAccountType).Value == Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Returns the item with value 0, whose text name is "Affiliate".
        /// </summary>
        public static SubAccountType None
        {
            get { return AllItems[0]; }
        }

        /// <summary>
        /// Determines if this sub account type is an affiliate
        /// </summary>
        public bool IsNone
        {
            // True for value 0, the same item that the None property returns.
            get { return (Value == AllItems[0].Value); }
        }

        /// <summary>
        /// Gets a developer sub account type
        /// </summary>
        public static SubAccountType Developer
        {
            get { return AllItems[1]; }
        }

        /// <summary>
        /// Determines if this sub account type is a developer
        /// </summary>
        public bool IsDeveloper
        {
            get { return (Value == AllItems[1].Value); }
        }

        /// <summary>
        /// Returns the item with value 2, named "Solution Provider".
        /// </summary>
        public static SubAccountType SolutionProvider
        {
            get { return AllItems[2]; }
        }

        /// <summary>
        /// Determines if this sub account type is a Solution Provider
        /// </summary>
        public bool IsSolutionProvider
        {
            get { return (Value == AllItems[2].Value); }
        }

        /// <summary>
        /// Returns the item with value 3, named "Hosting Partner".
        /// </summary>
        public static SubAccountType Hosting
        {
            get { return AllItems[3]; }
        }

        /// <summary>
        /// Determines if this sub account type is a Hosting Parnter 
        /// </summary>
        public bool IsHosting
        {
            get { return (Value == AllItems[3].Value); }
        }
    }
}
