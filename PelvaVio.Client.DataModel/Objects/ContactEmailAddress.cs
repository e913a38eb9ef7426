/*
 * Wraps a protobuf email address message as an editable object and turns it back into a message.
 * The original message is kept so Build can merge onto it, replace the properties and tags with
 * the current ExtensibleInfo collections, and write the edited address and state.
 */
using System;
using System.Net.Mail;
using Google.ProtocolBuffers;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
    public class ContactEmailAddress : ExtensibleInfo
    {
        #region Members

        readonly EmailAddress _original;
        string _address;

        #endregion

        #region Constructors

        /// <summary>
        /// The address is copied straight into the field, so the format check in the Address setter
        /// is not applied to values read from a message.
        /// </summary>
        internal ContactEmailAddress(EmailAddress address) : base (address.PropertiesList, address.TagsList)
        {
            _original = address;
            _address = address.Address;
            State = address.State;
        }

        public ContactEmailAddress(string emailAddress)
        {
            _original = EmailAddress.DefaultInstance;
            _address = emailAddress;
        }

        #endregion

        #region Properties

        public string State { get; set; }

        public string Address
        {
            get { return _address; }
            set
            {
                // Constructing MailAddress throws FormatException on malformed text, so a bad
                // address leaves the old value in place. Null is stored as "".
                if (!string.IsNullOrEmpty(value)) GC.KeepAlive(new MailAddress(value));
                _address = value ?? "";
            }
        }

        public bool IsValid()
        {
            return !string.IsNullOrEmpty(_address);
        }


        #endregion

        #region Build()

        public EmailAddress Build()
        {
            if (!IsValid()) throw new ArgumentException("The email address can not be empty.");

            EmailAddress.Builder builder = new EmailAddress.Builder ()
                                                     .MergeFrom(_original)
                                                     .ClearProperties().AddRangeProperties(AsProperties())
                                                     .ClearTags().AddRangeTags(AsTags())
                                                     .SetAddress(Address);

            // Clearing first means an empty State removes the field instead of writing an empty
            // string.
            builder.ClearState();
            if (!string.IsNullOrEmpty(State)) builder.SetState(State);

            return builder.Build();
        }

        #endregion
    }
}
