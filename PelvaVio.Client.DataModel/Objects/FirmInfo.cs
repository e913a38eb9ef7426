/*
 * Presents a protobuf Firm message as an editable identity, aliases, version, organization contact
 * and service list, along with ExtensibleInfo properties and tags. The public constructor puts the
 * given identity in Aliases and leaves Identity empty, and IsValid only requires at least one
 * alias. Build merges the original message, replaces the lists, and writes Identity and
 * Organization only when each passes its own IsValid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
    public class FirmInfo : ExtensibleInfo
    {
        #region Members

        readonly Firm _original;

        #endregion

        #region Constructors

        internal FirmInfo(Firm firm) : base (firm.PropertiesList, firm.TagsList)
        {
            _original = firm;

            Identity = new NamedValue(firm.Identity);
            Aliases = new HashSet<NamedValue>(firm.AliasesList.Select(a => new NamedValue (a)));
            Version = _original.Version;
            Organization = new ContactInfo(firm.Organization);
            // The services are copied into a new list, so edits do not touch the message.
            Services = new List<string> (firm.ServicesList);
        }

        public FirmInfo(NamedValue identity, string name)
        {
            _original = Firm.DefaultInstance;

            Identity = new NamedValue();
            Aliases = new HashSet<NamedValue>{identity};
            Version = _original.Version;
            // The display name is assigned after the ContactInfo wraps a default Organization
            // message.
            Organization = new ContactInfo(BelnoRen.Proto.Organization.DefaultInstance) { DisplayName =  name };
            Services = new List<string>();
        }


        #endregion
        #region Object Members

        /// <summary>
        /// This is private, so callers reach the firm's identity only through Aliases and Build.
        /// </summary>
        NamedValue Identity { get; set; }
        public HashSet<NamedValue> Aliases { get; private set; }

        #endregion
        #region Creation

        public DateTime Created
        {
            get
            {
                // An absent timestamp falls back to DateTime.Now on every read. An unparseable
                // string makes DateTimeOffset.Parse throw.
                if (_original.Created.HasOn)
                {
                    DateTimeOffset created = DateTimeOffset.Parse(_original.Created.On);
                    return created.ToLocalTime().DateTime;
                }

                return DateTime.Now;
            }
        }

        public DateTime LastUpdated
        {
            get
            {
                if (_original.LastUpdated.HasOn)
                {
                    DateTimeOffset updated = DateTimeOffset.Parse(_original.LastUpdated.On);
                    return updated.ToLocalTime().DateTime;
                }

                return DateTime.Now;
            }
        }

        #endregion
        #region Firm Attributes

        /// <summary>
        /// Reads and writes go straight to the Organization contact, so the two stay in step.
        /// </summary>
        public string DisplayName
        {
            get { return Organization.DisplayName; }
            set { Organization.DisplayName = value; }
        }

        public int Version { get; set; }
        public ContactInfo Organization { get; private set; }
        public List<string> Services { get; private set; }

        #endregion

        #region Validation

        public bool IsValid()
        {
            return Aliases.Count > 0;
        }

        #endregion
        #region Build()

        public Firm Build()
        {
            if (!IsValid()) throw new InvalidOperationException("The firm must provide one or more valid identifiers.");

            Firm.Builder builder = new Firm.Builder ();
            builder.MergeFrom(_original)
                   .ClearProperties().AddRangeProperties(AsProperties())
                   .ClearTags().AddRangeTags(AsTags())
                   .ClearAliases().AddRangeAliases(Aliases.Select(a => a.ToIdentity()))
                   .ClearServices().AddRangeServices(Services);

            // Clearing first means an identity that fails IsValid removes the field rather than
            // keeping the original's value.
            builder.ClearIdentity();
            if (Identity.IsValid())
                builder.SetIdentity(Identity.ToIdentity ());

            builder.ClearOrganization();
            // Organization is rebuilt from a fresh builder through ContactInfo.MergeTo, not merged
            // onto the original organization.
            if (Organization.IsValid())
                builder.SetOrganization (Organization.MergeTo (new BelnoRen.Proto.Organization.Builder ()).Build ());

            // Version is written only if the original had one or it was changed, so an unset
            // version stays unset.
            if (_original.HasVersion || Version != _original.Version)
                builder.Version = Version;

            return builder.Build ();
        }

        #endregion
    }
}
