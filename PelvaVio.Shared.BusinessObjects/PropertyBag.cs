/*
 * Holds named, multi-valued string properties as a CSLA child business object. An instance comes
 * from New, which is empty, or from LoadChild, which creates it through the DataPortal, fills it
 * from MetaData entries and then marks it old. AsMetaData turns the stored entries back into
 * MetaData. Reads return arrays, read-only views or empty results for unknown names. Writes
 * replace or append value lists and mark the object dirty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csla;
using PelvaVio.Core;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Shared.BusinessObjects
{
    [Serializable]
    public class PropertyBag : BusinessBase<PropertyBag>
    {
        /// <summary>
        /// Keys are compared case-insensitively, so "Prop.Tags" and "prop.tags" name the same
        /// entry.
        /// </summary>
        private readonly Dictionary<string, List<string>> _properties = new Dictionary<string, List<string>>((StringComparer.InvariantCultureIgnoreCase));

        #region Private construction

        private PropertyBag()
        {
            MarkAsChild();
        }

        /// <summary>
        /// LoadChild calls this after creation, so each SetProperty call here marks the bag dirty
        /// until LoadChild calls MarkOld.
        /// </summary>
        private void Initialize(MetaData metaData)
        {
            MarkAsChild();

            ParameterChecker.NotNull(metaData);
            ParameterChecker.NotNull(metaData.Items);
            // Entries are set in order, so a later entry whose name differs only in case replaces
            // an earlier one.
            foreach (MetaDataEntry metaDataEntry in metaData.Items)
            {
                ParameterChecker.NotNull(metaDataEntry.Name);
                ParameterChecker.NotNull(metaDataEntry.Values);
                SetProperty(metaDataEntry.Name, metaDataEntry.Values);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// A known name gives a read-only view over the stored list, so later AddValue calls show
        /// through it. A SetProperty call swaps the list, and old views keep the old values.
        /// </summary>
        public ReadOnlyCollection<string> GetValue(string name)
        {
            List<string> list;
            if (!_properties.TryGetValue(name, out list))
            {
                list = new List<string>();
            }
            return list.AsReadOnly();
        }

        public string GetSingleValue(string name)
        {
            List<string> list;
            // An unknown name, or a name whose list is empty, gives string.Empty and not null.
            if (!_properties.TryGetValue(name, out list) || list.Count == 0)
            {
                return string.Empty;
            }
            return list[0];
        }

        public string[] this[string name]
        {
            get
            {
                List<string> list;
                if (_properties.TryGetValue(name, out list))
                {
                    // The getter returns a copy, so changing the array does not change the bag.
                    return list.ToArray();
                }
                return new string[0];
            }
            // The setter goes through SetProperty, so a null name is rejected and the values are
            // copied.
            set { SetProperty(name, value); }
        }

        public IEnumerable<string> Keys
        {
            get { return _properties.Keys; }
        }

        /// <summary>
        /// Yields lazily, wrapping each stored list in a read-only view as it goes.
        /// </summary>
        public IEnumerable<ReadOnlyCollection<string>> Values
        {
            get
            {
                foreach (List<string> values in _properties.Values)
                {
                    yield return values.AsReadOnly();
                }
            }
        }

        #endregion

        #region Control methods

        public void SetProperty(string name, ICollection<string> values)
        {
            BelnoRen.Shared.NullObjectException.Assert(name != null);
            // The whole list is replaced by a copy of the values, so later changes to the caller's
            // collection do not reach the bag.
            _properties[name] = new List<string>(values);
            MarkDirty();
        }

        public void AddValue(string name, string value)
        {
            List<string> list;
            if (!_properties.TryGetValue(name, out list))
            {
                // The list is created on first use, and repeated values are kept.
                _properties.Add(name, list = new List<string>());
            }
            list.Add(value);
            MarkDirty();
        }

        #endregion

        /// <summary>
        /// Gets/Sets prop.Tags property
        /// </summary>
        public string[] Tags
        {
            // Tags is stored under the "Prop.Tags" key, and its getter returns a copy.
            get { return this["Prop.Tags"]; }
            set { this["Prop.Tags"] = value; }
        }

        #region Factory Methods

        /// <summary>
        /// Converts the PropertyBag to a MetaData object
        /// </summary>
        public MetaData AsMetaData()
        {
            List<MetaDataEntry> entries = new List<MetaDataEntry>();
            // Each dictionary entry becomes one MetaDataEntry holding a copy of its values.
            foreach (KeyValuePair<string, List<string>> kvp in _properties)
            {
                if (_properties.Values.Count > 0)
                {
                    MetaDataEntry entry = new MetaDataEntry();
                    entry.Name = kvp.Key;
                    entry.Values = kvp.Value.ToArray();
                    entries.Add(entry);
                }
            }

            MetaData metaData = new MetaData();
            metaData.Items = entries.ToArray();
            return metaData;
        }

        public static PropertyBag LoadChild(Csla.Core.BusinessBase parent, MetaData metaData)
        {
            PropertyBag propertyBag = DataPortal.Create<PropertyBag>();
            propertyBag.Initialize(metaData);
            // MarkOld makes the loaded values count as existing and unchanged.
            propertyBag.MarkOld();
            return propertyBag;
        }

        public static PropertyBag New()
        {
            // A new bag stays marked new and starts with no properties.
            return DataPortal.Create<PropertyBag>();
        }

        #endregion

        #region Data Access

        /// <summary>
        /// RunLocal runs creation on the client, and the empty body leaves the bag empty.
        /// </summary>
        [RunLocal]
        protected override void DataPortal_Create()
        {
        }

        #endregion
    }
}
