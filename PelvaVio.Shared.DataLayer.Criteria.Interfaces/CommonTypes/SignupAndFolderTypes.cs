/*
 * Defines fixed value types and small records for signup and folder data. Three closed
 * enumerations derive from EnumeratedValue: CouponType, HowDidYouHear and Industry. Each builds
 * its full set of instances once in a static constructor, then fills a by-value lookup and a
 * case-insensitive by-name lookup that back its explicit int casts and its TryParse and Parse
 * methods. Each named static property and Is* property picks an item by its position in AllItems,
 * so the array order is part of each type's contract. The remaining classes are FolderAssociation
 * with a comma-separated interop encoding and its parser, FolderSecurity with an id attached to
 * access flags, LegacyStickyNoteId for building and parsing "QBT:type;id" strings, and
 * MetaDataEntry with a name and a list of values.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core;
using PelvaVio.Core.Utils;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    /// <summary>
    /// Summary description for CouponType.
    /// </summary>
    [Serializable]
	public sealed class CouponType : EnumeratedValue
	{
		// c constructors
		//
		private CouponType(int value, String name, bool active) :
			base (value, name, active)
		{
		}

		// c fields
		//
		private const int BaseOffset = 0;
		/// <summary>
		/// Indexed directly by Value, so every Value plus BaseOffset must fall in 0..6; adding an
		/// eighth coupon type means growing this array as well as AllItems.
		/// </summary>
		private static readonly CouponType[] ValueLookup = new CouponType[7];
		/// <summary>
		/// Names match regardless of case, so "referral" and "Referral" resolve to the same
		/// instance.
		/// </summary>
		private static readonly Dictionary<string, CouponType> NameLookup = new Dictionary<string,CouponType>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Position in this array is what the named properties and ActiveItems refer to, so
        /// reordering entries changes what AdHoc, Upgrade and the others return.
        /// </summary>
        public static readonly CouponType[] AllItems = null;
        public static readonly CouponType[] ActiveItems = null;

		/// <summary>
		/// Runs once before any static member is used, so the lookups and ActiveItems are complete
		/// before any cast, parse or property call reaches them.
		/// </summary>
		static CouponType()
		{
			AllItems = new CouponType[]
            {
				new CouponType((0 + BaseOffset), "AdHoc", true),
				new CouponType((1 + BaseOffset), "Upgrade", true),
				new CouponType((2 + BaseOffset), "SmartAdvisor", true),
				new CouponType((3 + BaseOffset), "Referral", true),
				new CouponType((4 + BaseOffset), "Reversal", true),
				new CouponType((5 + BaseOffset), "Bundle", true),
				new CouponType((6 + BaseOffset), "SmartAdvisorConversion", true)
			};
            // Built from fixed positions rather than by filtering on the active flag; all seven
            // coupon types are created active, so this holds every item.
            ActiveItems = new CouponType[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[4], AllItems[5], AllItems[6] };

			foreach (CouponType item in AllItems)
			{
				// Value doubles as the array index here; with BaseOffset 0, Upgrade (1) lands in
				// slot 1.
				ValueLookup[item.Value] = item;
				// Dictionary.Add throws on a duplicate key, so two names that differ only in case
				// would make type initialization fail.
				NameLookup.Add(item.Name, item);
			}
		}

		public static explicit operator int ( CouponType type )
        {
			// The cast reads the base-class Value, so (int)CouponType.Bundle gives 5.
			return type.Value;
		}

		public static explicit operator CouponType ( int type )
        {
			// A plain array read: an int outside 0..6 throws IndexOutOfRangeException rather than
			// returning null, so callers holding untrusted numbers need a range check first.
			return ValueLookup[type];
		}

        /// <summary>
        /// Query the specified text representation and return an instance of the enum [if it [the text] represents a valid instance of the enum]
        /// </summary>
        /// <param name="text">the text to parse (may be null)</param>
        /// <param name="value">the parsed instance of the enum (will be null if the text does not represent a valid instance of the enum or if the specified text was null)</param>
        /// <returns>true iff the specified text represents a valid instance of the enum</returns>        
        public static bool TryParse(
            string text,
            out CouponType value)
        {
            // Checked first because Dictionary.TryGetValue throws on a null key; the null out
            // value and false result match the documented contract.
            if (text == null)
            {
                value = null;
                return false;
            }
            // On a miss TryGetValue sets value to null, which keeps the documented out contract
            // without a separate assignment.
            return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Parse the specified text to an instance of CouponType
        /// </summary>
        /// <param name="text">the text to parse</param>
        /// <exception cref="System.ArgumentException">if the specified text is not a supported/valid CouponType</exception>
        /// <returns>a non-null value containing the parsed CouponType</returns>        
        public static CouponType Parse(
            string text)
        {
            CouponType retValue;
            if (!TryParse(text, out retValue))
            {
                // The exception has no message, and both null and unknown text end up here,
                // because TryParse reports both cases as false.
                throw new ArgumentException();
            }

            return retValue;
        }

		/// <summary>
		/// Checks the left side for null before calling Equals, which would otherwise fail on a
		/// null instance; two nulls compare equal.
		/// </summary>
		public static bool operator == ( CouponType a, CouponType b )
        {
            if (System.Object.ReferenceEquals(a, null))
            {
                return System.Object.ReferenceEquals(b, null);
            }                
			// Equals returns false for a null b, so a non-null left side never equals null.
			return a.Equals(b);
		}
		
		public static bool operator != ( CouponType a, CouponType b )
        {
            // Mirrors operator == so that a != b is always the exact negation of a == b, including
            // when either side is null.
            if (System.Object.ReferenceEquals(a, null))
            {
                return !System.Object.ReferenceEquals(b, null);
            }
			return !a.Equals(b);
		}

		public override bool Equals ( System.Object obj )
        {
            // Equality depends only on the numeric Value, so any two CouponType objects with the
            // same number are equal even when they are different references.
            return obj is CouponType && ((CouponType)obj).Value == this.Value;
		}

		public override int GetHashCode()
        {
			// The hash uses only Value, which keeps it consistent with Equals for dictionary and
			// set use.
			return this.Value.GetHashCode();
		}

		// c properties
		//
		public static CouponType AdHoc							{ get { return AllItems[0]; } }
		/// <summary>
		/// Each Is* property compares numbers rather than references and therefore gives the same
		/// answer as ==.
		/// </summary>
		public bool IsAdHoc								        { get { return this.Value == AllItems[0].Value; } }
		public static CouponType Upgrade						{ get { return AllItems[1]; } }
		public bool IsUpgrade								    { get { return this.Value == AllItems[1].Value; } }
		public static CouponType SmartAdvisor						{ get { return AllItems[2]; } }
		public bool IsSmartAdvisor							    { get { return this.Value == AllItems[2].Value; } }
		public static CouponType Referral						{ get { return AllItems[3]; } }
		public bool IsReferral								    { get { return this.Value == AllItems[3].Value; } }
		public static CouponType Reversal						{ get { return AllItems[4]; } }
		public bool IsReversal								    { get { return this.Value == AllItems[4].Value; } }
		public static CouponType Bundle							{ get { return AllItems[5]; } }
		public bool IsBundle								    { get { return this.Value == AllItems[5].Value; } }
		public static CouponType SmartAdvisorConversion					{ get { return AllItems[6]; } }
		public bool IsSmartAdvisorConversion				    { get { return this.Value == AllItems[6].Value; } }
	}

	/// <summary>
	/// Summary description for FolderAssociation.
	/// </summary>
    [Serializable]
	public class FolderAssociation : IClone<FolderAssociation>
	{
		// c constructors
		//
		public FolderAssociation()
		{
		}

		/// <summary>
		/// Copy constructor that delegates to Copy, so both paths copy the same fields.
		/// </summary>
		public FolderAssociation(FolderAssociation rhs)
		{
			// The rhs argument must not be null, because Copy reads its fields directly.
			Copy(rhs);
		}

		public FolderAssociation(string type, string id)
		{
			// Assigns through the properties; the argument order is (type, id) while the fields
			// are set id first.
			Id = id;
			Type = type;
		}

		public void Copy(FolderAssociation rhs)
		{
			// Both fields are strings, so copying the references gives an instance that later
			// setter calls on either object cannot affect.
			id = rhs.id;
			type = rhs.type;
		}

		// c properties
		//
		public string Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		// c fields
		//
		private string id;
		private string type;

		// c methods
		//
		public override string ToString()
		{
			// Writes the id first and then the type, for example "12 = Account" for an id of "12"
			// and a type of "Account".
			return String.Format("{0} = {1}", id, type);
		}

		public FolderAssociation Clone()
		{
			// Goes through the copy constructor, so a clone carries the same id and type and is a
			// separate object.
			return new FolderAssociation(this);
		}

		#region Interop Support
		/// <summary>
		/// Encodes the array as a count followed by comma-separated id,type pairs; two folders
		/// (1,A) and (2,B) become "2,1,A,2,B".
		/// </summary>
		public static string TransformFolderAssociationArray(FolderAssociation[] folders)
		{
			// string format contains a folder count with subsequent <id>,<type> pairs concatenated with commas
			System.Text.StringBuilder foldersAsCSV = new System.Text.StringBuilder();
			// A null array encodes as "0", the same text as an empty array, so the parser cannot
			// tell the two apart.
			if (null == folders)
			{
				foldersAsCSV.Append(0);
				return foldersAsCSV.ToString();
			}
			// The count is written first so that the parsing overload can size its result array
			// before reading the pairs.
			foldersAsCSV.Append(folders.Length);
			foreach (FolderAssociation folder in folders)
			{
				// The count was already appended, so the length is never zero at this point and
				// each pair is preceded by a comma.
				if (foldersAsCSV.Length != 0)
				{
					foldersAsCSV.Append(",");
				}
				foldersAsCSV.AppendFormat("{0},{1}", folder.Id, folder.Type);
			}
			return foldersAsCSV.ToString();
		}

		/// <summary>
		/// Inverse of the string-producing overload: it reads the leading count, then fills one
		/// FolderAssociation for each following id,type pair.
		/// </summary>
		public static FolderAssociation[] TransformFolderAssociationArray(string folders)
		{
			// Null or empty input yields an empty array rather than null, so callers can iterate
			// the result without a check.
			if ((null == folders) || (folders.Length == 0))
			{
				return new FolderAssociation[0];
			}

			string[] foldersAsArray = folders.Split(new char[] {','});
			// The first token sets the array length; Int32.Parse throws FormatException if that
			// token is not a number, and "0" produces an empty array.
			FolderAssociation[] transformedFolders = new FolderAssociation[Int32.Parse(foldersAsArray[0])];
			int folderIndex = 0;
			// Tokens after the count are read two at a time: for "2,1,A,2,B" the loop reads
			// indexes 1 and 2, then 3 and 4, and stops at 5.
			for (int iToken = 1; iToken < foldersAsArray.Length; iToken+=2)
			{
				transformedFolders[folderIndex] = new FolderAssociation();
				transformedFolders[folderIndex].Id = foldersAsArray[iToken];
				transformedFolders[folderIndex].Type = foldersAsArray[iToken+1];
				folderIndex++;
			}
			return transformedFolders;
		}
		#endregion Interop Support
	}

	#region FolderSecurity structure and related methods
	/// <summary>
	/// Summary description for FolderSecurity.
	/// </summary>
    [Serializable]
	public class FolderSecurity : AccessString
	{
		/// <summary>
		/// Folder id tied to the access flags held by the AccessString base.
		/// </summary>
		private string _id = null;

		/// <summary>
		/// The default builds a null id with every flag false.
		/// </summary>
		public FolderSecurity() : this(null, false)
		{
		}
		/// <summary>
		/// Applies one value to all four flags, so passing true grants create, read, write and
		/// delete together.
		/// </summary>
		public FolderSecurity(string id, bool allFlags) : this(id, allFlags, allFlags, allFlags, allFlags)
		{
		}
		/// <summary>
		/// The flags go to the AccessString base in create, read, write, delete order, and only the
		/// id is stored here.
		/// </summary>
		public FolderSecurity(string id, bool create, bool read, bool write, bool delete) : base(create, read, write, delete)
		{
			_id = id;
		}

		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public override string ToString()
		{
			// Puts the id in front of the base class's text for the flags, joined with " = ".
			return string.Format("{0} = {1}", _id, base.ToString());
		}
	}
	#endregion FolderSecurity structure and related methods

	/// <summary>
	/// Summary description for HowDidYouHear.
	/// </summary>
    [Serializable]
	public sealed class HowDidYouHear : EnumeratedValue
	{
		// c constructors
		//
		private HowDidYouHear(int value, String name, bool active) :
			base (value, name, active)
		{
		}

		// c fields
		//
		private static readonly Dictionary<int, HowDidYouHear> ValueLookup = new Dictionary<int, HowDidYouHear>();
		/// <summary>
		/// Case-insensitive, and keyed by the display text including its punctuation, such as
		/// "Accountant/Bookkeeper".
		/// </summary>
		private static readonly Dictionary<string, HowDidYouHear> NameLookup = new Dictionary<string,HowDidYouHear>(StringComparer.OrdinalIgnoreCase);
        public static readonly HowDidYouHear[] AllItems = null;
        public static readonly HowDidYouHear[] ActiveItems = null;

		static HowDidYouHear()
		{
			// Entries are listed in display order, with active items first, and not in Value
			// order; Values 0..13 are spread across the array, for example "Google or other
			// search" sits at position 3 with Value 5.
			AllItems = new HowDidYouHear[]
            {
				new HowDidYouHear(8, "Accountant/Bookkeeper", true),
				new HowDidYouHear(10, "Email", true),
				new HowDidYouHear(12, "Friend/Colleague", true),
				new HowDidYouHear(5, "Google or other search", true),
				new HowDidYouHear(11, "Online Banner", true),
				new HowDidYouHear(9, "Print Ad", true),
				new HowDidYouHear(2, "Quickbooks Marketplace", true),
				new HowDidYouHear(4, "Trade Show", true),
				new HowDidYouHear(13, "Webinar", true),
				new HowDidYouHear(7, "Other", true),
				new HowDidYouHear(0, "CPA Technology Advisor", false),
				new HowDidYouHear(1, "Web CPA", false),
				new HowDidYouHear(3, "Other Website", false),
				new HowDidYouHear(6, "Word Of Mouth", false)
			};
            // Takes the first ten positions, which are exactly the entries created with active set
            // to true; this depends on the active items staying ahead of the inactive ones in
            // AllItems.
            ActiveItems = new HowDidYouHear[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[4], AllItems[5], AllItems[6], AllItems[7], AllItems[8], AllItems[9] };

			foreach (HowDidYouHear item in AllItems)
			{
				// Uses the dictionary indexer, so a repeated Value would replace the earlier item
				// without an error, while a repeated name fails at the next line.
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

		public static explicit operator int ( HowDidYouHear type )
        {
			return type.Value;
		}

		public static explicit operator HowDidYouHear ( int type )
        {
			// Looks up by Value, not by position: (HowDidYouHear)5 returns the "Google or other
			// search" item. An unknown number such as 14 throws KeyNotFoundException.
			return ValueLookup[type];
		}

        /// <summary>
        /// Query the specified text representation and return an instance of the enum [if it [the text] represents a valid instance of the enum]
        /// </summary>
        /// <param name="text">the text to parse (may be null)</param>
        /// <param name="value">the parsed instance of the enum (will be null if the text does not represent a valid instance of the enum or if the specified text was null)</param>
        /// <returns>true iff the specified text represents a valid instance of the enum</returns>        
        public static bool TryParse(
            string text,
            out HowDidYouHear value)
        {
            if (text == null)
            {
                value = null;
                return false;
            }
            // Matches display names, not property names: "friend/colleague" parses, but
            // "FriendColleague" does not.
            return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Parse the specified text to an instance of HowDidYouHear
        /// </summary>
        /// <param name="text">the text to parse</param>
        /// <exception cref="System.ArgumentException">if the specified text is not a supported/valid HowDidYouHear</exception>
        /// <returns>a non-null value containing the parsed HowDidYouHear</returns>        
        public static HowDidYouHear Parse(
            string text)
        {
            HowDidYouHear retValue;
            if (!TryParse(text, out retValue))
            {
                throw new ArgumentException();
            }

            return retValue;
        }

		public static bool operator == ( HowDidYouHear a, HowDidYouHear b )
        {
            if (System.Object.ReferenceEquals(a, null))
            {
                return System.Object.ReferenceEquals(b, null);
            }                
			return a.Equals(b);
		}
		
		public static bool operator != ( HowDidYouHear a, HowDidYouHear b )
        {
            if (System.Object.ReferenceEquals(a, null))
            {
                return !System.Object.ReferenceEquals(b, null);
            }
			return !a.Equals(b);
		}

		public override bool Equals ( System.Object obj )
        {
            return obj is HowDidYouHear && ((HowDidYouHear)obj).Value == this.Value;
		}

		public override int GetHashCode()
        {
			return this.Value.GetHashCode();
		}

		// c properties
		//
		public static HowDidYouHear AccountantBookkeeper				  { get { return AllItems[0]; } }
		/// <summary>
		/// The comparison uses the Value of the item at position 0, which is 8, not the number 0.
		/// </summary>
		public bool IsAccountantBookkeeper				          { get { return this.Value == AllItems[0].Value; } }
		public static HowDidYouHear Email						  { get { return AllItems[1]; } }
		public bool IsEmail						      { get { return this.Value == AllItems[1].Value; } }
		public static HowDidYouHear FriendColleague				  { get { return AllItems[2]; } }
		public bool IsFriendColleague				          { get { return this.Value == AllItems[2].Value; } }
		/// <summary>
		/// Position 3 holds the item whose Value is 5, so the property index and the numeric value
		/// differ here.
		/// </summary>
		public static HowDidYouHear Googleorothersearch						  { get { return AllItems[3]; } }
		public bool IsGoogleorothersearch						      { get { return this.Value == AllItems[3].Value; } }
		public static HowDidYouHear OnlineBanner					  { get { return AllItems[4]; } }
		public bool IsOnlineBanner				          { get { return this.Value == AllItems[4].Value; } }
		public static HowDidYouHear PrintAd						  { get { return AllItems[5]; } }
		public bool IsPrintAd						      { get { return this.Value == AllItems[5].Value; } }
		public static HowDidYouHear QuickbooksMarketplace				  { get { return AllItems[6]; } }
		public bool IsQuickbooksMarketplace				          { get { return this.Value == AllItems[6].Value; } }
		public static HowDidYouHear TradeShow						  { get { return AllItems[7]; } }
		public bool IsTradeShow						      { get { return this.Value == AllItems[7].Value; } }
		public static HowDidYouHear Webinar						  { get { return AllItems[8]; } }
		public bool IsWebinar						      { get { return this.Value == AllItems[8].Value; } }
		public static HowDidYouHear Other						  { get { return AllItems[9]; } }
		public bool IsOther						      { get { return this.Value == AllItems[9].Value; } }
		/// <summary>
		/// The inactive items begin at position 10; they stay reachable through these properties
		/// and through casts and parsing, but they are absent from ActiveItems.
		/// </summary>
		public static HowDidYouHear CPATechnologyAdvisor			  { get { return AllItems[10]; } }
		public bool IsCPATechnologyAdvisor			          { get { return this.Value == AllItems[10].Value; } }
		public static HowDidYouHear WebCPA							  { get { return AllItems[11]; } }
		public bool IsWebCPA							      { get { return this.Value == AllItems[11].Value; } }
		public static HowDidYouHear OtherWebsite					  { get { return AllItems[12]; } }
		public bool IsOtherWebsite				          { get { return this.Value == AllItems[12].Value; } }
		public static HowDidYouHear WordOfMouth						  { get { return AllItems[13]; } }
		public bool IsWordOfMouth						      { get { return this.Value == AllItems[13].Value; } }
	}

	/// <summary>
	/// Summary description for Industry.
	/// </summary>
    [Serializable]
	public sealed class Industry : EnumeratedValue
	{
		// c constructors
		//
		private Industry(int value, String name, bool active) :
			base (value, name, active)
		{
		}

		// c fields
		//
		private static readonly Dictionary<int, Industry> ValueLookup = new Dictionary<int, Industry>();
		/// <summary>
		/// Keys are the full display names, commas and spaces included, such as "Medical, dental,
		/// or health service".
		/// </summary>
		private static readonly Dictionary<string, Industry> NameLookup = new Dictionary<string,Industry>(StringComparer.OrdinalIgnoreCase);
        public static readonly Industry[] AllItems = null;
        public static readonly Industry[] ActiveItems = null;

		static Industry()
		{
			// Values 0..39 appear out of numeric order, with the twelve active industries first,
			// so a property's position and the item's Value rarely agree.
			AllItems = new Industry[]
            {
				new Industry(0, "Accounting or bookkeeping (public)", true),
				new Industry(3, "Construction", true),
				new Industry(5, "Financial services other than Accounting", true),
				new Industry(7, "Hospitality", true),
				new Industry(29, "Legal", true),
				new Industry(8, "Manufacturing", true),
				new Industry(32, "Medical, dental, or health service", true),
				new Industry(9, "Nonprofit", true),
				new Industry(10, "Professional consulting", true),
				new Industry(12, "Real estate", true),
				new Industry(13, "Retail", true),
				new Industry(18, "Other", true),
				new Industry(20, "Advertising or public relations", false),
				new Industry(1, "Agriculture, ranching or farming", false),
				new Industry(21, "Art, writing, or photography", false),
				new Industry(2, "Automotive sales or repair", false),
				new Industry(22, "Church or religious organization", false),
				new Industry(23, "Construction trades (plumb, elec., HVAC)", false),
				new Industry(24, "Design, architecture, or engineering", false),
				new Industry(38, "General product-based business", false),
				new Industry(39, "General service-based business", false),
				new Industry(25, "Hair salon, beauty salon, or barber shop", false),
				new Industry(26, "Information technology (computers & SW)", false),
				new Industry(27, "Insurance agent or broker", false),
				new Industry(28, "Lawn care or landscaping", false),
				new Industry(30, "Lodging (hotel, motel)", false),
				new Industry(33, "Rental", false),
				new Industry(31, "Manufacturer representative or agent", false),
				new Industry(34, "Repair and maintenance", false),
				new Industry(35, "Restaurant, caterer, or bar", false),
				new Industry(36, "Sales: independent agent", false),
				new Industry(37, "Transportation, trucking, or delivery", false),
				new Industry(17, "Whole distribution and sales", false),
				new Industry(4, "Education and Childcare", false),
				new Industry(11, "Property management or home association", false),
				new Industry(6, "Healthcare", false),
				new Industry(14, "Service Industry", false),
				new Industry(15, "Shipping / Transportation", false),
				new Industry(16, "Utilities", false),
				new Industry(19, "None Provided", false)
			};
            // Takes the first twelve positions, which are exactly the entries created as active;
            // inserting a new active industry later in the array would leave it out of this list.
            ActiveItems = new Industry[] { AllItems[0], AllItems[1], AllItems[2], AllItems[3], AllItems[4], AllItems[5], AllItems[6], AllItems[7], AllItems[8], AllItems[9], AllItems[10], AllItems[11] };

			foreach (Industry item in AllItems)
			{
				// A repeated Value would replace the earlier item without an error; only a
				// repeated name is rejected.
				ValueLookup[item.Value] = item;
				NameLookup.Add(item.Name, item);
			}
		}

		public static explicit operator int ( Industry type )
        {
			return type.Value;
		}

		public static explicit operator Industry ( int type )
        {
			// Resolves by Value: (Industry)29 returns Legal, which is at position 4 in AllItems. A
			// number with no entry throws KeyNotFoundException.
			return ValueLookup[type];
		}

        /// <summary>
        /// Query the specified text representation and return an instance of the enum [if it [the text] represents a valid instance of the enum]
        /// </summary>
        /// <param name="text">the text to parse (may be null)</param>
        /// <param name="value">the parsed instance of the enum (will be null if the text does not represent a valid instance of the enum or if the specified text was null)</param>
        /// <returns>true iff the specified text represents a valid instance of the enum</returns>        
        public static bool TryParse(
            string text,
            out Industry value)
        {
            if (text == null)
            {
                value = null;
                return false;
            }
            // Case is ignored but the text must otherwise match exactly, so "real estate" parses
            // while "RealEstate" does not.
            return NameLookup.TryGetValue(text, out value);
        }

        /// <summary>
        /// Parse the specified text to an instance of Industry
        /// </summary>
        /// <param name="text">the text to parse</param>
        /// <exception cref="System.ArgumentException">if the specified text is not a supported/valid Industry</exception>
        /// <returns>a non-null value containing the parsed Industry</returns>        
        public static Industry Parse(
            string text)
        {
            Industry retValue;
            if (!TryParse(text, out retValue))
            {
                throw new ArgumentException();
            }

            return retValue;
        }

		public static bool operator == ( Industry a, Industry b )
        {
            if (System.Object.ReferenceEquals(a, null))
            {
                return System.Object.ReferenceEquals(b, null);
            }                
			return a.Equals(b);
		}
		
		public static bool operator != ( Industry a, Industry b )
        {
            if (System.Object.ReferenceEquals(a, null))
            {
                return !System.Object.ReferenceEquals(b, null);
            }
			return !a.Equals(b);
		}

		public override bool Equals ( System.Object obj )
        {
            return obj is Industry && ((Industry)obj).Value == this.Value;
		}

		public override int GetHashCode()
        {
			return this.Value.GetHashCode();
		}

		// c properties
		//
		public static Industry Accountingorbookkeepingpublic			 { get { return AllItems[0]; } }
		/// <summary>
		/// Position 0 is "Accounting or bookkeeping (public)" with Value 0; this is the one
		/// Industry property whose position equals its Value.
		/// </summary>
		public bool IsAccountingorbookkeepingpublic			         { get { return this.Value == AllItems[0].Value; } }
		public static Industry Construction						 { get { return AllItems[1]; } }
		public bool IsConstruction							      { get { return this.Value == AllItems[1].Value; } }
		public static Industry FinancialservicesotherthanAccounting			 { get { return AllItems[2]; } }
		public bool IsFinancialservicesotherthanAccounting			         { get { return this.Value == AllItems[2].Value; } }
		public static Industry Hospitality						 { get { return AllItems[3]; } }
		public bool IsHospitality							      { get { return this.Value == AllItems[3].Value; } }
		public static Industry Legal								 { get { return AllItems[4]; } }
		public bool IsLegal									      { get { return this.Value == AllItems[4].Value; } }
		public static Industry Manufacturing						 { get { return AllItems[5]; } }
		public bool IsManufacturing							      { get { return this.Value == AllItems[5].Value; } }
		public static Industry Medicaldentalorhealthservice						 { get { return AllItems[6]; } }
		public bool IsMedicaldentalorhealthservice						      { get { return this.Value == AllItems[6].Value; } }
		public static Industry Nonprofit							 { get { return AllItems[7]; } }
		public bool IsNonprofit								      { get { return this.Value == AllItems[7].Value; } }
		public static Industry Professionalconsulting					 { get { return AllItems[8]; } }
		public bool IsProfessionalconsulting					         { get { return this.Value == AllItems[8].Value; } }
		public static Industry Realestate						 { get { return AllItems[9]; } }
		public bool IsRealestate							      { get { return this.Value == AllItems[9].Value; } }
		public static Industry Retail								 { get { return AllItems[10]; } }
		public bool IsRetail								      { get { return this.Value == AllItems[10].Value; } }
		public static Industry Other								 { get { return AllItems[11]; } }
		public bool IsOther								      { get { return this.Value == AllItems[11].Value; } }
		/// <summary>
		/// The inactive industries start at position 12 and follow in the order they were declared.
		/// </summary>
		public static Industry Advertisingorpublicrelations				 { get { return AllItems[12]; } }
		public bool IsAdvertisingorpublicrelations				         { get { return this.Value == AllItems[12].Value; } }
		public static Industry Agricultureranchingorfarming						 { get { return AllItems[13]; } }
		public bool IsAgricultureranchingorfarming						 { get { return this.Value == AllItems[13].Value; } }
		public static Industry Artwritingorphotography					 { get { return AllItems[14]; } }
		public bool IsArtwritingorphotography					         { get { return this.Value == AllItems[14].Value; } }
		public static Industry Automotivesalesorrepair						 { get { return AllItems[15]; } }
		public bool IsAutomotivesalesorrepair						 { get { return this.Value == AllItems[15].Value; } }
		public static Industry Churchorreligiousorganization						 { get { return AllItems[16]; } }
		public bool IsChurchorreligiousorganization						 { get { return this.Value == AllItems[16].Value; } }
		public static Industry ConstructiontradesplumbelecHVAC					 { get { return AllItems[17]; } }
		public bool IsConstructiontradesplumbelecHVAC					 { get { return this.Value == AllItems[17].Value; } }
		public static Industry Designarchitectureorengineering					 { get { return AllItems[18]; } }
		public bool IsDesignarchitectureorengineering					 { get { return this.Value == AllItems[18].Value; } }
		public static Industry Generalproductbasedbusiness						 { get { return AllItems[19]; } }
		public bool IsGeneralproductbasedbusiness						 { get { return this.Value == AllItems[19].Value; } }
		public static Industry Generalservicebasedbusiness						 { get { return AllItems[20]; } }
		public bool IsGeneralservicebasedbusiness						 { get { return this.Value == AllItems[20].Value; } }
		public static Industry Hairsalonbeautysalonorbarbershop					 { get { return AllItems[21]; } }
		public bool IsHairsalonbeautysalonorbarbershop					 { get { return this.Value == AllItems[21].Value; } }
		public static Industry InformationtechnologycomputersSW					 { get { return AllItems[22]; } }
		public bool IsInformationtechnologycomputersSW					 { get { return this.Value == AllItems[22].Value; } }
		public static Industry Insuranceagentorbroker						 { get { return AllItems[23]; } }
		public bool IsInsuranceagentorbroker						 { get { return this.Value == AllItems[23].Value; } }
		public static Industry Lawncareorlandscaping						 { get { return AllItems[24]; } }
		public bool IsLawncareorlandscaping						 { get { return this.Value == AllItems[24].Value; } }
		public static Industry Lodginghotelmotel						 { get { return AllItems[25]; } }
		public bool IsLodginghotelmotel							      { get { return this.Value == AllItems[25].Value; } }
		public static Industry Rental								 { get { return AllItems[26]; } }
		public bool IsRental								      { get { return this.Value == AllItems[26].Value; } }
		public static Industry Manufacturerrepresentativeoragent						 { get { return AllItems[27]; } }
		public bool IsManufacturerrepresentativeoragent						 { get { return this.Value == AllItems[27].Value; } }
		public static Industry Repairandmaintenance						 { get { return AllItems[28]; } }
		public bool IsRepairandmaintenance				         { get { return this.Value == AllItems[28].Value; } }
		public static Industry Restaurantcatererorbar					 { get { return AllItems[29]; } }
		public bool IsRestaurantcatererorbar						 { get { return this.Value == AllItems[29].Value; } }
		public static Industry Salesindependentagent						 { get { return AllItems[30]; } }
		public bool IsSalesindependentagent						 { get { return this.Value == AllItems[30].Value; } }
		public static Industry Transportationtruckingordelivery						 { get { return AllItems[31]; } }
		public bool IsTransportationtruckingordelivery						 { get { return this.Value == AllItems[31].Value; } }
		public static Industry Wholedistributionandsales					 { get { return AllItems[32]; } }
		public bool IsWholedistributionandsales					 { get { return this.Value == AllItems[32].Value; } }
		public static Industry EducationandChildcare					 { get { return AllItems[33]; } }
		public bool IsEducationandChildcare						 { get { return this.Value == AllItems[33].Value; } }
		public static Industry Propertymanagementorhomeassociation				 { get { return AllItems[34]; } }
		public bool IsPropertymanagementorhomeassociation				         { get { return this.Value == AllItems[34].Value; } }
		public static Industry Healthcare						 { get { return AllItems[35]; } }
		public bool IsHealthcare							      { get { return this.Value == AllItems[35].Value; } }
		public static Industry ServiceIndustry						 { get { return AllItems[36]; } }
		public bool IsServiceIndustry						      { get { return this.Value == AllItems[36].Value; } }
		public static Industry ShippingTransportation						 { get { return AllItems[37]; } }
		public bool IsShippingTransportation						 { get { return this.Value == AllItems[37].Value; } }
		public static Industry Utilities								 { get { return AllItems[38]; } }
		public bool IsUtilities								      { get { return this.Value == AllItems[38].Value; } }
		/// <summary>
		/// Position 39, the last entry, has Value 19.
		/// </summary>
		public static Industry NoneProvided						 { get { return AllItems[39]; } }
		public bool IsNoneProvided							      { get { return this.Value == AllItems[39].Value; } }
	}

	#region LegacyStickyNoteId class support
	/// <summary>
	/// Summary description for LegacyStickyNoteId.
	/// </summary>
	public class LegacyStickyNoteId
	{
		// c fields
		//
		private const string Format = "QBT:{0};{1}";
		/// <summary>
		/// The full "QBT:type;id" text, either kept from the parsing constructor or built by the
		/// other constructor.
		/// </summary>
		private string _legacyId;
		private string _recordType;
		/// <summary>
		/// Null when the id was missing or given as "0", because "0" stands for "no id" in the
		/// encoded form.
		/// </summary>
		private string _recordId;

		// c constructors
		//
		public LegacyStickyNoteId(string recordType, string recordId)
		{
			// A record type is required; a null or empty type throws before any field is set.
			if (string.IsNullOrEmpty(recordType))
			{
				throw new System.ArgumentException();
			}
			_recordType = recordType;
			_recordId = recordId;
			// A missing id is written as "0": ("Invoice", null) yields "QBT:Invoice;0", which
			// parses back to a null id.
			_legacyId = string.Format(LegacyStickyNoteId.Format, recordType, string.IsNullOrEmpty(recordId) ? "0" : recordId);
		}

		/// <summary>
		/// Splits "QBT:type;id" into its parts, returning false instead of throwing; the out values
		/// stay null whenever the result is false.
		/// </summary>
		public static bool IsValidLegacyAppId(string legacyId, out string recordType, out string recordId)
		{
			// Both outputs are cleared first so that every false return leaves them null.
			recordType = recordId = null;
			if (legacyId == null)
			{
				return false;
			}
			// The text must hold exactly one colon; a record type or id containing ':' gives more
			// than two tokens and is rejected.
			string[] tokens = legacyId.Split(':');
			if (tokens.Length != 2)
			{
				return false;
			}
			// The prefix comparison is ordinal and case-sensitive, so "qbt:..." is rejected.
			if (tokens[0] != "QBT")
			{
				return false;
			}
			// The part after the colon must hold exactly one semicolon, dividing the record type
			// from the record id.
			tokens = tokens[1].Split(';');
			if (tokens.Length != 2)
			{
				return false;
			}
			recordType = tokens[0];
			recordId = tokens[1];
			// Maps "0" back to null, matching the constructor that writes a missing id as "0";
			// "QBT:Invoice;42" yields ("Invoice", "42").
			if (recordId == "0")
			{
				recordId = null;
			}
			return true;
		}

		/// <summary>
		/// Parses an existing legacy id string and throws ArgumentException if it does not have the
		/// "QBT:type;id" shape.
		/// </summary>
		public LegacyStickyNoteId(string legacyId)
		{
			// The out arguments write straight into the fields, so after a failed parse both are
			// null when the exception is thrown.
			if (!IsValidLegacyAppId(legacyId, out _recordType, out _recordId))
			{
				throw new System.ArgumentException();
			}
			// Keeps the text exactly as supplied instead of rebuilding it from the parsed parts.
			_legacyId = legacyId;
		}

		public string RecordType {get {return _recordType;}}
		public string RecordId {get {return _recordId;}}
		public string LegacyId {get {return _legacyId;}}
		public override string ToString()
		{
			return this.LegacyId;
		}
	}
	#endregion LegacyStickyNoteId class support

	#region MetaDataEntry structure and related methods
	/// <summary>
	/// Summary description for MetaDataEntry.
	/// </summary>
    [Serializable]
	public sealed class MetaDataEntry : IClone<MetaDataEntry>
	{
		/// <summary>
		/// Shared read-only fallback returned by Values when no array has been set, so callers
		/// never receive null.
		/// </summary>
		private static readonly string[] EmptyStringArray = new string[0];
		private string _name;
		private string[] _values;
        // c constructors
		//
		public MetaDataEntry()
		{
		}
		public MetaDataEntry(string name, params string[] values)
		{
			_name = name;
			// Array.Clone makes a shallow copy, so later changes to the caller's array do not
			// reach this entry; the strings themselves are immutable.
			_values = values.Clone() as string[];
		}
		public MetaDataEntry(MetaDataEntry rhs)
		{
			_name = rhs.Name;
			// Reads through the Values property, so copying an entry whose array is null gives the
			// copy an empty array rather than null.
			_values = rhs.Values.Clone() as string[];
		}

		// c properties
		//
		public string Name
		{
			get {return _name;}
			set {_name = value;}
		}
		public string[] Values
		{
			get
			{
				// Returns the shared empty array when nothing has been set; that array has length
				// zero, so no element can be written into it.
				return _values ?? EmptyStringArray;
			}
			set
			{
				// Unlike the constructors, the setter stores the caller's array reference without
				// copying it, so later changes to that array show through.
				_values = value;
			}
		}

		// c methods
		//
		public override string ToString()
		{
			// Prints the text "null" only while the underlying array is unset; a set array is
			// written as its values joined by commas, for example "Tags = a,b".
			return string.Format("{0} = {1}", _name, (null == _values) ? "null" : string.Join(",", _values));
		}

		public MetaDataEntry Clone()
		{
			// The clone gets its own copy of the values array through the copy constructor, so
			// changing one entry's array elements does not affect the other.
			return new MetaDataEntry(this);
		}
	}
	#endregion MetaDataEntry structure and related methods
}
