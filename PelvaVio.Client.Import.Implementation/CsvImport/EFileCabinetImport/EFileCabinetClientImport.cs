/*
 * Reads CSV rows through the shared Context and turns them into BelnoRen client messages, passing
 * each one on as ClientInfo along with a percentage of progress. DiscoverClients first initializes
 * the Context, then GetClients walks its rows and groups them by customer number into one client
 * builder each. The first row for a number decides whether the client is an organization or an
 * individual, and later rows with the same number add a spouse to an individual. Every row is read
 * and every client is built before the first callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.ProtocolBuffers;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Interfaces;
using BelnoRen.Proto;

namespace PelvaVio.Client.Import.Implementation.CsvImport.EFileCabinetImport
{
    internal class EFileCabinetClientImport : CsvClientImport
    {
        public EFileCabinetClientImport(IClientImporter importer, CsvConnection connection)
            : base(importer, connection)
        {
        }

        public override void DiscoverClients(Action<ClientInfo> client, Action<int> progress)
        {
            Context.Initialize("Company Name", false);
            
            // ToList reads every row and builds every client before any callback runs, so Count is
            // known when the percentage is worked out.
            var clients = GetClients().ToList();
            
            var count = 0;
            foreach (var belnoRenClient in clients)
            {
                client(ClientInfo.ParseFrom(belnoRenClient));
                // Integer arithmetic multiplies before it divides, so three clients report 33, 66
                // and 100; an empty list skips the loop and Count is never zero here.
                progress(++count*100/clients.Count);
            }
        }

        private IEnumerable<BelnoRen.Proto.Client> GetClients()
        {
            // Holds one builder per customer number, so rows that repeat a number merge into the
            // same client.
            var htClients = new Dictionary<string, BelnoRen.Proto.Client.Builder>();

            while (Context.Next())
            {
                // Rows the context marks as repeats add nothing, not even an alias.
                if (Context.IsRepeat)
                    continue;

                var externalId = Context.GetField("Customer #");
                var tax = Context.GetField("Federal ID # (SSN)");

                // A blank customer number gets a fresh GUID, so such a row never merges with any
                // other row.
                if (string.IsNullOrWhiteSpace(externalId))
                {
                    var guid = Guid.NewGuid();
                    externalId = guid.ToString();
                }

                // A tax ID made only of whitespace becomes empty, so the alias below starts with
                // the semicolon.
                if (string.IsNullOrWhiteSpace(tax))
                {
                    tax = string.Empty;
                }

                // This is worked out before the builder is stored, so it is true only on the first
                // row seen for this customer number.
                var create = !htClients.ContainsKey(externalId);
                
                // The alias value joins the tax ID and the customer number with a semicolon, e.g.
                // tax 12-345 and number 77 give "12-345;77"; the first row's alias also becomes
                // the client's Identity.
                var aliases = new[]
                              {
                                  new Identity.Builder
                                  {
                                      Domain = "secure.accounting.belnoren.com",
                                      Type = "tax_id_client_id",
                                      Value = string.Format("{0};{1}", tax, externalId),
                                  }.Build(),
                              };

                var client = create ? new BelnoRen.Proto.Client.Builder {Identity = aliases[0]} : htClients[externalId];

                htClients[externalId] = client; 
                // Every row that is not skipped adds its alias, so a customer with three rows
                // carries three aliases.
                client.AddRangeAliases(aliases);

                // A later row for an existing individual adds another person tagged spouse,
                // without the tax ID; a later row for an organization adds only its alias.
                if (!create)
                {
                    if (!client.HasOrganization)
                    {
                        AddPerson(client,
                                  Context.GetField("First Name"),
                                  Context.GetField("Middle Name"),
                                  Context.GetField("Last Name"),
                                  Context.GetField("Email"),
                                  string.Empty,
                                  Context.GetField("Home Phone"),
                                  Context.GetField("Work Phone"),
                                  Context.GetField("Fax Phone"),
                                  Context.GetField("Other Phone (Cell)"),
                                  "spouse");
                    }
                }
                else if (Context.IsOrganization)
                {
                    // Only the first row's organization flag counts, and it fixes the client as
                    // Corporate.
                    var org = new Organization.Builder();

                    client.TypeQualifier = "Corporate";
                    org.AddOrganizationType("Corporate");

                    org.AddNames(new OrganizationName.Builder
                                 {
                                     Name = Context.GetOrganization()
                                 });

                    var email = Context.GetField("Email");
                    AddEmailAddress(org, email);

                    AddPhoneNumber(org, Context.GetField("Home Phone"), string.Empty);
                    AddPhoneNumber(org, Context.GetField("Work Phone"), "work_number");
                    AddPhoneNumber(org, Context.GetField("Fax Phone"), "fax_number");
                    AddPhoneNumber(org, Context.GetField("Other Phone (Cell)"), "cell_number");

                    // The tax property is added only when a tax ID was given, since a blank one
                    // was made empty above.
                    if (!string.IsNullOrWhiteSpace(tax))
                    {
                        org.AddProperties(new Property.Builder
                                          {
                                              Domain = "secure.accounting.belnoren.com",
                                              Key = "tax_id",
                                              Value = tax
                                          });
                    }

                    client.Organization = org.Build();
                }
                else
                {
                    // An individual passes the tax ID to the person and an empty qualifier, unlike
                    // the spouse rows above.
                    AddPerson(client,
                                 Context.GetField("First Name"),
                                 Context.GetField("Middle Name"),
                                 Context.GetField("Last Name"),
                                 Context.GetField("Email"),
                                  tax,
                                 Context.GetField("Home Phone"),
                                 Context.GetField("Work Phone"),
                                 Context.GetField("Fax Phone"),
                                 Context.GetField("Other Phone (Cell)"),
                                 string.Empty);
                    
                    client.TypeQualifier = "Individual";
                }

                // Each row with a parse error adds an invalid=True property to the client it
                // merged into.
                if (Context.ParseError)
                {
                    client.AddProperties(new Property.Builder
                                         {
                                             Domain = "accounting.belnoren.com",
                                             Key = "invalid",
                                             Value = "True"
                                         });
                }
            }

            // The builders are built lazily here, and the ToList in DiscoverClients forces that
            // only after all rows are read.
            return htClients.Values.Select(v => v.Build());
        }
    }
}
