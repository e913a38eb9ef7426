using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
	/// <summary>
	/// Vault roles. The getters pick items by their position in AllItems, not by Value, and the two
	/// differ: Selective is position 3 with value 4, and No access is position 5 with value 3.
	/// </summary>
	[Serializable]
    public sealed class VaultRole : EnumeratedValue
    {
        /// <summary>
        /// Simple support for converting enum to int. Returns the ordinal.
        /// </summary>
        /// <param name="type">Enum value to convert.</param>
        /// <returns>Ordinal of <paramref name="type"/>.</returns>
        public static explicit operator Int32(VaultRole type)
        {
            return type.Value;
        }

        /// <summary>
        /// Simple support for converting int to enum. Trys to find enum using ordinal.
        /// </summary>
        /// <param name="type">Int value to convert.</param>
        /// <returns>VaultRole enum equivilent to <paramref name="type"/> if any exist for that ordinal.</returns>
        /// <exception cref="KeyNotFoundException">Throws if the given ordinal value is not recognized.</exception>
        public static explicit operator VaultRole(Int32 type)
        {
            // A dictionary lookup, so an unknown ordinal throws KeyNotFoundException.
            return ValueLookup[type];
        }

        /// <summary>
        /// Implementation of .NET Enum.TryParse(...,...) method. Trys to find a matching name.
        /// </summary>
        /// <param name="text">String naming enum member.</param>
        /// <param name="value">Output enum if exists.</param>
        /// <returns>Boolean whether <paramref name="text"/> was found and <paramref name="value"/> is set.</returns>
        public static Boolean TryParse(String text, out VaultRole value)
        {
            return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Implementation of .NET Enum.Parse(...) method. Uses TryParse and throws if not found.
        /// </summary>
        /// <param name="text">String naming enum member.</param>
        /// <returns>Output enum if exists.</returns>
        public static VaultRole Parse(String text)
        {
            VaultRole value;

            if (!TryParse(text, out value))
            {
                throw new ArgumentException();
            }

            return value;
        }

        #region Operators / Equals / Getters

        public static Boolean operator ==(VaultRole a, VaultRole b)
        {
            if (ReferenceEquals(a, null))
            {
                return ReferenceEquals(b, null);
            }

            return a.Equals(b);
        }
        public static Boolean operator !=(VaultRole a, VaultRole b)
        {
            if (ReferenceEquals(a, null))
            {
                return !ReferenceEquals(b, null);
            }

            return !a.Equals(b);
        }
        public override Boolean Equals(Object obj)
        {
            return (obj is VaultRole) && (((VaultRole)obj).Value == Value);
        }
        public override Int32 GetHashCode()
        {
            return Value.GetHashCode();
        }

        public static VaultRole VaultManager
        {
            get
            {
                // These position indexes must follow the order of the AllItems initializer. They
                // are not the role values.
                return AllItems[0];
            }
        }
        public Boolean IsVaultManager
        {
            get
            {
                return (Value == VaultManager.Value);
            }
        }
        public static VaultRole VaultFullAccess
        {
            get
            {
                return AllItems[1];
            }
        }
        public Boolean IsVaultFullAccess
        {
            get
            {
                return (Value == VaultFullAccess.Value);
            }
        }
        public static VaultRole VaultInbox
        {
            get
            {
                return AllItems[2];
            }
        }
        public Boolean IsVaultInbox
        {
            get
            {
                return (Value == VaultInbox.Value);
            }
        }
        public static VaultRole Custom
        {
            get
            {
                return AllItems[3];
            }
        }
        public Boolean IsCustom
        {
            get
            {
                return (Value == Custom.Value);
            }
        }
        public static VaultRole Legacy
        {
            get
            {
                return AllItems[4];
            }
        }
        public Boolean IsLegacy
        {
            get
            {
                return (Value == Legacy.Value);
            }
        }
        public static VaultRole None
        {
            get
            {
                return AllItems[5];
            }
        }
        public Boolean IsNone
        {
            get
            {
                return (Value == None.Value);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Keyed by value, because the values are not contiguous with the positions.
        /// </summary>
        private static readonly Dictionary<int, VaultRole> ValueLookup = new Dictionary<int, VaultRole>();
        private static readonly Dictionary<string, VaultRole> NameLookup = new Dictionary<string, VaultRole>(StringComparer.OrdinalIgnoreCase);


        public static readonly VaultRole[] AllItems = null;

        public static readonly VaultRole[] ActiveItems = null;

        #endregion

        #region Static Constructor
        static VaultRole()
        {
            // Reordering these entries changes which role each static getter returns.
            AllItems = new[] {
                 new VaultRole(00, /* */ "Vault Manager", true),
                 new VaultRole(01, /* */ "Full access", true),
                 new VaultRole(02, /* */ "Inbox-only", true),
                 new VaultRole(04, /* */ "Selective", true),
                 new VaultRole(05, /* */ "Legacy", false),
                 new VaultRole(03, /* */ "No access", true)
                 };

            ActiveItems = new[] {AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[5]};

            foreach (var item in AllItems)
            {
                // The indexer silently overwrites a repeated value. NameLookup.Add throws on a
                // repeated name.
                ValueLookup[item.Value] = item;
                NameLookup.Add(item.Name, item);
            }
        }
        #endregion

        private VaultRole(int value, String name, Boolean active)
            : base(value, name, active) { }
    }
}
