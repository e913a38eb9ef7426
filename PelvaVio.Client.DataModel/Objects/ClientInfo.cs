/*
 * Wraps a protobuf Client message as an editable client record and turns the edits back into a
 * message. The internal constructor unpacks identity, aliases, contacts and scalar fields into
 * properties. The public constructor starts from an empty message with a named primary contact.
 * Build merges the stored message with the current property values, replacing whole lists.
 * Created, LastUpdated, IsOrganization, IsPrivate, TaxId and FiscalYearEnd read the stored message
 * directly, so they reflect it rather than edited properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;
using PelvaVio.Client.DataModel.Accounting;
using Google.ProtocolBuffers;

namespace PelvaVio.Client.DataModel.Objects
{
    using Client = BelnoRen.Proto.Client;

    public class ClientInfo : ExtensibleInfo
    {
        /// <summary>
        /// Stored message: the source for fields not copied into properties, and the base that
        /// Build merges from.
        /// </summary>
        Client _client;

        internal ClientInfo(Client client) : base(client.PropertiesList, client.TagsList)
        {
            _client = client;
            Identity = new NamedValue(client.Identity);
            Aliases = new HashSet<NamedValue>(client.AliasesList.Select(a => new NamedValue(a)));

            // Primary contact is the organization if present, else the first person, else a
            // default person.
            PrimaryContact = client.HasOrganization
                ? new ContactInfo(client.Organization)
                : (client.PersonsList.Select(c => new ContactInfo(c)).FirstOrDefault() ?? new ContactInfo(Person.DefaultInstance));
            // Without an organization the first person already became the primary contact, so it
            // is skipped here. With one, every person is kept.
            OtherContacts = client.PersonsList.Skip(client.HasOrganization ? 0 : 1).Select(c => new ContactInfo(c)).ToList();

            Version = _client.Version;
            TypeQualifier = _client.TypeQualifier;
            ClientGroup = _client.ClientGroup;
            ClientState = _client.ClientState;
            SalutationOverride = _client.ClientSalutationOverride;
        }
        public ClientInfo(NamedValue identity, bool isOrganization, string name)
        {
            // BuildPartial with a default Organization makes HasOrganization true, which
            // IsOrganization and Build depend on.
            _client = isOrganization ? new Client.Builder().SetOrganization(Organization.DefaultInstance).BuildPartial() : Client.DefaultInstance;            
            Identity = identity;
            Aliases = new HashSet<NamedValue>();
            PrimaryContact = isOrganization ? new ContactInfo(Organization.DefaultInstance) { DisplayName=name } : new ContactInfo(Person.DefaultInstance) { DisplayName=name };
            OtherContacts = new List<ContactInfo>();
        }

        public NamedValue Identity { get; private set; }
        public HashSet<NamedValue> Aliases { get; private set; }

        /// <summary>
        /// Parses the stored text as a DateTimeOffset in local time. When the field is unset it
        /// returns the current time, so repeated reads differ.
        /// </summary>
        public DateTime Created { get { return _client.Created.HasOn ? DateTimeOffset.Parse(_client.Created.On).ToLocalTime().DateTime : DateTime.Now; } }
        public DateTime LastUpdated { get { return _client.LastUpdated.HasOn ? DateTimeOffset.Parse(_client.LastUpdated.On).ToLocalTime().DateTime : DateTime.Now; } }

        public bool IsOrganization { get { return _client.HasOrganization; } }
        public bool IsPrivate { get { return _client.Private; } }
        public string DisplayName { get { return PrimaryContact.DisplayName; } }
        public string ClientId
        {
            get
            {
                // Tax-id aliases hold "taxid;clientid". The index check needs at least two
                // characters after ';': for "12-345;AB7" the index is 6 and 6 < 8, so "AB7" is
                // cleaned and returned. "x;A" is skipped.
                var lu = Aliases.ToLookup(p => p.Key, StringComparer.Ordinal);
                foreach (var nv in lu[NamedKey.TaxIdClientIdKey.Key].Where(nv => nv.KeyEquals(NamedKey.TaxIdClientIdKey)))
                {
                    var index = nv.Value.IndexOf(';');
                    if (index >= 0 && index < nv.Value.Length-2)
                        return DataModel.Accounting.ClientEntity.CleanClientId(nv.Value.Substring(index + 1));
                }
                // Fallback uses the first "client" alias whose domain ends with the fixed suffix;
                // null if none matches.
                foreach (var nv in lu["client"].Where(p => p.Domain.EndsWith(".intuit.com", StringComparison.Ordinal)))
                    return DataModel.Accounting.ClientEntity.CleanClientId(nv.Value);
                return null;
            }
        }

        public int Version { get; set; }
        public string TypeQualifier { get; set;  }
        public string ClientGroup { get; set; }
        public ClientState ClientState { get; set; }
        public string SalutationOverride { get; private set; }
        public string TaxId
        {
            get
            {
                // Reads the stored message's aliases, not the Aliases set, so alias edits are not
                // seen here. Returns the text before the first ';', or an empty string when no
                // alias matches.
                string taxId = _client.AliasesList.Where(x => x.Domain == "secure.accounting.belnoren.com" && x .Type == "tax_id_client_id").Select(x => x.Value).FirstOrDefault();
                return taxId == null ? String.Empty : taxId.Split(';')[0];
            }
        }

        public ContactInfo PrimaryContact { get; private set; }
        public List<ContactInfo> OtherContacts { get; private set; }

        public bool IsValid() { return !string.IsNullOrEmpty(DisplayName); }

        public int FiscalYearEnd
        {
            get { return _client.EndOfFiscalYear; }
            // Non-positive values are ignored. The setter replaces the stored message, so Build
            // carries the new year.
            set { if (value > 0) _client = _client.ToBuilder().SetEndOfFiscalYear(value).BuildPartial(); }
        }

        public Client Build()
        {
            // Properties, tags, aliases and persons are cleared and refilled from current state,
            // so removals take effect.
            var builder = new Client.Builder()
                .MergeFrom(_client)
                .ClearProperties()
                .AddRangeProperties(AsProperties())
                .ClearTags()
                .AddRangeTags(AsTags())
                .ClearAliases()
                .AddRangeAliases(Aliases.Select(a => a.ToIdentity())) 
                .ClearPersons()
                .AddRangePersons(OtherContacts.Select(c => c.MergeTo(new Person.Builder()).Build()));

            builder.ClearIdentity();
            if (Identity.IsValid())
                builder.SetIdentity(Identity.ToIdentity());
            // Reverses the constructor's split by putting the primary contact back as the
            // organization or as person zero.
            if (IsOrganization)
                builder.Organization = PrimaryContact.MergeTo(new Organization.Builder()).Build();
            else
                builder.PersonsList.Insert(0, PrimaryContact.MergeTo(new Person.Builder()).Build());
            // Version is written if the original had one or it changed, so an unset, unchanged
            // version stays unset. ClientState below follows the same rule.
            if (_client.HasVersion || Version != _client.Version)
                builder.Version = Version;
            builder.ClearTypeQualifier();
            if (!string.IsNullOrEmpty(TypeQualifier))
                builder.TypeQualifier = TypeQualifier;
            builder.ClearClientGroup();
            if (!string.IsNullOrEmpty(ClientGroup))
                builder.ClientGroup = ClientGroup;
            if(_client.HasClientState || (int)ClientState != (int)_client.ClientState)
                builder.ClientState = ClientState;
            return builder.Build();
        }

        public static ClientInfo ParseFrom(Client client) { return new ClientInfo(client); }
    }
}
