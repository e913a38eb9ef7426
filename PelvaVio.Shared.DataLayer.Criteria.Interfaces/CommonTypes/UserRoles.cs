using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
	/// <summary>
	/// UserRoles class.
	/// </summary>
	/// <remarks>
    /// <see cref="PelvaVio.Core.EnumeratedValue"></see>
	/// </remarks>
    [System.Serializable]
	public sealed class UserRoles : EnumeratedValue
	{
		#region Fields
        /// <summary>
        /// This constant is not read by any of the code in this class.
        /// </summary>
        private const int BaseOffset = 0;

		/// <summary>
		/// The array holds 5 roles, so Values must be 0 to 4.
		/// </summary>
		private static readonly UserRoles[] ValueLookup = new UserRoles[5];
		/// <summary>
		/// Parsing uses the display names, so "Sales Approver" with its space parses, while
		/// "SalesApprover" does not.
		/// </summary>
		private static readonly Dictionary<string, UserRoles> NameLookup = new Dictionary<string, UserRoles>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Gets defined values for UserRoles as <see cref="PelvaVio.Core.EnumeratedValue"/> instances.
		/// </summary>
		/// <value>The enum zero based indexed array of.</value>
		/// <remarks>
		/// <para>
		/// The defined UserRoles instances are:
		/// <list type="ordered">
        /// 	<item>
		/// 		<term>None</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Administrator</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>User</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Sales</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>SalesApprover</term>
		/// 		<description></description>
		/// 	</item>
        /// </list>
		/// </para>
		/// </remarks>
		/// <returns>
		/// All defined UserRoles instances.
		/// </returns>
		public static readonly UserRoles[] AllItems = null;

		/// <summary>
		/// Gets which defined values for UserRoles are allowed for use.
		/// </summary>
		/// <value>The active filtered list value.</value>
		/// <remarks>Active values defined by <see cref="System.Boolean"/><c>true</c>.</remarks>
		/// <returns>
		/// Filtered array of Active values.
		/// </returns>
		public static readonly UserRoles[] ActiveItems = null;
		#endregion

		#region Constructors and Destructors

        static UserRoles()
		{
			// Position in this array must equal Value, because the None to SalesApprover
			// properties index by position.
			AllItems = new UserRoles[] {
				new UserRoles(0, "None", true),
				new UserRoles(1, "Administrator", true),
				new UserRoles(2, "User", true),
				new UserRoles(3, "Sales", true),
				new UserRoles(4, "Sales Approver", true)
			};

			// Every role is active, including None.
			ActiveItems = new UserRoles[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[4] };

			foreach(UserRoles item in AllItems)
			{
                ValueLookup[item.Value] = item;
				// A name duplicated ignoring case would throw here and break type initialization.
				NameLookup.Add(item.Name, item);
			}
		}

        private UserRoles(int value, string name, bool active) : base(value, name, active)
        {
        }
		#endregion

		#region Enum Support

		/// <summary>
		/// Performs an explicit conversion from <see cref="UserRoles"/> to <see cref="System.Int32"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The value stored in this type.</returns>
		public static explicit operator int(UserRoles type)
		{
			return type.Value;
		}

		/// <summary>
		/// Performs an explicit conversion from <see cref="System.Int32"/> to <see cref="UserRoles"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The result of the conversion.</returns>
		public static explicit operator UserRoles(int type)
		{
			// An integer outside 0 to 4 throws IndexOutOfRangeException.
			return ValueLookup[type];
		}

        /// <summary>
        /// Tries to convert the given text into a value of <see cref="UserRoles"/>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty. Represents a text description of the enumeration that should be parsed. May not be Null.</param>
        /// <param name="value">Returns by way of an out parameter that must be declared of type <see cref="UserRoles"/>. Will be set to the value of the description parameter. If the return value is false, will be set to default(UserRoles).</param> 
        /// <returns>
        /// <c>true</c> if the description wasparsed.
        /// </returns>
        /// <remarks>
        /// The parameter comparison is case insensitive.
        /// <para>
        /// Returns true if description maps to a defined enumeration value, false otherwise.
        /// If the parse succeeds, the value of the enumeration will be set on the out argument.
        /// </para>
        /// </remarks>
        public static bool TryParse(string text, out UserRoles value)
        {
        	// A null text throws ArgumentNullException rather than returning false.
        	return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Converts a text description to the associated value of <see cref="UserRoles"></see>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty.
        /// Represents a text description of the enumeration that should be parsed.</param>
		/// <returns>
		/// The resulting value.
		/// </returns>
        /// <remarks>
        /// The parameter comparison is case insensitive.
        /// <para>
		/// Returns a <see cref="UserRoles"></see> value given a text description or throws ArgumentException
		/// if not found.
		/// </para>
		/// </remarks>
        public static UserRoles Parse(string text)
        {
            UserRoles tmp;
            if (!TryParse(text, out tmp))
            {
                throw new ArgumentException();
            }

            return tmp;
        }

		/// <summary>
		/// See <see cref="Equals"></see> for details.
		/// </summary>
		/// <param name="a">A.</param>
		/// <param name="b">The b.</param>
		/// <returns>
		/// <c>true</c> if [is equal to] [the specified obj]; otherwise, <c>false</c>.
		/// </returns>
		/// <remarks>
        /// <see cref="PelvaVio.Core.EnumeratedValue.Equals"></see>
        /// </remarks>
		public static bool operator ==(UserRoles a, UserRoles b)
		{
			// The casts to object keep the null checks from recursing into this operator.
			if ((object)a == null)
			{
				return (object)b == null;
			}

			return a.Equals(b);
		}

		/// <summary>
		/// See <see cref="Equals"></see> for details.
		/// </summary>
		/// <param name="a">A.</param>
		/// <param name="b">The b.</param>
		/// <returns>
		/// <c>true</c> if [is not equal to] [the specified obj]; otherwise, <c>false</c>.
		/// </returns>
		/// <remarks>
        /// <see cref="PelvaVio.Core.EnumeratedValue.Equals"></see>
		/// </remarks>
		public static bool operator !=(UserRoles a, UserRoles b)
		{
			if ((object)a == null)
			{
				return !((object)b == null);
			}

			return !a.Equals(b);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
        /// <remarks>
		/// The object must be another instance of <see cref="UserRoles"/>.
		/// The compare is performed wrt the value of the instance of type <see cref="UserRoles"/>.
		/// </remarks>
		public override bool Equals(object obj)
		{
			// Equality compares Value alone.
			return obj is UserRoles && ((UserRoles) obj).Value == this.Value;
		}

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }
		#endregion

		#region Properties

		/// <summary>
		/// Gets UserRoles.None instance.
		/// </summary>
		/// <value>
		/// The none.
		/// </value>
		/// <returns>
		/// The instance of <see cref="UserRoles"></see>.
		/// </returns>
		public static UserRoles None
		{
			get { return AllItems[0]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is none.
        /// </summary>
        /// <value>
		/// true if none or false.
		/// </value>
        public bool IsNone
        {
        	get { return this.Value == AllItems[0].Value; }
        }

		/// <summary>
		/// Gets UserRoles.Administrator instance.
		/// </summary>
		/// <value>
		/// The administrator.
		/// </value>
		/// <returns>
		/// The instance of <see cref="UserRoles"></see>.
		/// </returns>
		public static UserRoles Administrator
		{
			get { return AllItems[1]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is administrator.
        /// </summary>
        /// <value>
		/// true if administrator or false.
		/// </value>
        public bool IsAdministrator
        {
        	get { return this.Value == AllItems[1].Value; }
        }

		/// <summary>
		/// Gets UserRoles.User instance.
		/// </summary>
		/// <value>
		/// The user.
		/// </value>
		/// <returns>
		/// The instance of <see cref="UserRoles"></see>.
		/// </returns>
		public static UserRoles User
		{
			get { return AllItems[2]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is user.
        /// </summary>
        /// <value>
		/// true if user or false.
		/// </value>
        public bool IsUser
        {
        	get { return this.Value == AllItems[2].Value; }
        }

		/// <summary>
		/// Gets UserRoles.Sales instance.
		/// </summary>
		/// <value>
		/// The sales.
		/// </value>
		/// <returns>
		/// The instance of <see cref="UserRoles"></see>.
		/// </returns>
		public static UserRoles Sales
		{
			get { return AllItems[3]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is sales.
        /// </summary>
        /// <value>
		/// true if sales or false.
		/// </value>
        public bool IsSales
        {
        	get { return this.Value == AllItems[3].Value; }
        }

		/// <summary>
		/// Gets UserRoles.SalesApprover instance.
		/// </summary>
		/// <value>
		/// The sales approver.
		/// </value>
		/// <returns>
		/// The instance of <see cref="UserRoles"></see>.
		/// </returns>
		public static UserRoles SalesApprover
		{
			get { return AllItems[4]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is sales approver.
        /// </summary>
        /// <value>
		/// true if sales approver or false.
		/// </value>
        public bool IsSalesApprover
        {
        	get { return this.Value == AllItems[4].Value; }
        }

		#endregion
	}
}
