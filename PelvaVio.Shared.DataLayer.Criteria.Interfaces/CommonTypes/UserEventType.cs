using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
	/// <summary>
	/// UserEventType class.
	/// </summary>
	/// <remarks>
    /// <see cref="PelvaVio.Core.EnumeratedValue"></see>
	/// </remarks>
    [System.Serializable]
	public sealed class UserEventType : EnumeratedValue
	{
		#region Fields
        /// <summary>
        /// This constant is not read by any of the code in this class.
        /// </summary>
        private const int BaseOffset = 0;

		/// <summary>
		/// The array is sized to the 5 events, so Values must be 0 to 4 with no gaps.
		/// </summary>
		private static readonly UserEventType[] ValueLookup = new UserEventType[5];
		/// <summary>
		/// Names are keys without spaces, for example "OptOutNotification", and match
		/// case-insensitively.
		/// </summary>
		private static readonly Dictionary<string, UserEventType> NameLookup = new Dictionary<string, UserEventType>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Gets defined values for UserEventType as <see cref="PelvaVio.Core.EnumeratedValue"/> instances.
		/// </summary>
		/// <value>The enum zero based indexed array of.</value>
		/// <remarks>
		/// <para>
		/// The defined UserEventType instances are:
		/// <list type="ordered">
        /// 	<item>
		/// 		<term>Create</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Activate</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Expire</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Notification</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>OptOutNotification</term>
		/// 		<description></description>
		/// 	</item>
        /// </list>
		/// </para>
		/// </remarks>
		/// <returns>
		/// All defined UserEventType instances.
		/// </returns>
		public static readonly UserEventType[] AllItems = null;

		/// <summary>
		/// Gets which defined values for UserEventType are allowed for use.
		/// </summary>
		/// <value>The active filtered list value.</value>
		/// <remarks>Active values defined by <see cref="System.Boolean"/><c>true</c>.</remarks>
		/// <returns>
		/// Filtered array of Active values.
		/// </returns>
		public static readonly UserEventType[] ActiveItems = null;
		#endregion

		#region Constructors and Destructors

        static UserEventType()
		{
			// Array order must match Value, because the Create to OptOutNotification properties
			// index by position.
			AllItems = new UserEventType[] {
				new UserEventType(0, "Create", true),
				new UserEventType(1, "Activate", true),
				new UserEventType(2, "Expire", true),
				new UserEventType(3, "Notification", true),
				new UserEventType(4, "OptOutNotification", true)
			};

			ActiveItems = new UserEventType[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[4] };

			foreach(UserEventType item in AllItems)
			{
                // Adding an event with a Value beyond 4 requires growing ValueLookup, or type
                // initialization throws.
                ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

        private UserEventType(int value, string name, bool active) : base(value, name, active)
        {
        }
		#endregion

		#region Enum Support

		/// <summary>
		/// Performs an explicit conversion from <see cref="UserEventType"/> to <see cref="System.Int32"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The value stored in this type.</returns>
		public static explicit operator int(UserEventType type)
		{
			return type.Value;
		}

		/// <summary>
		/// Performs an explicit conversion from <see cref="System.Int32"/> to <see cref="UserEventType"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The result of the conversion.</returns>
		public static explicit operator UserEventType(int type)
		{
			// An integer outside 0 to 4 throws IndexOutOfRangeException.
			return ValueLookup[type];
		}

        /// <summary>
        /// Tries to convert the given text into a value of <see cref="UserEventType"/>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty. Represents a text description of the enumeration that should be parsed. May not be Null.</param>
        /// <param name="value">Returns by way of an out parameter that must be declared of type <see cref="UserEventType"/>. Will be set to the value of the description parameter. If the return value is false, will be set to default(UserEventType).</param> 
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
        public static bool TryParse(string text, out UserEventType value)
        {
        	// A null text throws ArgumentNullException from the dictionary.
        	return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Converts a text description to the associated value of <see cref="UserEventType"></see>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty.
        /// Represents a text description of the enumeration that should be parsed.</param>
		/// <returns>
		/// The resulting value.
		/// </returns>
        /// <remarks>
        /// The parameter comparison is case insensitive.
        /// <para>
		/// Returns a <see cref="UserEventType"></see> value given a text description or throws ArgumentException
		/// if not found.
		/// </para>
		/// </remarks>
        public static UserEventType Parse(string text)
        {
            UserEventType tmp;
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
		public static bool operator ==(UserEventType a, UserEventType b)
		{
			// The casts to object skip this operator so the null test does not recurse.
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
		public static bool operator !=(UserEventType a, UserEventType b)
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
		/// The object must be another instance of <see cref="UserEventType"/>.
		/// The compare is performed wrt the value of the instance of type <see cref="UserEventType"/>.
		/// </remarks>
		public override bool Equals(object obj)
		{
			// Two instances are equal when their Values match.
			return obj is UserEventType && ((UserEventType) obj).Value == this.Value;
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
		/// Gets UserEventType.Create instance.
		/// </summary>
		/// <value>
		/// The create.
		/// </value>
		/// <returns>
		/// The instance of <see cref="UserEventType"></see>.
		/// </returns>
		public static UserEventType Create
		{
			get { return AllItems[0]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is create.
        /// </summary>
        /// <value>
		/// true if create or false.
		/// </value>
        public bool IsCreate
        {
        	get { return this.Value == AllItems[0].Value; }
        }

		/// <summary>
		/// Gets UserEventType.Activate instance.
		/// </summary>
		/// <value>
		/// The activate.
		/// </value>
		/// <returns>
		/// The instance of <see cref="UserEventType"></see>.
		/// </returns>
		public static UserEventType Activate
		{
			get { return AllItems[1]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is activate.
        /// </summary>
        /// <value>
		/// true if activate or false.
		/// </value>
        public bool IsActivate
        {
        	get { return this.Value == AllItems[1].Value; }
        }

		/// <summary>
		/// Gets UserEventType.Expire instance.
		/// </summary>
		/// <value>
		/// The expire.
		/// </value>
		/// <returns>
		/// The instance of <see cref="UserEventType"></see>.
		/// </returns>
		public static UserEventType Expire
		{
			get { return AllItems[2]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is expire.
        /// </summary>
        /// <value>
		/// true if expire or false.
		/// </value>
        public bool IsExpire
        {
        	get { return this.Value == AllItems[2].Value; }
        }

		/// <summary>
		/// Gets UserEventType.Notification instance.
		/// </summary>
		/// <value>
		/// The notification.
		/// </value>
		/// <returns>
		/// The instance of <see cref="UserEventType"></see>.
		/// </returns>
		public static UserEventType Notification
		{
			get { return AllItems[3]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is notification.
        /// </summary>
        /// <value>
		/// true if notification or false.
		/// </value>
        public bool IsNotification
        {
        	get { return this.Value == AllItems[3].Value; }
        }

		/// <summary>
		/// Gets UserEventType.OptOutNotification instance.
		/// </summary>
		/// <value>
		/// The opt out notification.
		/// </value>
		/// <returns>
		/// The instance of <see cref="UserEventType"></see>.
		/// </returns>
		public static UserEventType OptOutNotification
		{
			get { return AllItems[4]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is opt out notification.
        /// </summary>
        /// <value>
		/// true if opt out notification or false.
		/// </value>
        public bool IsOptOutNotification
        {
        	get { return this.Value == AllItems[4].Value; }
        }

		#endregion
	}
}
