using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
	/// <summary>
	/// TrialDurationType class.
	/// </summary>
	/// <remarks>
    /// <see cref="PelvaVio.Core.EnumeratedValue"></see>
	/// </remarks>
    [System.Serializable]
	public sealed class TrialDurationType : EnumeratedValue
	{
		#region Fields
        /// <summary>
        /// This constant is not read by any of the code in this class.
        /// </summary>
        private const int BaseOffset = 0;

		/// <summary>
		/// The array is sized to exactly two values, so only 0 (Day) and 1 (Month) can be stored.
		/// </summary>
		private static readonly TrialDurationType[] ValueLookup = new TrialDurationType[2];
		/// <summary>
		/// "DAY" and "day" both parse to Day.
		/// </summary>
		private static readonly Dictionary<string, TrialDurationType> NameLookup = new Dictionary<string, TrialDurationType>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Gets defined values for TrialDurationType as <see cref="PelvaVio.Core.EnumeratedValue"/> instances.
		/// </summary>
		/// <value>The enum zero based indexed array of.</value>
		/// <remarks>
		/// <para>
		/// The defined TrialDurationType instances are:
		/// <list type="ordered">
        /// 	<item>
		/// 		<term>Day</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Month</term>
		/// 		<description></description>
		/// 	</item>
        /// </list>
		/// </para>
		/// </remarks>
		/// <returns>
		/// All defined TrialDurationType instances.
		/// </returns>
		public static readonly TrialDurationType[] AllItems = null;

		/// <summary>
		/// Gets which defined values for TrialDurationType are allowed for use.
		/// </summary>
		/// <value>The active filtered list value.</value>
		/// <remarks>Active values defined by <see cref="System.Boolean"/><c>true</c>.</remarks>
		/// <returns>
		/// Filtered array of Active values.
		/// </returns>
		public static readonly TrialDurationType[] ActiveItems = null;
		#endregion

		#region Constructors and Destructors

        static TrialDurationType()
		{
			// Position in this array must equal Value, because Day and Month are read by index.
			AllItems = new TrialDurationType[] {
				new TrialDurationType(0, "Day", true),
				new TrialDurationType(1, "Month", true)
			};

			ActiveItems = new TrialDurationType[] { AllItems[0], AllItems[1] };

			foreach(TrialDurationType item in AllItems)
			{
                // A Value of 2 or more would throw while the type initializes.
                ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

        private TrialDurationType(int value, string name, bool active) : base(value, name, active)
        {
        }
		#endregion

		#region Enum Support

		/// <summary>
		/// Performs an explicit conversion from <see cref="TrialDurationType"/> to <see cref="System.Int32"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The value stored in this type.</returns>
		public static explicit operator int(TrialDurationType type)
		{
			return type.Value;
		}

		/// <summary>
		/// Performs an explicit conversion from <see cref="System.Int32"/> to <see cref="TrialDurationType"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The result of the conversion.</returns>
		public static explicit operator TrialDurationType(int type)
		{
			// Any integer other than 0 or 1 throws IndexOutOfRangeException.
			return ValueLookup[type];
		}

        /// <summary>
        /// Tries to convert the given text into a value of <see cref="TrialDurationType"/>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty. Represents a text description of the enumeration that should be parsed. May not be Null.</param>
        /// <param name="value">Returns by way of an out parameter that must be declared of type <see cref="TrialDurationType"/>. Will be set to the value of the description parameter. If the return value is false, will be set to default(TrialDurationType).</param> 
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
        public static bool TryParse(string text, out TrialDurationType value)
        {
        	// A null text throws ArgumentNullException rather than returning false.
        	return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Converts a text description to the associated value of <see cref="TrialDurationType"></see>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty.
        /// Represents a text description of the enumeration that should be parsed.</param>
		/// <returns>
		/// The resulting value.
		/// </returns>
        /// <remarks>
        /// The parameter comparison is case insensitive.
        /// <para>
		/// Returns a <see cref="TrialDurationType"></see> value given a text description or throws ArgumentException
		/// if not found.
		/// </para>
		/// </remarks>
        public static TrialDurationType Parse(string text)
        {
            TrialDurationType tmp;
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
		public static bool operator ==(TrialDurationType a, TrialDurationType b)
		{
			// The casts to object avoid calling this operator again.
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
		public static bool operator !=(TrialDurationType a, TrialDurationType b)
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
		/// The object must be another instance of <see cref="TrialDurationType"/>.
		/// The compare is performed wrt the value of the instance of type <see cref="TrialDurationType"/>.
		/// </remarks>
		public override bool Equals(object obj)
		{
			// Equality compares Value only.
			return obj is TrialDurationType && ((TrialDurationType) obj).Value == this.Value;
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
		/// Gets TrialDurationType.Day instance.
		/// </summary>
		/// <value>
		/// The day.
		/// </value>
		/// <returns>
		/// The instance of <see cref="TrialDurationType"></see>.
		/// </returns>
		public static TrialDurationType Day
		{
			get { return AllItems[0]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is day.
        /// </summary>
        /// <value>
		/// true if day or false.
		/// </value>
        public bool IsDay
        {
        	get { return this.Value == AllItems[0].Value; }
        }

		/// <summary>
		/// Gets TrialDurationType.Month instance.
		/// </summary>
		/// <value>
		/// The month.
		/// </value>
		/// <returns>
		/// The instance of <see cref="TrialDurationType"></see>.
		/// </returns>
		public static TrialDurationType Month
		{
			get { return AllItems[1]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is month.
        /// </summary>
        /// <value>
		/// true if month or false.
		/// </value>
        public bool IsMonth
        {
        	get { return this.Value == AllItems[1].Value; }
        }

		#endregion
	}
}
