using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    /// <summary>
    /// View modes, with values 0 and 1 equal to their positions in AllItems.
    /// </summary>
    [Serializable]
    public sealed class ViewType : EnumeratedValue
    {
        private const Int32 BaseOffset = 0;

        private ViewType(Int32 value, String name, Boolean active)
            : base(value, name, active) { }

        /// <summary>
        /// Simple support for converting enum to int. Returns the ordinal.
        /// </summary>
        /// <param name="type">Enum value to convert.</param>
        /// <returns>Ordinal of <paramref name="type"/>.</returns>
        public static explicit operator Int32(ViewType type)
        {
            return type.Value;
        }
        /// <summary>
        /// Simple support for converting int to enum. Trys to find enum using ordinal.
        /// </summary>
        /// <param name="type">Int value to convert.</param>
        /// <returns>ViewType enum equivilent to <paramref name="type"/> if any exist for that ordinal.</returns>
        /// <exception cref="IndexOutOfRangeException">Throws if the given ordinal value is not recognized.</exception>
        public static explicit operator ViewType(Int32 type)
        {
            // Any ordinal other than 0 or 1 throws IndexOutOfRangeException.
            return ValueLookup[type];
        }

        /// <summary>
        /// Implementation of .NET Enum.TryParse(...,...) method. Trys to find a matching name.
        /// </summary>
        /// <param name="text">String naming enum member.</param>
        /// <param name="value">Output enum if exists.</param>
        /// <returns>Boolean whether <paramref name="text"/> was found and <paramref name="value"/> is set.</returns>
        public static Boolean TryParse(String text, out ViewType value)
        {
            return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Implementation of .NET Enum.Parse(...) method. Uses TryParse and throws if not found.
        /// </summary>
        /// <param name="text">String naming enum member.</param>
        /// <returns>Output enum if exists.</returns>
        public static ViewType Parse(String text)
        {
            ViewType value;

            if (!TryParse(text, out value))
            {
                throw new ArgumentException();
            }

            return value;
        }

        #region Operators / Equals / Getters

        public static Boolean operator ==(ViewType a, ViewType b)
        {
            if (ReferenceEquals(a, null))
            {
                return ReferenceEquals(b, null);
            }

            return a.Equals(b);
        }
        public static Boolean operator !=(ViewType a, ViewType b)
        {
            if (ReferenceEquals(a, null))
            {
                return !ReferenceEquals(b, null);
            }

            return !a.Equals(b);
        }
        public override Boolean Equals(Object obj)
        {
            return (obj is ViewType) && (((ViewType)obj).Value == Value);
        }
        public override Int32 GetHashCode()
        {
            return Value.GetHashCode();
        }

        public static ViewType Power
        {
            get
            {
                return AllItems[0];
            }
        }
        public Boolean IsPower
        {
            get
            {
                return (Value == Power.Value);
            }
        }

        public static ViewType Simple
        {
            get
            {
                return AllItems[1];
            }
        }
        public Boolean IsSimple
        {
            get
            {
                return (Value == Simple.Value);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Sized for exactly two items. Adding an item here also means growing this array.
        /// </summary>
        private static readonly ViewType[] ValueLookup = new ViewType[2];
        private static readonly Dictionary<String, ViewType> NameLookup = new Dictionary<String, ViewType>(StringComparer.OrdinalIgnoreCase);


        public static readonly ViewType[] AllItems = null;

        public static readonly ViewType[] ActiveItems = null;

        #endregion

        #region Static Constructor
        static ViewType()
        {
            AllItems = new[] {
                 new ViewType(0, /* */ "Advanced", true),
                 new ViewType(1, /* */ "Files and Folders", true)
                 };

            ActiveItems = new[] {AllItems[0], AllItems[1]};

            foreach (var item in AllItems)
            {
                // The item's Value is used as the array index, so values must stay between 0 and
                // 1.
                ValueLookup[item.Value] = item;
                NameLookup.Add(item.Name, item);
            }
        }
        #endregion
    }
}
