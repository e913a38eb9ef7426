using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
	/// <summary>
	/// OrderStatus class.
	/// </summary>
	/// <remarks>
    /// <see cref="PelvaVio.Core.EnumeratedValue"></see>
	/// </remarks>
    [System.Serializable]
	public sealed class OrderStatus : EnumeratedValue
	{
		#region Fields
        /// <summary>
        /// This constant is not read by any of the code in this class.
        /// </summary>
        private const int BaseOffset = 0;

		/// <summary>
		/// The array is sized to the 4 defined values, so each Value must fall in the range 0 to 3.
		/// </summary>
		private static readonly OrderStatus[] ValueLookup = new OrderStatus[4];
		/// <summary>
		/// Names are matched case-insensitively, and the display text including its space is the
		/// key, for example "In Progress".
		/// </summary>
		private static readonly Dictionary<string, OrderStatus> NameLookup = new Dictionary<string, OrderStatus>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Gets defined values for OrderStatus as <see cref="PelvaVio.Core.EnumeratedValue"/> instances.
		/// </summary>
		/// <value>The enum zero based indexed array of.</value>
		/// <remarks>
		/// <para>
		/// The defined OrderStatus instances are:
		/// <list type="ordered">
        /// 	<item>
		/// 		<term>Pending</term>
		/// 		<description>The order is pending, waiting to be started</description>
		/// 	</item>
        ///     	<item>
		/// 		<term>In Progress</term>
		/// 		<description>The order is currently in progress</description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Completed</term>
		/// 		<description>The order has completed</description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Failed</term>
		/// 		<description>The order has failed</description>
		/// 	</item>
        /// </list>
		/// </para>
		/// </remarks>
		/// <returns>
		/// All defined OrderStatus instances.
		/// </returns>
		public static readonly OrderStatus[] AllItems = null;

		/// <summary>
		/// Gets which defined values for OrderStatus are allowed for use.
		/// </summary>
		/// <value>The active filtered list value.</value>
		/// <remarks>Active values defined by <see cref="System.Boolean"/><c>true</c>.</remarks>
		/// <returns>
		/// Filtered array of Active values.
		/// </returns>
		public static readonly OrderStatus[] ActiveItems = null;
		#endregion

		#region Constructors and Destructors

        static OrderStatus()
		{
			// Each item's position in this array must equal its Value, because the static
			// properties index by position.
			AllItems = new OrderStatus[] {
				new OrderStatus(0, "Pending", true),
				new OrderStatus(1, "In Progress", true),
				new OrderStatus(2, "Completed", true),
				new OrderStatus(3, "Failed", true)
			};

			// All four statuses are active.
			ActiveItems = new OrderStatus[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3] };

			foreach(OrderStatus item in AllItems)
			{
                // A Value of 4 or more here would throw during type initialization.
                ValueLookup[item.Value] = item;
				// Two names that differ only in case would make Add throw, and the type would fail
				// to initialize.
				NameLookup.Add(item.Name, item);
			}
		}

        private OrderStatus(int value, string name, bool active) : base(value, name, active)
        {
        }
		#endregion

		#region Enum Support

		/// <summary>
		/// Performs an explicit conversion from <see cref="OrderStatus"/> to <see cref="System.Int32"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The value stored in this type.</returns>
		public static explicit operator int(OrderStatus type)
		{
			return type.Value;
		}

		/// <summary>
		/// Performs an explicit conversion from <see cref="System.Int32"/> to <see cref="OrderStatus"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The result of the conversion.</returns>
		public static explicit operator OrderStatus(int type)
		{
			// An integer outside 0 to 3 throws IndexOutOfRangeException.
			return ValueLookup[type];
		}

        /// <summary>
        /// Tries to convert the given text into a value of <see cref="OrderStatus"/>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty. Represents a text description of the enumeration that should be parsed. May not be Null.</param>
        /// <param name="value">Returns by way of an out parameter that must be declared of type <see cref="OrderStatus"/>. Will be set to the value of the description parameter. If the return value is false, will be set to default(OrderStatus).</param> 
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
        public static bool TryParse(string text, out OrderStatus value)
        {
        	// A null text makes the dictionary throw ArgumentNullException rather than return
        	// false.
        	return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Converts a text description to the associated value of <see cref="OrderStatus"></see>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty.
        /// Represents a text description of the enumeration that should be parsed.</param>
		/// <returns>
		/// The resulting value.
		/// </returns>
        /// <remarks>
        /// The parameter comparison is case insensitive.
        /// <para>
		/// Returns a <see cref="OrderStatus"></see> value given a text description or throws ArgumentException
		/// if not found.
		/// </para>
		/// </remarks>
        public static OrderStatus Parse(string text)
        {
            OrderStatus tmp;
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
		public static bool operator ==(OrderStatus a, OrderStatus b)
		{
			// The casts to object avoid calling this operator again, which would recurse.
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
		public static bool operator !=(OrderStatus a, OrderStatus b)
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
		/// The object must be another instance of <see cref="OrderStatus"/>.
		/// The compare is performed wrt the value of the instance of type <see cref="OrderStatus"/>.
		/// </remarks>
		public override bool Equals(object obj)
		{
			// Equality rests on Value alone, not on the name or the active flag.
			return obj is OrderStatus && ((OrderStatus) obj).Value == this.Value;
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
		/// Gets OrderStatus.Pending instance.
		/// </summary>
		/// <value>
		/// The pending.
		/// </value>
		/// <returns>
		/// The instance of <see cref="OrderStatus"></see>.
		/// </returns>
		/// <remarks>
		/// The order is pending, waiting to be started
		/// </remarks>
		public static OrderStatus Pending
		{
			get { return AllItems[0]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is pending.
        /// </summary>
        /// <value>
		/// true if pending or false.
		/// </value>
        public bool IsPending
        {
        	get { return this.Value == AllItems[0].Value; }
        }

		/// <summary>
		/// Gets OrderStatus.InProgress instance.
		/// </summary>
		/// <value>
		/// The in progress.
		/// </value>
		/// <returns>
		/// The instance of <see cref="OrderStatus"></see>.
		/// </returns>
		/// <remarks>
		/// The order is currently in progress
		/// </remarks>
		public static OrderStatus InProgress
		{
			get { return AllItems[1]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is in progress.
        /// </summary>
        /// <value>
		/// true if in progress or false.
		/// </value>
        public bool IsInProgress
        {
        	get { return this.Value == AllItems[1].Value; }
        }

		/// <summary>
		/// Gets OrderStatus.Completed instance.
		/// </summary>
		/// <value>
		/// The completed.
		/// </value>
		/// <returns>
		/// The instance of <see cref="OrderStatus"></see>.
		/// </returns>
		/// <remarks>
		/// The order has completed
		/// </remarks>
		public static OrderStatus Completed
		{
			get { return AllItems[2]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is completed.
        /// </summary>
        /// <value>
		/// true if completed or false.
		/// </value>
        public bool IsCompleted
        {
        	get { return this.Value == AllItems[2].Value; }
        }

		/// <summary>
		/// Gets OrderStatus.Failed instance.
		/// </summary>
		/// <value>
		/// The failed.
		/// </value>
		/// <returns>
		/// The instance of <see cref="OrderStatus"></see>.
		/// </returns>
		/// <remarks>
		/// The order has failed
		/// </remarks>
		public static OrderStatus Failed
		{
			get { return AllItems[3]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is failed.
        /// </summary>
        /// <value>
		/// true if failed or false.
		/// </value>
        public bool IsFailed
        {
        	get { return this.Value == AllItems[3].Value; }
        }

		#endregion
	}
}
