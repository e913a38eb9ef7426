/*
 * Holds a contact name that is either a person's first, middle and last parts or a single display
 * name, read from a PersonName or an OrganizationName message. A stored display name takes
 * precedence; otherwise DisplayName is composed from the parts, and assigning DisplayName splits
 * it back into last and first name. The two MergeTo methods write the current state into a person
 * or organization builder on top of the original message.
 */
using System;
using System.Linq;
using System.Text;
using Google.ProtocolBuffers;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
    public class ContactName : ExtensibleInfo
    {
        #region Constructors

        readonly IMessage _original;
        string _displayName;


        internal ContactName(PersonName name) : base(name.PropertiesList, name.TagsList)
        {
            _original = name;
            // Leaving this null makes DisplayName derive from the three parts.
            _displayName = null;

            FirstName = name.FirstName;
            MiddleName = name.MiddleName;
            LastName = name.LastName;
        }

        internal ContactName(OrganizationName name) : base(name.PropertiesList, name.TagsList)
        {
            _original = name;
            _displayName = name.Name;
        }

        public ContactName(string name)
        {
            _original = null;
            DisplayName = name;
        }

        #endregion
        #region Properties

        public string DisplayName
        {
            get
            {
                // Once a display name is stored, later edits to the parts no longer change what
                // this returns. Otherwise the parts are joined as "Last, First Middle": parts A, B
                // and C give "A, B C", and only B and C give "B C".
                if (!string.IsNullOrEmpty(_displayName)) return _displayName;

                StringBuilder builder = new StringBuilder(100);
                if (!string.IsNullOrEmpty(LastName)) builder.Append(LastName);

                if (!string.IsNullOrEmpty(FirstName))
                {
                    if (builder.Length > 0)
                        builder.Append(", ");

                    builder.Append(FirstName);
                }

                if (!string.IsNullOrEmpty(MiddleName))
                {
                    if (builder.Length > 0)
                        builder.Append(" ");

                    builder.Append(MiddleName);
                }

                return builder.ToString();
            }
            set
            {
                // The ordinal check skips assigning the value already shown, so setting the
                // composed name back does not freeze it into _displayName. Otherwise the text is
                // split at the first comma only: "A, B C" gives LastName "A" and FirstName "B C".
                // Text with no comma becomes LastName, and MiddleName stays null.
                if (StringComparer.Ordinal.Equals(DisplayName, value)) return;

                _displayName = value ?? "";
                FirstName = MiddleName = LastName = null;

                string[] names = _displayName.Split(new[] { ',' }, 2);
                LastName = names[0].Trim();

                if (names.Length > 1) FirstName = names[1].Trim();
            }
        }

        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }

        #endregion
        #region Validation

        public bool IsValid()
        {
            // A name with only a first or middle part is not valid.
            return !string.IsNullOrEmpty(_displayName) || !string.IsNullOrEmpty(LastName);
        }

        #endregion

        #region MergeTo(PersonName)

        internal PersonName.Builder MergeTo(PersonName.Builder builder)
        {
            builder.MergeFrom(_original ?? PersonName.DefaultInstance)
                   .ClearProperties().AddRangeProperties(AsProperties())
                   .ClearTags().AddRangeTags(AsTags());

            // Each part is cleared and then set only when non-empty, so empty parts drop the
            // field.
            builder.ClearLastName();
            if (!string.IsNullOrEmpty(LastName)) builder.SetLastName(LastName);

            builder.ClearMiddleName();
            if (!string.IsNullOrEmpty(MiddleName)) builder.SetMiddleName(MiddleName);

            builder.ClearFirstName();
            if (!string.IsNullOrEmpty(FirstName)) builder.SetFirstName(FirstName);

            return builder;
        }

        #endregion
        #region MergeTo(Organization)

        internal OrganizationName.Builder MergeTo(OrganizationName.Builder builder)
        {
            // DisplayName may be composed from the person parts, so an organization name can come
            // from those fields.
            if (string.IsNullOrEmpty(DisplayName)) throw new ArgumentException("DisplayName can not be empty.");

            builder.MergeFrom(_original ?? OrganizationName.DefaultInstance)
                   .ClearProperties().AddRangeProperties(AsProperties())
                   .ClearTags().AddRangeTags(AsTags());

            builder.ClearName();
            if (!string.IsNullOrEmpty(DisplayName)) builder.SetName(DisplayName);

            return builder;
        }

        #endregion
    }
}
