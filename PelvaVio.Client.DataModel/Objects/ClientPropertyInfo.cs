/*
 * Wraps an accounting client entity and exposes its details as simple string and bool properties
 * that can be bound to a UI. The constructor asks the entity for a client builder once, and every
 * property reads from or writes to that builder. Setters for display name, client type, email and
 * fiscal year end raise PropertyChanged with the property's name; the other properties are
 * read-only. Phone numbers are gathered lazily into a cached list and shown as three formatted
 * slots.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Objects
{
    /// <summary>
    /// This class wraps a client and provides a simplified interface for accessing client properties.
    /// </summary>
    public class ClientPropertyInfo : INotifyPropertyChanged
    {
        private readonly ClientInfo _clientInfo;
        private readonly Accounting.ClientEntity _clientEntity;
        public event PropertyChangedEventHandler PropertyChanged;
        private List<PhoneNumber> _phoneNumbers;

        public ClientPropertyInfo(Accounting.ClientEntity client)
        {
            _clientEntity = client;
            // All properties share this one builder, so edits made through the setters build up on
            // it.
            _clientInfo = client.GetClientBuilder(true);
        }

        private void NotifyPropertyChanged(string propertyName = "")
        {
            // When no handler is subscribed the event field is null, and invoking it without this
            // check would throw NullReferenceException.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region SimpleProperties
        /// <summary>
        /// Gets and sets the display name on the client.
        /// </summary>
        public string DisplayName
        {
            get { return _clientInfo.PrimaryContact.DisplayName; }
            set
            {
                _clientInfo.PrimaryContact.DisplayName = value;
                NotifyPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Gets the client number of this client.
        /// </summary>
        public string ClientNo { get { return _clientInfo.ClientId; } }
        
        /// <summary>
        /// Gets the corporate national id associate with this client.
        /// </summary>
        public string TaxId { get { return _clientInfo.TaxId; } }
        
        /// <summary>
        /// Gets the salutation overide for this client.  This would be user entered information in BelnoRen to how the client would like to be addressed.
        /// </summary>
        public string SalutationOverride { get { return _clientInfo.SalutationOverride; } }

        /// <summary>
        /// Gets the client type qualifier.
        /// </summary>
        public string ClientType
        {
            get { return _clientInfo.TypeQualifier; }
            set
            {
                _clientInfo.TypeQualifier = value;
                NotifyPropertyChanged("ClientType");
            }
        }

        public string Email
        {
            get { return _clientInfo.PrimaryContact.EmailAddress; }
            set
            {
                _clientInfo.PrimaryContact.EmailAddress = value;
                NotifyPropertyChanged("Email");
            }
        }

        public string OtherEmail
        {
            get
            {
                // Only the first of the other email addresses is shown, and an empty string is
                // returned when there are none.
                return _clientInfo.PrimaryContact.OtherEmailAddresses.Count > 0 ? _clientInfo.PrimaryContact.OtherEmailAddresses[0].Address : string.Empty;
            }
        }
        private List<PhoneNumber> PhoneNumbers
        {
            get
            {
                // The list is built on the first read and then cached, so later changes to the
                // builder's phone numbers are not picked up.
                if (_phoneNumbers == null)
                {
                    _phoneNumbers = new List<PhoneNumber>();
                    // The order is the first cell number, then the first work number, then every
                    // "other" number. For example, one cell, two work and two other numbers give
                    // [cell, work1, other1, other2], so Phone3 shows other1.
                    if (_clientInfo.PrimaryContact.PhoneNumbers["cell_number"].Count > 0)
                        _phoneNumbers.Add(_clientInfo.PrimaryContact.PhoneNumbers["cell_number"].First());
                    if (_clientInfo.PrimaryContact.PhoneNumbers["work_number"].Count > 0)
                        _phoneNumbers.Add(_clientInfo.PrimaryContact.PhoneNumbers["work_number"].First());
                    if (_clientInfo.PrimaryContact.PhoneNumbers["other"].Count > 0)
                        _phoneNumbers.AddRange(_clientInfo.PrimaryContact.PhoneNumbers["other"].ToList());
                }
                return _phoneNumbers;
            }
        }

        private string GetPhoneType(IList<Tag> tagList)
        {
            // Matching is ordinal and so case-sensitive; a number tagged as both cell and work is
            // labelled "(Mobile)" because that tag is checked first.
            var tags = new HashSet<string>(
                tagList.Select(t => t.Value), StringComparer.Ordinal);
            
            if (tags.Contains("cell_number")) return "(Mobile)";
            if (tags.Contains("work_number")) return "(Work)";
            return string.Empty;
        }

        /// <summary>
        /// Each slot is "label number", for example "(Work) 5551234". An untagged number gets an
        /// empty label and so a leading space, and a missing slot gives an empty string.
        /// </summary>
        public string Phone1 { get { return (PhoneNumbers.Count >= 1) ? string.Format("{0} {1}", GetPhoneType(PhoneNumbers[0].TagsList), PhoneNumbers[0].Number) : string.Empty; } }
        public string Phone2 { get { return (PhoneNumbers.Count >= 2) ? string.Format("{0} {1}", GetPhoneType(PhoneNumbers[1].TagsList), PhoneNumbers[1].Number) : string.Empty; } }
        public string Phone3 { get { return (PhoneNumbers.Count >= 3) ? string.Format("{0} {1}", GetPhoneType(PhoneNumbers[2].TagsList), PhoneNumbers[2].Number) : string.Empty; } }
        public bool IsPrivate { get { return _clientInfo.IsPrivate; } }

        public string FiscalYearEnd
        {
            // The stored value is a month number, where 0 or less means unset and gives an empty
            // string; 3 gives "March" under an English culture.
            get { return (_clientInfo.FiscalYearEnd > 0) ? CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(_clientInfo.FiscalYearEnd) : ""; }
            set
            {
                // The value must be a full month name in the current culture, so "March" becomes
                // 3. Any other text makes ParseExact throw FormatException before the builder
                // changes, and no notification is raised.
                _clientInfo.FiscalYearEnd = DateTime.ParseExact(value, "MMMM", CultureInfo.CurrentCulture).Month;
                NotifyPropertyChanged("FiscalYearEnd");
            }
        }
        public string Fax { get { return _clientInfo.PrimaryContact.FaxNumber; } }
        /// <summary>
        /// The client state is shown as its enum member name.
        /// </summary>
        public string ClientStatus { get { return _clientInfo.ClientState.ToString(); } }
        
        #endregion
    }
}
