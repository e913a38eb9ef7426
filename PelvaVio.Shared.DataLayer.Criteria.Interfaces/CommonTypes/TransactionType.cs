using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
	/// <summary>
	/// TransactionType class.
	/// </summary>
	/// <remarks>
    /// <see cref="PelvaVio.Core.EnumeratedValue"></see>
	/// </remarks>
    [System.Serializable]
	public sealed class TransactionType : EnumeratedValue
	{
		#region Fields
        /// <summary>
        /// This constant is not read by any of the code in this class.
        /// </summary>
        private const int BaseOffset = 0;

		/// <summary>
		/// The array is sized to the 5 defined values, so Values must be 0 to 4 with no gaps.
		/// </summary>
		private static readonly TransactionType[] ValueLookup = new TransactionType[5];
		/// <summary>
		/// The lookup is case-insensitive, so "annualprorate" parses as AnnualProRate.
		/// </summary>
		private static readonly Dictionary<string, TransactionType> NameLookup = new Dictionary<string, TransactionType>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Gets defined values for TransactionType as <see cref="PelvaVio.Core.EnumeratedValue"/> instances.
		/// </summary>
		/// <value>The enum zero based indexed array of.</value>
		/// <remarks>
		/// <para>
		/// The defined TransactionType instances are:
		/// <list type="ordered">
        /// 	<item>
		/// 		<term>Monthly</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Annual</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>AnnualProRate</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>OneTime</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Bundle</term>
		/// 		<description></description>
		/// 	</item>
        /// </list>
		/// </para>
		/// </remarks>
		/// <returns>
		/// All defined TransactionType instances.
		/// </returns>
		public static readonly TransactionType[] AllItems = null;

		/// <summary>
		/// Gets which defined values for TransactionType are allowed for use.
		/// </summary>
		/// <value>The active filtered list value.</value>
		/// <remarks>Active values defined by <see cref="System.Boolean"/><c>true</c>.</remarks>
		/// <returns>
		/// Filtered array of Active values.
		/// </returns>
		public static readonly TransactionType[] ActiveItems = null;
		#endregion

		#region Constructors and Destructors

        static TransactionType()
		{
			// Array position must match Value, because the Monthly to Bundle properties index by
			// position.
			AllItems = new TransactionType[] {
				new TransactionType(0, "Monthly", true),
				new TransactionType(1, "Annual", true),
				new TransactionType(2, "AnnualProRate", true),
				new TransactionType(3, "OneTime", true),
				new TransactionType(4, "Bundle", true)
			};

			// Every type is active.
			ActiveItems = new TransactionType[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[4] };

			foreach(TransactionType item in AllItems)
			{
                ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

        private TransactionType(int value, string name, bool active) : base(value, name, active)
        {
        }
		#endregion

		#region Enum Support

		/// <summary>
		/// Performs an explicit conversion from <see cref="TransactionType"/> to <see cref="System.Int32"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The value stored in this type.</returns>
		public static explicit operator int(TransactionType type)
		{
			return type.Value;
		}

		/// <summary>
		/// Performs an explicit conversion from <see cref="System.Int32"/> to <see cref="TransactionType"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The result of the conversion.</returns>
		public static explicit operator TransactionType(int type)
		{
			// An integer outside 0 to 4 throws IndexOutOfRangeException.
			return ValueLookup[type];
		}

        /// <summary>
        /// Tries to convert the given text into a value of <see cref="TransactionType"/>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty. Represents a text description of the enumeration that should be parsed. May not be Null.</param>
        /// <param name="value">Returns by way of an out parameter that must be declared of type <see cref="TransactionType"/>. Will be set to the value of the description parameter. If the return value is false, will be set to default(TransactionType).</param> 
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
        public static bool TryParse(string text, out TransactionType value)
        {
        	// A null text throws ArgumentNullException from the dictionary.
        	return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Converts a text description to the associated value of <see cref="TransactionType"></see>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty.
        /// Represents a text description of the enumeration that should be parsed.</param>
		/// <returns>
		/// The resulting value.
		/// </returns>
        /// <remarks>
        /// The parameter comparison is case insensitive.
        /// <para>
		/// Returns a <see cref="TransactionType"></see> value given a text description or throws ArgumentException
		/// if not found.
		/// </para>
		/// </remarks>
        public static TransactionType Parse(string text)
        {
            TransactionType tmp;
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
		public static bool operator ==(TransactionType a, TransactionType b)
		{
			// The casts to object keep the null checks from calling this operator recursively.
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
		public static bool operator !=(TransactionType a, TransactionType b)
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
		/// The object must be another instance of <see cref="TransactionType"/>.
		/// The compare is performed wrt the value of the instance of type <see cref="TransactionType"/>.
		/// </remarks>
		public override bool Equals(object obj)
		{
			// Two instances are equal when their Values match.
			return obj is TransactionType && ((TransactionType) obj).Value == this.Value;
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
		/// Gets TransactionType.Monthly instance.
		/// </summary>
		/// <value>
		/// The monthly.
		/// </value>
		/// <returns>
		/// The instance of <see cref="TransactionType"></see>.
		/// </returns>
		public static TransactionType Monthly
		{
			get { return AllItems[0]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is monthly.
        /// </summary>
        /// <value>
		/// true if monthly or false.
		/// </value>
        public bool IsMonthly
        {
        	get { return this.Value == AllItems[0].Value; }
        }

		/// <summary>
		/// Gets TransactionType.Annual instance.
		/// </summary>
		/// <value>
		/// The annual.
		/// </value>
		/// <returns>
		/// The instance of <see cref="TransactionType"></see>.
		/// </returns>
		public static TransactionType Annual
		{
			get { return AllItems[1]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is annual.
        /// </summary>
        /// <value>
		/// true if annual or false.
		/// </value>
        public bool IsAnnual
        {
        	get { return this.Value == AllItems[1].Value; }
        }

		/// <summary>
		/// Gets TransactionType.AnnualProRate instance.
		/// </summary>
		/// <value>
		/// The annual pro rate.
		/// </value>
		/// <returns>
		/// The instance of <see cref="TransactionType"></see>.
		/// </returns>
		public static TransactionType AnnualProRate
		{
			get { return AllItems[2]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is annual pro rate.
        /// </summary>
        /// <value>
		/// true if annual pro rate or false.
		/// </value>
        public bool IsAnnualProRate
        {
        	get { return this.Value == AllItems[2].Value; }
        }

		/// <summary>
		/// Gets TransactionType.OneTime instance.
		/// </summary>
		/// <value>
		/// The one time.
		/// </value>
		/// <returns>
		/// The instance of <see cref="TransactionType"></see>.
		/// </returns>
		public static TransactionType OneTime
		{
			get { return AllItems[3]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is one time.
        /// </summary>
        /// <value>
		/// true if one time or false.
		/// </value>
        public bool IsOneTime
        {
        	get { return this.Value == AllItems[3].Value; }
        }

		/// <summary>
		/// Gets TransactionType.Bundle instance.
		/// </summary>
		/// <value>
		/// The bundle.
		/// </value>
		/// <returns>
		/// The instance of <see cref="TransactionType"></see>.
		/// </returns>
		public static TransactionType Bundle
		{
			get { return AllItems[4]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is bundle.
        /// </summary>
        /// <value>
		/// true if bundle or false.
		/// </value>
        public bool IsBundle
        {
        	get { return this.Value == AllItems[4].Value; }
        }

		#endregion
	}
}
