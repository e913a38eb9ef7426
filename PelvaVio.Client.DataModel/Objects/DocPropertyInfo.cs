/*
 * Wraps a DocumentProperties message as an editable object. The constructor passes the property
 * and tag lists to the base class and copies the association paths into a dictionary of identity
 * sets keyed by definition. Callers then edit properties, tags and the sets returned by the
 * indexer. Build writes this state back onto a copy of the original message, so fields not handled
 * here are carried over unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
    /// <summary>
    /// Editable document properties plus associations, each grouping identities under a definition
    /// name.
    /// </summary>
    public class DocPropertyInfo : ExtensibleInfo
    {
        #region Member

        readonly DocumentProperties _original;
        readonly Dictionary<string, HashSet<NamedValue>> _associations;

        #endregion

        #region Constructors

        internal DocPropertyInfo(DocumentProperties properties) : base (properties.PropertiesList, properties.TagsList)
        {
            _original = properties;
            // Associations are read from the message; Build writes them all back, with those added
            // here.
            _associations = new Dictionary<string, HashSet<NamedValue>> (StringComparer.Ordinal);
            // Two message entries with the same definition are merged into one set, and Build
            // later writes them back as a single association.
            foreach (Association association in properties.AssociationPathList)
                this[association.Definition].UnionWith(association.AliasesList.Select(identity => new NamedValue(identity)));
        }

        /// <summary>
        /// Starts from the empty default message, so Build yields a message holding only what was
        /// added to this object afterwards.
        /// </summary>
        public DocPropertyInfo() : this(DocumentProperties.DefaultInstance)
        {
        }

        public DocPropertyInfo (IEnumerable<NamedValue> properties, IEnumerable<string> tags) : this(DocumentProperties.DefaultInstance)
        {
            foreach (NamedValue value in properties)
                Properties.Add (value);

            Tags.UnionWith (tags);
        }

        #endregion
        #region Associations

        /// <summary>
        /// Reading an unknown definition creates and stores an empty set, so callers can add to the
        /// result directly.
        /// </summary>
        public HashSet<NamedValue> this[string definition]
        {
            get
            {
                HashSet<NamedValue> identities;
                // Even a read-only lookup stores a new empty set. Build skips empty sets, so such
                // lookups leave no trace in the output message.
                if (!_associations.TryGetValue(definition, out identities))
                {
                    _associations.Add(definition, (identities = new HashSet<NamedValue>()));
                }

                return identities;
            }
        }

        #endregion

        #region Validation

        public bool IsValid()
        {
            return true;
        }

        #endregion
        #region Build

        public DocumentProperties Build()
        {
            if (!IsValid()) throw new ArgumentException("The document properties are invalid.");

            // MergeFrom keeps every other field of the original message. The three list fields are
            // then cleared and refilled from the current state.
            DocumentProperties.Builder builder = new DocumentProperties.Builder ()
                                                        .MergeFrom(_original)
                                                        .ClearProperties().AddRangeProperties(AsProperties())
                                                        .ClearTags().AddRangeTags(AsTags())
                                                        .ClearAssociationPath().AddRangeAssociationPath(
                                                            _associations.Where(kv => kv.Value.Count > 0)
                                                                         .Select(kv => new Association.Builder()
                                                                                           .SetDefinition(kv.Key)
                                                                                           .AddRangeAliases(kv.Value.Select(identity => identity.ToIdentity()))
                                                                                           .Build()));
            
            return builder.Build();
        }

        #endregion
    }
}
