/*
 * Reads client rows from a CSV connection and turns them into client records. DiscoverClients
 * starts the shared Context, lets GetClients walk every row, then hands each built client to a
 * callback with a percentage. GetClients groups rows by client ID. The first row for an ID makes
 * an organization or a person. Later rows with the same ID add a spouse to a person client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Interfaces;

namespace PelvaVio.Client.Import.Implementation.CsvImport.BelnoRenImport
{
    internal class BelnoRenClientImport : CsvClientImport
    {
        public BelnoRenClientImport(IClientImporter importer, CsvConnection connection)
            : base(importer, connection)
        {
        }

        /// <summary>
        /// Context must be initialized before GetClients calls Context.Next, so the order of these
        /// two steps matters.
        /// </summary>
        public override void DiscoverClients(Action<ClientInfo> client, Action<int> progress)
        {
            Context.Initialize("Client Type", true);

            // The list is built in full first so that clients.Count is known for the progress
            // figure.
            var clients = GetClients().ToList();

            var count = 0;
            foreach (var c in clients)
            {
                client(ClientInfo.ParseFrom(c));
                // Integer percentage: with 3 clients this reports 33, 66 and 100. With no clients
                // the loop never runs, so nothing divides by zero.
                progress(((++count)*100/clients.Count));
            }
        }

        /// <summary>
        /// Builders are kept per client ID so that rows sharing an ID merge into one client. Rows
        /// flagged IsRepeat are skipped entirely.
        /// </summary>
        private IEnumerable<BelnoRen.Proto.Client> GetClients()
        {
            IDictionary<string, BelnoRen.Proto.Client.Builder> clients = new Dictionary<string, BelnoRen.Proto.Client.Builder>();

            while (Context.Next())
            {
                if (!Context.IsRepeat)
                {
                    // If no client ID then create a temp client ID
                    var idValue = Context.GetField("Client ID");
                    var fein = Context.GetField("FEIN/SSN");

                    // A fresh GUID means a row without an ID never matches any other row and
                    // always starts its own client.
                    if (string.IsNullOrWhiteSpace(idValue))
                        idValue = Guid.NewGuid().ToString();

                    // A blank FEIN/SSN becomes an empty string, so the identity value starts with
                    // ';'.
                    if (string.IsNullOrWhiteSpace(fein))
                        fein = string.Empty;

                    var exists = clients.ContainsKey(idValue);

                    // The value joins the tax ID and client ID. For example, FEIN "12-3456789" and
                    // ID "A1" give "12-3456789;A1".
                    var identities = new[]
					{
						new Identity.Builder
						{
							Domain = "secure.accounting.belnoren.com",
							Type = "tax_id_client_id",
							Value = string.Format("{0};{1}", fein, idValue)
						}.Build(),
					};

                    // The first row for an ID sets the primary Identity. Every row, the first
                    // included, also adds the same identity as an alias, so merged rows add
                    // aliases again.
                    var info = exists 
						? clients[idValue]
						: new BelnoRen.Proto.Client.Builder
						{
							Identity = identities[0]
						};
                    
					clients[idValue] = info;
					
					info.AddRangeAliases(identities);

                    // Joint record
                    if (exists)
                    {
                        // A repeated ID becomes a spouse only for person clients. For an
                        // organization, the extra row adds just the alias and any invalid flag.
                        if (!info.HasOrganization)
                        {
                            this.AddPerson(info,
                                Context.GetField("First Name"),
                                Context.GetField("Middle Name"),
                                Context.GetField("Last Name"),
                                Context.GetField("Email"),
                                string.Empty,
                                Context.GetField("Home Phone"),
                                Context.GetField("Work Phone"),
                                Context.GetField("Fax Phone"),
                                Context.GetField("Other Phone Number (Cell)"),
                                "spouse",
                                Context.GetTags("Tags"));
                        }
                    }
                    else
                    {
                        if (Context.IsOrganization)
                        {
                            var org = new Organization.Builder();

                            // The organization type and the TypeQualifier below both come from
                            // Context.ClientType. They are set only from the first row for an ID.
                            org.AddOrganizationType(Context.ClientType);
                            org.AddNames(new OrganizationName.Builder
                            {
                                Name = Context.GetField("Company Name"),
                            });

                            var email = Context.GetField("Email");

                            AddEmailAddress(org, email);
                            AddPhoneNumber(org, Context.GetField("Home Phone"), string.Empty);
                            AddPhoneNumber(org, Context.GetField("Work Phone"), "work_number");
                            AddPhoneNumber(org, Context.GetField("Fax Phone"), "fax_number");
                            AddPhoneNumber(org, Context.GetField("Other Phone Number (Cell)"), "cell_number");

                            if (!string.IsNullOrWhiteSpace(fein))
                                org.AddProperties(new Property.Builder {Domain = "secure.accounting.belnoren.com", Key = "tax_id", Value = fein});

                            var tags = Context.GetTags("Tags");

                            if (tags != null)
                            {
                                // Tags that differ only in letter case collapse to the first
                                // spelling seen.
                                var unique = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
                                foreach (var tag in tags)
                                    unique.Add(tag);

                                foreach (var tag in unique.ToList())
                                    org.AddTags(new Tag.Builder {Value = tag});
                            }

                            info.Organization = org.Build();
                        }
                        else
                        {
                            AddPerson(info,
                                Context.GetField("First Name"),
                                Context.GetField("Middle Name"),
                                Context.GetField("Last Name"),
                                Context.GetField("Email"),
                                fein,
                                Context.GetField("Home Phone"),
                                Context.GetField("Work Phone"),
                                Context.GetField("Fax Phone"),
                                Context.GetField("Other Phone Number (Cell)"),
                                string.Empty,
                                Context.GetTags("Tags"));
                        }

                        info.TypeQualifier = Context.ClientType;
                    }

                    // A parse error on any row of the client marks the whole merged client
                    // invalid. Each failing row adds another such property.
                    if (Context.ParseError)
                        info.AddProperties(new Property.Builder
                            {
                                Domain = "accounting.belnoren.com",
                                Key = "invalid",
                                Value = "True"
                            });

                    clients[idValue] = info;
                }
            }

            // Select is lazy, so Build runs for each builder only when the result is enumerated,
            // as the ToList in DiscoverClients does.
            return clients.Values.Select(v => v.Build());
        }
    }
}
