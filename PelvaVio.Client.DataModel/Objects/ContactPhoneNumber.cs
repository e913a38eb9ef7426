/*
 * Wraps a protobuf phone number as an editable number plus a phone type, and rebuilds the message
 * from them. The type is not a field but a tag in the ExtensibleInfo tag set: fax, cell and work
 * each have a tag, and having none of those tags means the primary number.
 */
using System;
using System.Linq;
using BelnoRen.Proto;


namespace PelvaVio.Client.DataModel.Objects
{
    public class ContactPhoneNumber : ExtensibleInfo
    {
        readonly PhoneNumber _original;
        string _number;

        #region Constructors

        internal ContactPhoneNumber(PhoneNumber phone) : base(phone.PropertiesList, phone.TagsList)
        {
            _original = phone;
            Number = phone.Number;
        }

        public ContactPhoneNumber(PhoneTypeEnumeration type, string phoneNumber)
        {
            _original = PhoneNumber.DefaultInstance;
            // ToTagKeys yields nothing for the primary type, so a new primary number starts with
            // no type tag.
            Tags.UnionWith(type.ToTagKeys());
            Number = phoneNumber;
        }

        #endregion
        #region Properties

        public string Number
        {
            get { return _number; }
            set { _number = value ?? ""; }
        }

        #endregion
        #region Phone Type

        public PhoneTypeEnumeration PhoneType
        {
            get
            {
                const PhoneTypeEnumeration defaultType = PhoneTypeEnumeration.PrimaryNumber;
                // GetPhoneTypes ignores its receiver and returns every tag-to-type pair. If
                // several type tags are present, the first pair in that array's order wins.
                foreach (var kv in defaultType.GetPhoneTypes())
                {
                    if (Tags.Contains(kv.Key))
                        return kv.Value;
                }

                return defaultType;
            }
            set
            {
                // All known type tags are removed before the new one is added, so at most one type
                // tag remains. Setting PrimaryNumber only removes them.
                Tags.ExceptWith(value.GetPhoneTypes().Select(kv => kv.Key));
                Tags.UnionWith(value.ToTagKeys());
            }
        }

        #endregion

        #region Validation

        public bool IsValid()
        {
            return !string.IsNullOrEmpty(_number);
        }

        #endregion
        #region Build()

        public PhoneNumber Build()
        {
            if (!IsValid()) throw new ArgumentException("The phone number can not be empty.");

            PhoneNumber.Builder builder = new PhoneNumber.Builder()
                                                   .MergeFrom(_original)
                                                   .ClearProperties().AddRangeProperties(AsProperties())
                                                   .ClearTags().AddRangeTags(AsTags())
                                                   .SetNumber(Number);
            
            return builder.Build();
        }

        #endregion
    }
}
