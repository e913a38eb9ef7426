using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
	/// <summary>
	/// SmartAdvisorQualification class.
	/// </summary>
	/// <remarks>
    /// <see cref="PelvaVio.Core.EnumeratedValue"></see>
	/// </remarks>
    [System.Serializable]
	public sealed class SmartAdvisorQualification : EnumeratedValue
	{
		#region Fields

		/// <summary>
		/// A dictionary is used because Values do not follow array order. Position 0 holds Value 5,
		/// for example.
		/// </summary>
		private static readonly Dictionary<int, SmartAdvisorQualification> ValueLookup = new Dictionary<int, SmartAdvisorQualification>();
		/// <summary>
		/// The keys are the full display sentences, so Parse needs text such as "CPA + Bookkeeper",
		/// not the property name.
		/// </summary>
		private static readonly Dictionary<string, SmartAdvisorQualification> NameLookup = new Dictionary<string, SmartAdvisorQualification>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Gets defined values for SmartAdvisorQualification as <see cref="PelvaVio.Core.EnumeratedValue"/> instances.
		/// </summary>
		/// <value>The enum zero based indexed array of.</value>
		/// <remarks>
		/// <para>
		/// The defined SmartAdvisorQualification instances are:
		/// <list type="ordered">
        /// 	<item>
		/// 		<term>IamaQuickBooksProAdvisor</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Idoconsultingtrainingforaccountingsoftwareforclients</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Iperformaccountingservicesforclients</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>Iperformbookkeepingservicesforclients</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>CPA</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>CPABookkeeper</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>BookkeeperOnly</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>QuickBooksProAdvisor</term>
		/// 		<description></description>
		/// 	</item>
        ///     	<item>
		/// 		<term>TrainerConsultant</term>
		/// 		<description></description>
		/// 	</item>
        /// </list>
		/// </para>
		/// </remarks>
		/// <returns>
		/// All defined SmartAdvisorQualification instances.
		/// </returns>
		public static readonly SmartAdvisorQualification[] AllItems = null;

		/// <summary>
		/// Gets which defined values for SmartAdvisorQualification are allowed for use.
		/// </summary>
		/// <value>The active filtered list value.</value>
		/// <remarks>Active values defined by <see cref="System.Boolean"/><c>true</c>.</remarks>
		/// <returns>
		/// Filtered array of Active values.
		/// </returns>
		public static readonly SmartAdvisorQualification[] ActiveItems = null;
		#endregion

		#region Constructors and Destructors

        static SmartAdvisorQualification()
		{
			// The properties read AllItems by position, not by Value. IamaQuickBooksProAdvisor is
			// position 0 but Value 5, and BookkeeperOnly is position 6 but Value 0.
			AllItems = new SmartAdvisorQualification[] {
				new SmartAdvisorQualification(5, "I am a QuickBooks ProAdvisor", true),
				new SmartAdvisorQualification(6, "I do consulting / training for accounting software for clients", true),
				new SmartAdvisorQualification(7, "I perform accounting services for clients", true),
				new SmartAdvisorQualification(8, "I perform bookkeeping services for clients", true),
				new SmartAdvisorQualification(1, "CPA", false),
				new SmartAdvisorQualification(4, "CPA + Bookkeeper", false),
				new SmartAdvisorQualification(0, "Bookkeeper Only", false),
				new SmartAdvisorQualification(3, "QuickBooks Pro Advisor", false),
				new SmartAdvisorQualification(2, "Trainer/Consultant", false)
			};

			// Only the first four entries, Values 5 to 8, are active. The entries with Values 0 to
			// 4 stay defined so stored numbers still convert.
			ActiveItems = new SmartAdvisorQualification[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3] };

			foreach(SmartAdvisorQualification item in AllItems)
			{
                // The indexer overwrites silently, so a repeated Value would replace the earlier
                // item in the value lookup without an error.
                ValueLookup[item.Value] = item;
				// A duplicate name, ignoring case, throws and leaves the type unusable.
				NameLookup.Add(item.Name, item);
			}
		}

        private SmartAdvisorQualification(int value, string name, bool active) : base(value, name, active)
        {
        }
		#endregion

		#region Enum Support

		/// <summary>
		/// Performs an explicit conversion from <see cref="SmartAdvisorQualification"/> to <see cref="System.Int32"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The value stored in this type.</returns>
		public static explicit operator int(SmartAdvisorQualification type)
		{
			return type.Value;
		}

		/// <summary>
		/// Performs an explicit conversion from <see cref="System.Int32"/> to <see cref="SmartAdvisorQualification"/>.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The result of the conversion.</returns>
		public static explicit operator SmartAdvisorQualification(int type)
		{
			// Only Values 0 to 8 are defined here. Any other integer throws KeyNotFoundException.
			return ValueLookup[type];
		}

        /// <summary>
        /// Tries to convert the given text into a value of <see cref="SmartAdvisorQualification"/>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty. Represents a text description of the enumeration that should be parsed. May not be Null.</param>
        /// <param name="value">Returns by way of an out parameter that must be declared of type <see cref="SmartAdvisorQualification"/>. Will be set to the value of the description parameter. If the return value is false, will be set to default(SmartAdvisorQualification).</param> 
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
        public static bool TryParse(string text, out SmartAdvisorQualification value)
        {
        	// A null text throws ArgumentNullException from the dictionary.
        	return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Converts a text description to the associated value of <see cref="SmartAdvisorQualification"></see>.
        /// </summary>
        /// <param name="text">Cannot be Null, may be Empty.
        /// Represents a text description of the enumeration that should be parsed.</param>
		/// <returns>
		/// The resulting value.
		/// </returns>
        /// <remarks>
        /// The parameter comparison is case insensitive.
        /// <para>
		/// Returns a <see cref="SmartAdvisorQualification"></see> value given a text description or throws ArgumentException
		/// if not found.
		/// </para>
		/// </remarks>
        public static SmartAdvisorQualification Parse(string text)
        {
            SmartAdvisorQualification tmp;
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
		public static bool operator ==(SmartAdvisorQualification a, SmartAdvisorQualification b)
		{
			// The casts to object avoid recursive operator calls.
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
		public static bool operator !=(SmartAdvisorQualification a, SmartAdvisorQualification b)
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
		/// The object must be another instance of <see cref="SmartAdvisorQualification"/>.
		/// The compare is performed wrt the value of the instance of type <see cref="SmartAdvisorQualification"/>.
		/// </remarks>
		public override bool Equals(object obj)
		{
			// Equality depends on Value, not on the position in AllItems.
			return obj is SmartAdvisorQualification && ((SmartAdvisorQualification) obj).Value == this.Value;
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
		/// Gets SmartAdvisorQualification.IamaQuickBooksProAdvisor instance.
		/// </summary>
		/// <value>
		/// The iama quick books pro advisor.
		/// </value>
		/// <returns>
		/// The instance of <see cref="SmartAdvisorQualification"></see>.
		/// </returns>
        public static SmartAdvisorQualification IamaQuickBooksProAdvisor
		{
			get { return AllItems[0]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is iama quick books pro advisor.
        /// </summary>
        /// <value>
		/// true if iama quick books pro advisor or false.
		/// </value>
        public bool IsIamaQuickBooksProAdvisor
        {
        	// This compares against the Value held at position 0, which is 5.
        	get { return this.Value == AllItems[0].Value; }
        }

		/// <summary>
		/// Gets SmartAdvisorQualification.Idoconsultingtrainingforaccountingsoftwareforclients instance.
		/// </summary>
		/// <value>
		/// The idoconsultingtrainingforaccountingsoftwareforclients.
		/// </value>
		/// <returns>
		/// The instance of <see cref="SmartAdvisorQualification"></see>.
		/// </returns>
        public static SmartAdvisorQualification Idoconsultingtrainingforaccountingsoftwareforclients
		{
			get { return AllItems[1]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is idoconsultingtrainingforaccountingsoftwareforclients.
        /// </summary>
        /// <value>
		/// true if idoconsultingtrainingforaccountingsoftwareforclients or false.
		/// </value>
        public bool IsIdoconsultingtrainingforaccountingsoftwareforclients
        {
        	get { return this.Value == AllItems[1].Value; }
        }

		/// <summary>
		/// Gets SmartAdvisorQualification.Iperformaccountingservicesforclients instance.
		/// </summary>
		/// <value>
		/// The iperformaccountingservicesforclients.
		/// </value>
		/// <returns>
		/// The instance of <see cref="SmartAdvisorQualification"></see>.
		/// </returns>
        public static SmartAdvisorQualification Iperformaccountingservicesforclients
		{
			get { return AllItems[2]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is iperformaccountingservicesforclients.
        /// </summary>
        /// <value>
		/// true if iperformaccountingservicesforclients or false.
		/// </value>
        public bool IsIperformaccountingservicesforclients
        {
        	get { return this.Value == AllItems[2].Value; }
        }

		/// <summary>
		/// Gets SmartAdvisorQualification.Iperformbookkeepingservicesforclients instance.
		/// </summary>
		/// <value>
		/// The iperformbookkeepingservicesforclients.
		/// </value>
		/// <returns>
		/// The instance of <see cref="SmartAdvisorQualification"></see>.
		/// </returns>
        public static SmartAdvisorQualification Iperformbookkeepingservicesforclients
		{
			get { return AllItems[3]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is iperformbookkeepingservicesforclients.
        /// </summary>
        /// <value>
		/// true if iperformbookkeepingservicesforclients or false.
		/// </value>
        public bool IsIperformbookkeepingservicesforclients
        {
        	get { return this.Value == AllItems[3].Value; }
        }

		/// <summary>
		/// Gets SmartAdvisorQualification.CPA instance.
		/// </summary>
		/// <value>
		/// The CPA.
		/// </value>
		/// <returns>
		/// The instance of <see cref="SmartAdvisorQualification"></see>.
		/// </returns>
        public static SmartAdvisorQualification CPA
		{
			get { return AllItems[4]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is CPA.
        /// </summary>
        /// <value>
		/// true if CPA or false.
		/// </value>
        public bool IsCPA
        {
        	// The CPA item sits at position 4 and has Value 1.
        	get { return this.Value == AllItems[4].Value; }
        }

		/// <summary>
		/// Gets SmartAdvisorQualification.CPABookkeeper instance.
		/// </summary>
		/// <value>
		/// The CPABookkeeper.
		/// </value>
		/// <returns>
		/// The instance of <see cref="SmartAdvisorQualification"></see>.
		/// </returns>
        public static SmartAdvisorQualification CPABookkeeper
		{
			get { return AllItems[5]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is CPA bookkeeper.
        /// </summary>
        /// <value>
		/// true if CPA bookkeeper or false.
		/// </value>
        public bool IsCPABookkeeper
        {
        	get { return this.Value == AllItems[5].Value; }
        }

		/// <summary>
		/// Gets SmartAdvisorQualification.BookkeeperOnly instance.
		/// </summary>
		/// <value>
		/// The bookkeeper only.
		/// </value>
		/// <returns>
		/// The instance of <see cref="SmartAdvisorQualification"></see>.
		/// </returns>
        public static SmartAdvisorQualification BookkeeperOnly
		{
			get { return AllItems[6]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is bookkeeper only.
        /// </summary>
        /// <value>
		/// true if bookkeeper only or false.
		/// </value>
        public bool IsBookkeeperOnly
        {
        	// The BookkeeperOnly item sits at position 6 and has Value 0.
        	get { return this.Value == AllItems[6].Value; }
        }

		/// <summary>
		/// Gets SmartAdvisorQualification.QuickBooksProAdvisor instance.
		/// </summary>
		/// <value>
		/// The quick books pro advisor.
		/// </value>
		/// <returns>
		/// The instance of <see cref="SmartAdvisorQualification"></see>.
		/// </returns>
        public static SmartAdvisorQualification QuickBooksProAdvisor
		{
			get { return AllItems[7]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is quick books pro advisor.
        /// </summary>
        /// <value>
		/// true if quick books pro advisor or false.
		/// </value>
        public bool IsQuickBooksProAdvisor
        {
        	get { return this.Value == AllItems[7].Value; }
        }

		/// <summary>
		/// Gets SmartAdvisorQualification.TrainerConsultant instance.
		/// </summary>
		/// <value>
		/// The trainer consultant.
		/// </value>
		/// <returns>
		/// The instance of <see cref="SmartAdvisorQualification"></see>.
		/// </returns>
        public static SmartAdvisorQualification TrainerConsultant
		{
			get { return AllItems[8]; }
		}

        /// <summary>
        /// Gets a value indicating whether this instance is trainer consultant.
        /// </summary>
        /// <value>
		/// true if trainer consultant or false.
		/// </value>
        public bool IsTrainerConsultant
        {
        	get { return this.Value == AllItems[8].Value; }
        }

		#endregion
	}
}
