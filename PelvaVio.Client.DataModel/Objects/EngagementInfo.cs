/*
 * Presents a protobuf Engagement message as editable fields (identity, aliases, version, name,
 * description, type, qualifier and period), plus properties and tags from ExtensibleInfo. One
 * constructor reads a message; the other creates a new engagement whose identity is derived from
 * the period type and period. Build checks IsValid, merges the original message, replaces the
 * lists and fields with the current values, and leaves out empty strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
    public class EngagementInfo : ExtensibleInfo
    {
        #region Members

        readonly Engagement _engagement;

        #endregion

        #region Constructors

        internal EngagementInfo(Engagement engagement)
            : base (engagement.PropertiesList, engagement.TagsList)
        {
            _engagement = engagement;
            Identity = new NamedValue (engagement.Identity);
            // ApiName is not read from the message, so it is null here.
            Aliases = new HashSet<NamedValue> (engagement.AliasesList.Select(a => new NamedValue (a)));

            Version = _engagement.Version;
            Name = _engagement.Name;
            Description = _engagement.Description;
            EngagementType = _engagement.Type;
            TypeQualifier = _engagement.TypeQualifier;
            Period = _engagement.Period;
        }

        public EngagementInfo(string engagementType, string qualifier, EngagementPeriodType periodType, string period, string apiName)
        {
            if (string.IsNullOrEmpty(engagementType)) throw new ArgumentNullException ("engagementType");
            if (string.IsNullOrEmpty(qualifier)) throw new ArgumentNullException("qualifier");
            if (periodType == EngagementPeriodType.Unknown) throw new ArgumentOutOfRangeException("periodType");
            if (string.IsNullOrEmpty(period)) throw new ArgumentNullException("period");

            _engagement = Engagement.DefaultInstance;
            Version = _engagement.Version;
            Name = period;
            // For qualifier "Tax" and period "P1", the description is "Tax P1" and the name is
            // "P1".
            Description = qualifier + " " + period;
            EngagementType = engagementType;
            TypeQualifier = qualifier;
            Period = period;
            ApiName = apiName;

            Identity = new NamedValue()
            {
                Domain = "core.belnoren.com",
                Key = periodType.ToString().ToLowerInvariant (),
                Value = period
            };

            // The new identity is also the only alias.
            Aliases = new HashSet<NamedValue> { Identity };
        }

        #endregion
        #region Object Members

        public NamedValue Identity { get; private set; }
        public HashSet<NamedValue> Aliases { get; private set; }

        #endregion
        #region Creation

        public DateTime Created
        {
            get
            {
                // An absent timestamp falls back to DateTime.Now, so the value changes between
                // reads. A present but unparseable string makes DateTimeOffset.Parse throw
                // FormatException.
                if (_engagement.Created.HasOn)
                {
                    DateTimeOffset created = DateTimeOffset.Parse(_engagement.Created.On);
                    // The time is converted to the local clock, and the offset is dropped.
                    return created.ToLocalTime().DateTime;
                }

                return DateTime.Now;
            }
        }

        public DateTime LastUpdated
        {
            get
            {
                if (_engagement.LastUpdated.HasOn)
                {
                    DateTimeOffset updated = DateTimeOffset.Parse(_engagement.LastUpdated.On);
                    return updated.ToLocalTime().DateTime;
                }

                return DateTime.Now;
            }
        }

        #endregion
        #region Engagement Attributes

        public EngagementPeriodType PeriodType
        {
            get
            {
                EngagementPeriodType periodType;
                // Any key that does not name an enum member, including an empty one, gives
                // Unknown.
                return (Enum.TryParse(Identity.Key, true, out periodType)) ? periodType : EngagementPeriodType.Unknown;
            }
        }

        public int Version { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string EngagementType { get; set; }
        public string TypeQualifier { get; set; }
        public string Period { get; set; }
        public string ApiName { get; set; }

        #endregion
        #region Validation

        public bool IsValid()
        {
            // Description and ApiName are not checked. Identity must also pass its own IsValid.
            return Identity.IsValid() &&
                   !string.IsNullOrEmpty(Name) &&
                   !string.IsNullOrEmpty(EngagementType) &&
                   !string.IsNullOrEmpty(TypeQualifier) && 
                   !string.IsNullOrEmpty(Period);
        }

        #endregion
        #region Build()

        public Engagement Build()
        {
            if (!IsValid()) throw new InvalidOperationException ("The engagement information is incomplete.");

            Engagement.Builder builder = _engagement.ToBuilder ();
            builder.MergeFrom (_engagement)
                   .ClearProperties().AddRangeProperties (AsProperties())
                   .ClearTags().AddRangeTags(AsTags()) 
                   .SetIdentity(Identity.ToIdentity())
                   .ClearAliases().AddRangeAliases(Aliases.Select(a => a.ToIdentity()));

            // Version is written only when the original carried one or it was changed from the
            // message value, so an unset version stays unset.
            if (_engagement.HasVersion || Version != _engagement.Version)
                builder.Version = Version;

            // Each string field is cleared and then set only when non-empty, so empty values
            // remove the field instead of writing "".
            builder.ClearTypeQualifier();
            if (!string.IsNullOrEmpty(TypeQualifier))
                builder.TypeQualifier = TypeQualifier;

            builder.ClearName();
            if (!string.IsNullOrEmpty(Name))
                builder.Name = Name;

            builder.ClearDescription();
            if (!string.IsNullOrEmpty(Description))
                builder.Description = Description;

            builder.ClearType();
            if (!string.IsNullOrEmpty(EngagementType))
                builder.Type = EngagementType;

            builder.ClearTypeQualifier();
            if (!string.IsNullOrEmpty(TypeQualifier))
                builder.TypeQualifier = TypeQualifier;

            builder.ClearPeriod();
            if (!string.IsNullOrEmpty(Period))
                builder.Period = Period;

            return builder.Build ();
        }

        public static EngagementInfo ParseFrom (Engagement engagement)
        {
            return new EngagementInfo (engagement);
        }

        #endregion
    }
}
