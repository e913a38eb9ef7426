using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PelvaVio.Core.Utils;
using System.Text;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
	/// <summary>
    /// Holds the MetaData associated with a specific activation or other object
	/// </summary>
    [System.Serializable]
	public sealed class MetaData : IClone<MetaData>, IItemContainer<MetaDataEntry>, IHaveMetaData
	{
		/// <summary>
		/// Stays null until entries are assigned. The Items getter substitutes an empty array, so
		/// readers never see null.
		/// </summary>
		private MetaDataEntry[] metaData = null;

		/// <summary>
		/// Copy constructor.
		/// </summary>
        /// <param name="rhs">The <see cref="MetaData"></see> from which to copy from.</param>
		public MetaData(MetaData rhs)
		{
			Copy(rhs);
		}

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MetaData()
        {
        }

        /// <summary>
        /// Copyies the meta data from the passed argument <see cref="MetaData"></see> object.
        /// </summary>
        /// <param name="rhs">The <see cref="MetaData"></see> from which to copy from.</param>
        public void Copy(MetaData rhs)
        {
            // Replaces the whole entry array with what CollectionHelper builds from rhs. Any
            // entries held before are dropped.
            metaData = CollectionHelper.CopyItems(
                       (IItemContainer<MetaDataEntry>)rhs);
        }


		/// <summary>
		/// Gets or sets the version. Version 2 and higher license keys should have 
        /// the additional custom data is [1,Version, Int32]
		/// </summary>
		public int Version
		{
            get
            {
                // The first entry named exactly "Version" wins. The name match is ordinal and
                // case-sensitive.
                foreach (MetaDataEntry pair in this.Items)
                {
                    if (pair.Name == "Version")
                    {
                        // Values are joined with no separator before parsing, so ["1","2"] reads
                        // as 12. Text that is not an integer throws FormatException.
                        return Int32.Parse(string.Join(string.Empty, pair.Values));
                    }
                }

                // With no Version entry the version is 1, which turns on the rule in ApplicationId
                // that treats "0" as no id.
                return 1;
            }
            set
            {
                // The indexer replaces the values of an existing entry or appends a new one.
                this["Version"] = new String[] { value.ToString() };
            }
        }

		/// <summary>
		/// Gets or sets the number licenses auto name style. (see <see cref="AutoNamingStyle"></see> )
		/// </summary>
		/// <value>The number licenses.</value>
		public AutoNamingStyle UsesAutoName
		{
            get
            {
                int value;
                foreach (MetaDataEntry pair in this.Items)
                {
                    // An entry only counts when it has exactly one value and that value parses as
                    // an integer. Otherwise the search goes on to later entries.
                    if (pair.Name == "autoName" && pair.Values != null && pair.Values.Length == 1 && Int32.TryParse(pair.Values[0], out value))
                    {
                        // The cast through byte keeps only the low 8 bits, so a stored 257 reads
                        // back as 1.
                        return (AutoNamingStyle) (byte) value;
                    }
                }

                return AutoNamingStyle.None;
            }
            set
            {
                string[] values = null;
                // None is stored as no entry at all, because assigning null through the indexer
                // removes the name.
                if (value != AutoNamingStyle.None)
                {
                    values = new string[] { ((byte)value).ToString() };
                }

                // A null here deletes any existing "autoName" entry.
                this["autoName"] = values;
            }
		}

		/// <summary>
		/// Gets or sets the QuickBooks JournalEntry or other transaction ID. Should have the 
		/// additional custom data of [1, Quickbooks.TransactionId, %1]
		/// </summary>
		/// <value>The invoice number.</value>
		public string ApplicationId
		{
            get
            {
                string value = null;
                // only the newer MetaDataEntry value is now used, look for that
                foreach (MetaDataEntry pair in this.Items)
                {
                    if (pair.Name == "Quickbooks.TransactionId")
                    {
                        // A single empty value returns null at once, before the version rule is
                        // applied.
                        if (pair.Values.Length == 1 && pair.Values[0] == string.Empty)
                        {
                            // should not happen, but when decoding empty XML CData it is incorrectly handled
                            return value;
                        }
                        // Several values are concatenated, so ["AB","12"] gives "AB12".
                        value = String.Join(String.Empty, pair.Values);
                        break;
                    }
                }

                // validate and apply Version 1 rules
                if (Version == 1) // if NOT specified then default to 1, normal case blank means no invoice number
                {
                    // Under version 1, "0" is read as no transaction id.
                    if (value == "0") // protect against mistaken use of 0
                    {
                        value = null;
                    }
                }

                return value;
            }
            set
            {
                if (value == "") // if null was deserialized from XML as an empty string, then convert back to null
                {
                    value = null;
                }

                // validate and apply Version 1 rules
                if (Version == 1) // if NOT specified then default to 1, normal case blank means no invoice number
                {
                    // The same version 1 rule is applied on write, so "0" is never stored while
                    // Version is 1.
                    if (value == "0") // protect against mistaken use of 0
                    {
                        value = null;
                    }
                }

                string[] values = null;
                // Only a non-empty id produces a value to store.
                if (!string.IsNullOrEmpty(value))
                {
                    values = new string[] { value };
                }
                // Null removes the "Quickbooks.TransactionId" entry through the indexer.
                this["Quickbooks.TransactionId"] = values;
            }
		}

		/// <summary>
		/// Gets or sets the type of the object. Should have the additional custom data
		/// of [1, Quickbooks.TransactionType, %1]
		/// </summary>
		/// <value>The type of the object.</value>
		public string ObjectType
		{
            get
            {
                // only the newer MetaDataEntry value is now used, look for that
                foreach (MetaDataEntry pair in this.Items)
                {
                    if (pair.Name == "Quickbooks.TransactionType")
                    {
                        // An entry with no values yields an empty string, not null.
                        return String.Join(String.Empty, pair.Values);
                    }
                }

                return null;
            }
            set
            {
                string[] values = null;
                // Null or empty text removes the "Quickbooks.TransactionType" entry through the
                // indexer.
                if (!string.IsNullOrEmpty(value))
                {
                    values = new string[] { value };
                }
                this["Quickbooks.TransactionType"] = values;
            }
		}

        /// <summary>
        /// A generic getter/setter for the type of the object being stored.
        /// </summary>
        [SoapIgnore]
        public string RecordType
        {
            // This is an alias of ObjectType and shares its storage.
            get { return this.ObjectType; }
            set { this.ObjectType = value; }
        }

        /// <summary>
        /// A generic getter/setter for the record id of the object being stored.
        /// </summary>
        [SoapIgnore]
        public string RecordId
        {
            // This is an alias of ApplicationId, so the same version 1 and "0" rules apply.
            get { return this.ApplicationId; }
            set { this.ApplicationId = value; }
        }

        /// <summary>
        /// Copies the meta data from the passed argument <see cref="IHaveMetaData"></see>  object.
        /// </summary>
        /// <param name="rhs">The <see cref="IHaveMetaData"></see>  from which to copy from.</param>
        public void CopyMetaData(IHaveMetaData rhs)
        {
            // The id goes through the ApplicationId setter, which reads this instance's Version.
            // Version itself is not copied, so the "0" rule depends on the target, not on rhs.
            this.RecordId = rhs.RecordId;
            this.RecordType = rhs.RecordType;
            this.UsesAutoName = rhs.UsesAutoName;
        }

        #region IItemContainer<MetaDataEntry> Members

		/// <summary>
		/// Gets or sets the items.
		/// </summary>
		/// <value>The items.</value>
		public MetaDataEntry[] Items
		{
			// When the field is unset, a fresh empty array is returned each time. Writing into
			// that array stores nothing.
			get{ return this.metaData ?? new MetaDataEntry[0];}
			set { this.metaData = value;}
		}

        /// <summary>
        /// Gets or sets name the specified name/value pairs.
        /// </summary>
        /// <value>The '[]' property.</value>
        public string[] this[string name]
        {
            get
            {

                // Only the first entry with this name is returned. Its own Values array is handed
                // back, so edits to it change the entry.
                foreach (MetaDataEntry pair in this.Items)
                {
                    if (pair.Name == name)
                    {
                        return pair.Values;
                    }
                }

                // A missing name gives a new empty array, never null.
                return new string[0];
            }
            set
            {
                // Only the first matching entry is touched. Null removes it; any other value
                // replaces its values in place.
                foreach (MetaDataEntry pair in this.Items)
                {
                    if (pair.Name == name)
                    {
                        if (value != null)
                        {
                            pair.Values = value;
                        }
                        else
                        {
                            // The array is rebuilt so that Items holds a new array without the
                            // removed entry.
                            List<MetaDataEntry> temp = new List<MetaDataEntry>(this.Items);
                            temp.Remove(pair);
                            this.Items = temp.ToArray();
                        }
                        return;
                    }
                }

                // Removing a name that is not present does nothing.
                if (value == null)
                {
                    return;
                }

                // A new name is appended at the end, so existing entries keep their order.
                List<MetaDataEntry> list = new List<MetaDataEntry>(this.Items);
                MetaDataEntry entry = new MetaDataEntry();
                entry.Name = name;
                entry.Values = value;
                list.Add(entry);
                this.Items = list.ToArray();
            }
        }

        #endregion

        #region IClone<MetaData> Member

		/// <summary>
		/// Returns a new <see cref="MetaData"></see> object that is a copy on this object.
		/// </summary>
        public MetaData Clone()
        {
            return new MetaData(this);
        }

        #endregion

        /// <summary>
        /// Compares the passed argument with this instance.
        /// </summary>
        /// <param name="rhs">The <see cref="MetaData"/> to compare.</param>
        /// <returns>
        /// 1 if a pair of <paramref name="rhs"/> is missing in 'this' or does not match,
        /// otherwise the negated count of the pairs in 'this' that are not in <paramref name="rhs"/>.
        /// </returns>
        /// <remarks>
        /// Note that this function does not pay attention to order. For example,
        /// <c>(name2=value3, name1=value1)</c> will match
        /// <c>(name1=value1, name2=value3)</c>.
        /// </remarks>
        private int AreEqualTest(MetaData rhs)
        {
            // Each value list is sorted by Convert, so value order does not matter in the
            // comparison.
            Dictionary<string, List<string>> lhsdict = MetaData.Convert(this);
            Dictionary<string, List<string>> rhsdict = MetaData.Convert(rhs);

            foreach (KeyValuePair<string, List<string>> rhspair in rhsdict)
            {
                List<string> lhsvalue = new List<string>();
                if (!lhsdict.TryGetValue(rhspair.Key, out lhsvalue))
                {
                    // A name in rhs that is missing here counts as a mismatch.
                    return 1;
                }

                if (lhsvalue.Count != rhspair.Value.Count)
                {
                    return 1;
                }

                // The lists are already sorted, so an element-by-element compare works regardless
                // of stored order.
                for (int indx = 0; indx < lhsvalue.Count; indx++)
                {
                    if (lhsvalue[indx] != rhspair.Value[indx])
                    {
                        return 1;
                    }
                }

                // got here, so this pair checks out
                lhsdict.Remove(rhspair.Key);
            }

            // A result of 0 means both sides hold the same names and values. For example, this has
            // 3 names and rhs matches 2 of them, giving -1.
            return (lhsdict.Count * (-1));
        }

        /// <summary>
        /// Converts the passed argument to a dictionary for comparison purposes.
        /// </summary>
        /// <returns>The resulting dictionary in list sorted order.</returns>
        private static Dictionary<string, List<string>> Convert(MetaData metaData)
        {
            if (metaData.Items == null)
            {
                return new Dictionary<string, List<string>>();
            }

            Dictionary<string, List<string>> dict =
                   new Dictionary<string, List<string>>();
            foreach (MetaDataEntry item in metaData.Items)
            {
                // The values are copied before sorting so the stored entry is not reordered.
                List<string> value = new List<string>(item.Values);
                value.Sort();
                // Dictionary.Add throws ArgumentException if two entries share a name.
                dict.Add(item.Name, value);
            }

            return dict;
        }

        /// <summary>
        /// Provides a safer check for clone (null checking), returns an empty (not null) object
        /// if the passed argument was null;
        /// </summary>
        /// <param name="rhs">The <see cref="MetaData"></see> to clone.</param>
        /// <returns>A clone of the arg %1.</returns>
        public static MetaData SafeClone(MetaData rhs)
        {
            // A null argument yields an empty instance rather than an exception.
            if (rhs == null)
            {
                MetaData tmp = new MetaData();
                tmp.Items = new MetaDataEntry[0];

                return tmp;
            }

            return rhs.Clone();
        }

        /// <summary>
        /// Gets the empty object instance.
        /// </summary>
        /// <value>The empty instance.</value>
        public static MetaData Empty
        {
            get
            {
                // A new instance is built on every access, so callers can change it without
                // affecting one another.
                return SafeClone(null);
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            StringBuilder bld = new StringBuilder();
            Persist(bld);
            return bld.ToString();
        }

        /// <summary>
        /// Persists this instance.
        /// </summary>
        /// <param name="bld">The BLD.</param>
        public void Persist(StringBuilder bld)
        {
            // The output is an outer list holding one inner list per entry, with the name token
            // first and then one token per value.
            bld.Append(RListParserConfig.DefaultConfig.BeginList);

            if (this.Items != null)
            {
                foreach (MetaDataEntry pair in this.Items)
                {
                    bld.Append(RListParserConfig.DefaultConfig.BeginList);
                    bld.Append(RListParserConfig.DefaultConfig.BeginToken);
                    bld.Append(pair.Name);
                    bld.Append(RListParserConfig.DefaultConfig.EndToken);

                    // Values are appended as they are, with no escaping of the list or token
                    // delimiters.
                    foreach (String value in pair.Values)
                    {
                        bld.Append(RListParserConfig.DefaultConfig.BeginToken);
                        bld.Append(value);
                        bld.Append(RListParserConfig.DefaultConfig.EndToken);
                    }

                    bld.Append(RListParserConfig.DefaultConfig.EndList);
                }
            }

            bld.Append(RListParserConfig.DefaultConfig.EndList);
        }

        /// <summary>
        /// Parses the specified text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>An instance of <see cref="MetaData"/> built from the <paramref name="text"/>
        /// string parameter.</returns>
        public static MetaData FromString(string text)
        {
            MetaData metaData = new MetaData();

            // The literal "()", null and empty text all produce an empty instance.
            if (text == "()")
            {
                text = string.Empty;
            }
            
            if (string.IsNullOrEmpty(text))
            {
                return MetaData.Empty;
            }

            // Each child of the top-level list becomes one entry, in order.
            RListData listData = new RListParser(text).GetData();
            MetaDataEntry[] items = new MetaDataEntry[listData.ChildCount];

            for (int pair = 0; pair < listData.ChildCount; pair++)
            {
                IRListData pairData = listData.GetChild(pair);

                // An entry with no children throws. One child gives a name with zero values.
                if (pairData.ChildCount < 1)
                {
                    throw new ArgumentException();
                }

                string name = pairData.GetChild(0).Data;

                string[] values = new string[pairData.ChildCount - 1];

                for (int value = 0; value < (pairData.ChildCount - 1); value++)
                {
                    // Child 0 is the name, so value i comes from child i+1.
                    values[value] = pairData.GetChild(value+1).Data;
                }

                items[pair] = new MetaDataEntry();
                items[pair].Name = pairData.GetChild(0).Data;
                items[pair].Values = values;

            }

            metaData.Items = items;
            return metaData;
        }
    }
}
