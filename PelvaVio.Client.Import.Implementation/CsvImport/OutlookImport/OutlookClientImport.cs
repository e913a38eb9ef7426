/*
 * Reads Outlook contact CSV rows through the shared Context and turns each non-repeated row into a
 * BelnoRen client record, either an organization or an individual. GetClients is a lazy iterator
 * that walks Context row by row and builds the records. DiscoverClients initializes Context,
 * drives that iterator, hands each record to the caller's callback as ClientInfo and reports
 * percent progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.ProtocolBuffers;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Interfaces;
using BelnoRen.Proto;

namespace PelvaVio.Client.Import.Implementation.CsvImport.OutlookImport
{
    /// <summary>
    /// Turns Outlook contact CSV rows into clients, one per row; rows are never merged.
    /// </summary>
    internal class OutlookClientImport : CsvClientImport
    {
        public OutlookClientImport(IClientImporter importer, CsvConnection connection)
            : base(importer, connection)
        {
        }

        /// <summary>
        /// Calls client for each record, then progress with the integer percent done, so with 3
        /// clients the reports are 33, 66 and 100. With no rows neither callback runs, so the
        /// division never sees a zero count.
        /// </summary>
        public override void DiscoverClients(Action<ClientInfo> client, Action<int> progress)
        {
            Context.Initialize("Company", false);
            
            // Reads every row first so progress has a total; with 4 clients it reports 25, 50, 75,
            // 100.
            var clients = GetClients().ToList();

            var count = 0;
            foreach (var belnoRenClient in clients)
            {
                client(ClientInfo.ParseFrom(belnoRenClient));
                progress(++count*100/clients.Count);
            }
        }

        /// <summary>
        /// Because of yield return, nothing is read until the result is enumerated, and each step
        /// advances Context by one or more rows.
        /// </summary>
        private IEnumerable<BelnoRen.Proto.Client> GetClients()
        {
            while (Context.Next())
            {
                // Repeated rows yield no client, so they are neither passed to the callback nor
                // counted in progress.
                if (Context.IsRepeat)
                    continue;
                
                // The identity value is a new GUID per row, so importing the same file twice gives
                // different identities.
                var belnoRenClient = new BelnoRen.Proto.Client.Builder();
                // Type is the enum name lowercased plus ImportId, so every client from this
                // importer shares one Type and differs only by Value.
                belnoRenClient.Identity = new Identity.Builder
                                            {
                                                Domain = "secure.accounting.belnoren.com",
                                                Type = CsvFileType.Outlook.ToString().ToLower() + "ImportId",
                                                Value = Guid.NewGuid().ToString(),
                                            }.Build();

                // Rows that Context marks as organizations become Corporate clients, and every
                // other row becomes an Individual.
                if (Context.IsOrganization)
                {
                    var org = new Organization.Builder();

                    belnoRenClient.TypeQualifier = "Corporate";
                    org.AddOrganizationType("Corporate");

                    org.AddNames(new OrganizationName.Builder
                                 {
                                     Name = Context.GetOrganization()
                                 });

                    var email = Context.GetField("E-mail Address");
                    AddEmailAddress(org, email);
                    
                    // The display name is tried only when the address field added no e-mail to the
                    // organization.
                    if (org.EmailAddressesCount == 0)
                    {
                        email = Context.GetField("E-mail Display Name");
                        AddEmailAddress(org, email);
                    }
                    
                    // Home Phone is added with an empty type string, unlike the three typed
                    // numbers below it.
                    AddPhoneNumber(org, Context.GetField("Home Phone"), string.Empty);
                    AddPhoneNumber(org, Context.GetField("Business Phone"), "work_number");
                    AddPhoneNumber(org, Context.GetField("Other Fax"), "fax_number");
                    AddPhoneNumber(org, Context.GetField("Mobile Phone"), "cell_number");
                    
                    belnoRenClient.Organization = org.Build();
                }
                else
                {
                    // Individuals get no tax id and no display-name e-mail fallback.
                    AddPerson(belnoRenClient,
                              Context.GetField("First Name"),
                              Context.GetField("Middle Name"),
                              Context.GetField("Last Name"),
                              Context.GetField("E-mail Address"),
                              string.Empty,
                              Context.GetField("Home Phone"),
                              Context.GetField("Business Phone"),
                              Context.GetField("Other Fax"),
                              Context.GetField("Mobile Phone"),
                              string.Empty);

                    belnoRenClient.TypeQualifier = "Individual";
                }

                // A row with a parse error still yields a client; it is only tagged with the
                // invalid property, so it reaches the callback like any other row.
                if (Context.ParseError)
                {
                    belnoRenClient.AddProperties(new Property.Builder
                                                   {
                                                       Domain = "accounting.belnoren.com",
                                                       Key = "invalid",
                                                       Value = "True"
                                                   });
                }

                // Clients are yielded row by row, but DiscoverClients still buffers them all.
                yield return belnoRenClient.Build();
            }
        }
    }
}
