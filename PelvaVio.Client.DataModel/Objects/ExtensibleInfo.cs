/*
 * Base class that keeps a record's properties and tags as editable collections and turns them back
 * into protobuf Property and Tag lists for the subclass Build methods. Tags are a case-sensitive
 * string set, so duplicates collapse while "A" and "a" stay distinct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;


namespace PelvaVio.Client.DataModel.Objects
{
    public class ExtensibleInfo
    {
        #region Members

        readonly PropertyCollection _properties;
        readonly HashSet<string> _tags;

        #endregion


        #region Constructors

        internal ExtensibleInfo()
        {
            _properties = new PropertyCollection();
            _tags = new HashSet<string>(StringComparer.Ordinal);
        }

        internal ExtensibleInfo(IEnumerable<Property> properties, IEnumerable<Tag> tags)
        {
            _properties = new PropertyCollection(properties);
            // Only each tag's value is kept, and duplicate values in the message become one entry.
            _tags = new HashSet<string>(tags.Select(t => t.Value), StringComparer.Ordinal);
        }

        #endregion
        #region Properties

        public PropertyCollection Properties
        {
            get { return _properties; }
        }

        public string GetProperty(NamedKey key)
        {
            // Returns the first value stored for the key, or null when there is none.
            return Properties[key].FirstOrDefault();
        }

        public void SetProperty(NamedKey key, string value)
        {
            Properties.Replace(key.ToValue(value));
        }

        internal IEnumerable<Property> AsProperties()
        {
            return _properties.AsProperties();
        }

        #endregion

        #region Tags

        public HashSet<string> Tags
        {
            get { return _tags; }
        }

        internal IEnumerable<Tag> AsTags()
        {
            // A new Tag message is built for each string every time the sequence is enumerated, in
            // the set's unspecified order.
            return _tags.Select(t => new Tag.Builder ().SetValue(t).Build());
        }

        #endregion
    }
}
