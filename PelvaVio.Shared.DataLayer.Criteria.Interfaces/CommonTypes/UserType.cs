using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    /// <summary>
    /// A fixed set of user types, indexed by position in AllItems. Values 0 to 4 match the array
    /// positions.
    /// </summary>
    [Serializable]
    public sealed class UserType : EnumeratedValue
    {
        private const Int32 BaseOffset = 0;

        private UserType(Int32 value, String name, Boolean active)
            : base(value, name, active) { }

        /// <summary>
        /// Simple support for converting enum to int. Returns the ordinal.
        /// </summary>
        /// <param name="type">Enum value to convert.</param>
        /// <returns>Ordinal of <paramref name="type"/>.</returns>
        public static explicit operator Int32(UserType type)
        {
            return type.Value;
        }
        /// <summary>
        /// Simple support for converting int to enum. Trys to find enum using ordinal.
        /// </summary>
        /// <param name="type">Int value to convert.</param>
        /// <returns>UserType enum equivilent to <paramref name="type"/> if any exist for that ordinal.</returns>
        /// <exception cref="IndexOutOfRangeException">Throws if the given ordinal value is not recognized.</exception>
        public static explicit operator UserType(Int32 type)
        {
            // The lookup array holds 5 entries, so an ordinal outside 0 to 4 throws
            // IndexOutOfRangeException.
            return ValueLookup[type];
        }

        /// <summary>
        /// Implementation of .NET Enum.TryParse(...,...) method. Trys to find a matching name.
        /// </summary>
        /// <param name="text">String naming enum member.</param>
        /// <param name="value">Output enum if exists.</param>
        /// <returns>Boolean whether <paramref name="text"/> was found and <paramref name="value"/> is set.</returns>
        public static Boolean TryParse(String text, out UserType value)
        {
            // Names match ignoring case, against display names such as "(All)" and
            // "Guests+Clients".
            return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Implementation of .NET Enum.Parse(...) method. Uses TryParse and throws if not found.
        /// </summary>
        /// <param name="text">String naming enum member.</param>
        /// <returns>Output enum if exists.</returns>
        public static UserType Parse(String text)
        {
            UserType value;

            if (!TryParse(text, out value))
            {
                // Thrown with no message for any name that is not known.
                throw new ArgumentException();
            }

            return value;
        }

        #region Operators / Equals / Getters

        public static Boolean operator ==(UserType a, UserType b)
        {
            if (ReferenceEquals(a, null))
            {
                return ReferenceEquals(b, null);
            }

            // Equality compares only Value, not Name or the active flag.
            return a.Equals(b);
        }
        public static Boolean operator !=(UserType a, UserType b)
        {
            if (ReferenceEquals(a, null))
            {
                return !ReferenceEquals(b, null);
            }

            return !a.Equals(b);
        }
        public override Boolean Equals(Object obj)
        {
            return (obj is UserType) && (((UserType)obj).Value == Value);
        }
        public override Int32 GetHashCode()
        {
            return Value.GetHashCode();
        }

        public static UserType All
        {
            get
            {
                return AllItems[0];
            }
        }
        public Boolean IsAll
        {
            get
            {
                return (Value == All.Value);
            }
        }

        public static UserType Users
        {
            get
            {
                return AllItems[1];
            }
        }
        public Boolean IsUsers
        {
            get
            {
                return (Value == Users.Value);
            }
        }

        public static UserType Guests
        {
            get
            {
                return AllItems[2];
            }
        }
        public Boolean IsGuests
        {
            get
            {
                return (Value == Guests.Value);
            }
        }

        public static UserType GuestsClients
        {
            get
            {
                return AllItems[3];
            }
        }
        public Boolean IsGuestsClients
        {
            get
            {
                return (Value == GuestsClients.Value);
            }
        }

        public static UserType Clients
        {
            get
            {
                return AllItems[4];
            }
        }
        public Boolean IsClients
        {
            get
            {
                return (Value == Clients.Value);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// The array size must equal the number of items. A new item with a value of 5 or more
        /// would throw in the static constructor.
        /// </summary>
        private static readonly UserType[] ValueLookup = new UserType[5];
        private static readonly Dictionary<String, UserType> NameLookup = new Dictionary<String, UserType>(StringComparer.OrdinalIgnoreCase);


        public static readonly UserType[] AllItems = null;

        public static readonly UserType[] ActiveItems = null;

        #endregion

        #region Static Constructor
        static UserType()
        {
            AllItems = new[] {
                 new UserType(0, /* */ "(All)", true),
                 new UserType(1, /* */ "Users", true),
                 new UserType(2, /* */ "Guests", true),
                 new UserType(3, /* */ "Guests+Clients", true),
                 new UserType(4, /* */ "Clients", true)
                 };

            // Lists every item, because all of them are created active.
            ActiveItems = new[] {AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[4]};

            foreach (var item in AllItems)
            {
                // Throws if two items share a value outside the array bounds. NameLookup.Add
                // throws on a name repeated ignoring case.
                ValueLookup[item.Value] = item;
                NameLookup.Add(item.Name, item);
            }
        }
        #endregion
    }
}
