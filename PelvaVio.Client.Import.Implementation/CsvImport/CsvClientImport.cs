/*
 * Shared base for CSV client importers, turning CSV field values into protobuf client records.
 * Concrete subclasses implement DiscoverClients and read rows through Context, which is built from
 * the connection when the object is constructed. AddPerson, AddEmailAddress and AddPhoneNumber
 * only fill builders the caller passes in. Templates, engagements, client files and visitors are
 * not supported here: those members return nothing or do nothing. Dispose releases the context,
 * and through it the connection.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Import.Interfaces.Visitor;
using PelvaVio.Client.DataModel.Accounting;
using BelnoRen.Proto;
using System.Collections.Generic;
using System.Linq;

namespace PelvaVio.Client.Import.Implementation.CsvImport
{
    internal abstract class CsvClientImport : IClientInfoImporter
    {
        protected readonly IClientImporter Importer;
        protected readonly CsvContext Context;

        protected CsvClientImport( IClientImporter importer, CsvConnection connection )
        {
            Importer = importer;
            // The context is created here but not initialized; a subclass must call
            // Context.Initialize before reading rows.
            Context = CsvContextFactory.CreateContext( connection );
        }

        public bool HasExternalUI
        {
            get { return false; }
        }

        public string StateDirectory
        {
            // Resolves to a "BelnoRen" folder under the current user's roaming application data
            // folder.
            get { return Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), "BelnoRen" ); }
        }

        public FirmInfo Firm
        {
            get { return Importer.Firm; }
        }

        public abstract void DiscoverClients( Action<ClientInfo> client, Action<int> progress );

        /// <summary>
        /// Always reports that no template is available, with item set to null.
        /// </summary>
        public bool TryGetTemplate( out TemplateItem item )
        {
            item = null;
            return false;
        }

        public void CreateEngagement( ClientEntity client )
        {
            // nop
        }

        public void GetClientFiles( ClientInfo client, ImportManifestInfo manifest )
        {
            // nop
        }

        public void VisitClient( IClientImportVisitor visitor, ClientInfo client )
        {
            // nop
        }

        public void Dispose()
        {
            Context.Dispose();
        }

        protected void AddEmailAddress( Organization.Builder org, string email )
        {
            if (!string.IsNullOrWhiteSpace( email ) && Regex.IsMatch( email, @"^([a-zA-Z0-9_\-\.\+]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,20}|[0-9]{1,3})$" ) )
            {
                org.AddEmailAddresses( new EmailAddress.Builder { Address = Regex.Match( email, @"^([a-zA-Z0-9_\-\.\+]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,20}|[0-9]{1,3})$" ).Value } );
            }
        }

        /// <summary>
        /// Appends one person to client on every call, even when all names are blank. When
        /// spouseTag is exactly "spouse" (case-sensitive), the names are merged into the first
        /// existing person instead. Email, tax id, phones and tags then go onto a new nameless
        /// person appended at the end.
        /// </summary>
        protected void AddPerson( BelnoRen.Proto.Client.Builder client, string firstName, string middleName, string lastName, string email, string taxId, string homeNumber, string workNumber, string faxNumber, string otherNumber, string spouseTag = "", string[] tags = null )
        {
            var personBuilder = new Person.Builder();

            if (!string.IsNullOrWhiteSpace( firstName ) || !string.IsNullOrWhiteSpace( middleName ) || !string.IsNullOrWhiteSpace( lastName ))
            {
                if (spouseTag == "spouse")
                {
                    // Precondition for the spouse path: client must already hold at least one
                    // person with at least one name, or the index 0 lookups fail.
                    var personSpouse = client.PersonsList[0].ToBuilder();
                    // Protobuf lists are immutable on built messages, so the first person is
                    // rebuilt and set in place of the old one.

                    var personNameSpouse = personSpouse.NamesList[0].ToBuilder();
                    personSpouse.ClearNames();
                    personNameSpouse.FirstName = string.Format( "{0} and {1}", personNameSpouse.FirstName, firstName );
                    // Merge example: the first person "John Q Smith" plus spouse "Mary" becomes
                    // first name "John and Mary", no middle name, last name Smith. Any further
                    // names on that person are dropped, because all names were cleared and only
                    // this one is added back.
                    personNameSpouse.ClearMiddleName();

                    personSpouse.AddNames( personNameSpouse );
                    client.SetPersons( 0, personSpouse );
                }
                else
                {
                    personBuilder.AddNames( new PersonName.Builder
                                     {
                                         FirstName = firstName,
                                         MiddleName = middleName,
                                         LastName = lastName
                                     } );
                }
            }

            if (!string.IsNullOrWhiteSpace( email ) && Regex.IsMatch( email, @"^([a-zA-Z0-9_\-\.\+]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,20}|[0-9]{1,3})$" ) )
            {
                personBuilder.AddEmailAddresses( new EmailAddress.Builder { Address = Regex.Match( email, @"^([a-zA-Z0-9_\-\.\+]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,20}|[0-9]{1,3})$" ).Value } );
            }

            // Uses IsNullOrEmpty rather than IsNullOrWhiteSpace, so a whitespace-only tax id is
            // still stored.
            if (!string.IsNullOrEmpty( taxId ))
            {
                personBuilder.AddProperties( new Property.Builder { Domain = "secure.accounting.belnoren.com", Key = "tax_id", Value = taxId } );
            }

            // An empty tag leaves the home number untagged; the other numbers are told apart by
            // their tags.
            AddPhoneNumber( personBuilder, homeNumber, string.Empty );
            AddPhoneNumber( personBuilder, faxNumber, "fax_number" );
            AddPhoneNumber( personBuilder, workNumber, "work_number" );

            // Etax has only one "other phone"; it is stored as the cell number.
            AddPhoneNumber( personBuilder, otherNumber, "cell_number" );

            // Apply tags to person
            if (!string.IsNullOrWhiteSpace( spouseTag ) || tags != null)
            {
                // The case-insensitive set removes duplicate tags. spouseTag is added first, so
                // its spelling wins over an equal tag in tags.
                var tagsList = new HashSet<string>( StringComparer.InvariantCultureIgnoreCase );
                if (!string.IsNullOrWhiteSpace( spouseTag ))
                {
                    tagsList.Add( spouseTag );
                }

                if (tags != null)
                {
                    foreach (var tag in tags)
                    {
                        tagsList.Add( tag );
                    }
                }

                var taglist = tagsList.ToList();
                foreach (var tag in taglist)
                {
                    personBuilder.AddTags( new Tag.Builder { Value = tag } );
                }
            }

            client.AddPersons( personBuilder );
        }

        /// <summary>
        /// Blank numbers are skipped. A blank tag adds the number without a tag. The Person
        /// overload below does the same for a person.
        /// </summary>
        protected void AddPhoneNumber( Organization.Builder org, string phoneNumber, string tag )
        {
            if (!string.IsNullOrWhiteSpace( phoneNumber ))
            {
                var phone = new PhoneNumber.Builder { Number = phoneNumber };
                if (!string.IsNullOrWhiteSpace( tag ))
                {
                    phone.AddTags( new Tag.Builder { Value = tag } );
                }

                org.AddPhoneNumbers( phone );
            }
        }

        protected void AddPhoneNumber( Person.Builder person, string phoneNumber, string tag )
        {
            if (!string.IsNullOrWhiteSpace( phoneNumber ))
            {
                var phone = new PhoneNumber.Builder { Number = phoneNumber };
                if (!string.IsNullOrWhiteSpace( tag ))
                {
                    phone.AddTags( new Tag.Builder { Value = tag } );
                }

                person.AddPhoneNumbers( phone );
            }
        }
    }
}
