/*
 * Abstract base for desktop tax-software importers: it turns tax-client records from the PTSDK
 * into BelnoRen Client and Engagement messages and polls a print-integration folder for returns to
 * upload. Subclasses supply the tax year, the client identity list, display names and the DMS
 * client id, and may adjust clients, metadata and upload names through virtual hooks. Files scans
 * the folder for meta XML and retry files not in use, keeps those whose SourceApplication names
 * this importer and whose PDF exists and is free, resolves client and engagement through GetClient
 * and GetEngagement, and builds a FilePickupInfo for each. Returns that fail to resolve are
 * renamed .retry1 to .retry4 and finally .rejected. Firm details are fetched from the SDK once and
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Google.ProtocolBuffers.Collections;
using BelnoRen.Client;
using BelnoRen.Proto;
using BelnoRen.Shared;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Intuit.Interfaces;
using PelvaVio.Core.Win32;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Lacerte.Implementation
{
    using Client = BelnoRen.Proto.Client;

    /// <summary>
    /// One instance serves as both importer and file pickup; CreateFilePickup hands back this same
    /// object.
    /// </summary>
    abstract class PTDesktopApp : IClientImporter, IFilePickup
    {
        private readonly IClientImporterTypes _types;
        protected readonly PTSDK _sdk;
        /// <summary>
        /// Filled by the Firm getter on first access and reused afterwards.
        /// </summary>
        protected TaxFirm _firmInfo;

        protected static ILog Logger = LogManager.GetLogger();

        abstract protected string TaxYear { get; }
        abstract protected IEnumerable<Identity> CreateClientIdList(TaxClient clientInfo);
        abstract protected string ClientDisplayName(Client client);
        abstract protected string MakeDMSClientId(TaxClient input);

        internal PTDesktopApp(IClientImporterTypes clientType, PTSDK sdk)
        {
            _types = clientType;
            _sdk = sdk;
        }

        virtual protected void OnCreateClient(Client.Builder builder, TaxClient client)
        {
        }

        #region Implemented surface

        public FirmInfo Firm
        {
            get
            {
                // Only the SDK lookup is cached; the FirmId app setting is re-read on every access
                // and, when set, replaces the firm id but not the name, and a null firm name
                // becomes "".
                var firm = _firmInfo ?? (_firmInfo = _sdk.GetFirmInfo());
                var nv = new NamedValue
                {
                    Domain = "intuit.com",
                    Key = "can",
                    Value = firm.FirmID
                };

                string forcedFirmID = System.Configuration.ConfigurationManager.AppSettings["FirmId"];
                if (!string.IsNullOrEmpty(forcedFirmID))
                    nv.Value = forcedFirmID;

                return new FirmInfo(nv, firm.FirmName ?? "");
            }
        }
        public virtual IFilePickup CreateFilePickup()
        {
            return this;
        }
        public virtual IClientInfoImporter CreateImport()
        {
            return new PTDesktopClientImport(_sdk, Firm, TaxYear,
                                             input => CreateClient(input));
        }
        public virtual Client GetClient(TaxReturnMetaData meta)
        {
            TaxClient client;
            try
            {
                // A null result is turned into an exception so it goes through the same logging
                // and wrapping as a failed lookup.
                client = _sdk.GetClient(meta.TaxType, meta.ClientID);
                if (client == null)
                    throw new NullObjectException();
            }
            catch (Exception x)
            {
                Logger.Error(x);
                // A logon-required exception is rethrown as is so Files can report it to the user;
                // anything else is wrapped with the client id.
                if (x is ProConnectLogonRequiredException)
                    throw;
                throw new ApplicationException(
                    string.Format(
                        "Unable to retrieve client: '{0}'.",
                        meta.ClientID), x);
            }
            return CreateClient(client);
        }
        public Engagement GetEngagement(Identity clientId, TaxReturnMetaData meta)
        {
            // TaxYear must parse as an integer or this throws FormatException; an Organizer print
            // from a Lacerte source moves the engagement to the next year, e.g. TaxYear "2022"
            // gives 2023.
            int taxYear = int.Parse(TaxYear);

            if (meta.PrintReturnType == "Organizer" && IsOrganizerYearAdjustmentSourceApp(meta.SourceApplication))
                taxYear++;

            //If Organizer just go with Individual
            if (meta.TaxType == "Organizer" && meta.SourceApplication.Contains("ProSeries"))
                meta.TaxType = PTTaxType.Individual;

            // The same year identity becomes both the engagement's primary identity and one of its
            // aliases.
            var year = new Identity.Builder
            {
                Domain = "core.belnoren.com",
                Type = "year",
                Value = taxYear.ToString()
            }.Build();

            var engagement = new Engagement.Builder
            {
                Period = taxYear.ToString(),
                Name = taxYear.ToString(),
                Description = meta.TaxType + " " + taxYear,
                Identity = year,
                Type = "Tax",
                TypeQualifier = meta.TaxType.ToString()
            };
            engagement.AddAliases(year);
            return engagement.Build();
        }
        private void AddPhoneNumber(Person.Builder person, string phoneNumber, string tag)
        {
            // Empty numbers are skipped; an empty tag adds no tag, so the primary phone number
            // stays untagged.
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                var number = new PhoneNumber.Builder
                {
                    Number = phoneNumber
                };
                if (!string.IsNullOrEmpty(tag))
                    number.AddTags(new Tag.Builder
                        {
                           Value = tag 
                        });
                person.AddPhoneNumbers(number);
            }
        }
        private void AddPerson(Client.Builder client, string displayName, string email, string taxid, string phoneNumber, 
            string workNumber, string cellNumber, string faxNumber,string tag)
        {
            var person = new Person.Builder();

            if (!string.IsNullOrEmpty(displayName))
            {
                var name = new PersonName.Builder();

                // The name is read as "Last, First": "Smith, Jane" gives last name Smith and first
                // name Jane, a name with no comma becomes the last name only, and parts after a
                // second comma are ignored.
                var parts = displayName.Split(',');
                
                if (parts.Length > 0 && !string.IsNullOrEmpty(parts[0]))
                {
                    name.LastName = parts[0].Trim();
                }
                if (parts.Length > 1 && !string.IsNullOrEmpty(parts[1]))
                {
                    name.FirstName = parts[1].Trim();
                }
                person.AddNames(name);
            }
            if (!string.IsNullOrEmpty(email))
            {
                person.AddEmailAddresses(new EmailAddress.Builder
                {
                    Address = email
                });
            }
            if (!string.IsNullOrEmpty(taxid))
            {
                person.AddProperties(new Property.Builder
                    {
                        Domain = "secure.accounting.belnoren.com",
                        Key = "tax_id",
                        Value = taxid
                    });
            }
            AddPhoneNumber(person, phoneNumber, string.Empty);
            AddPhoneNumber(person, faxNumber, "fax_number");
            AddPhoneNumber(person, cellNumber, "cell_number");
            AddPhoneNumber(person, workNumber, "work_number");
            // A person holding only a tax id is dropped, because only a name, email or phone
            // number makes the person worth adding.
            if (person.NamesCount > 0 || person.EmailAddressesCount > 0 || person.PhoneNumbersCount > 0)
            {
                if (!string.IsNullOrEmpty(tag))
                    person.AddTags(new Tag.Builder
                    {
                        Value = tag
                    });
                client.AddPersons(person);
            }
        }
        bool IsOrganizerYearAdjustmentSourceApp(string sourceApp)
        {
            // Case-sensitive substring test; a null source application throws.
            return sourceApp.Contains("Lacerte"); 
        }
        /// <summary>
        /// Corporate, Exempt, Partnership and SCorporate returns become organizations; every other
        /// value, including unknown ones, is treated as a person.
        /// </summary>
        bool IsOrganizational(string type)
        {
            if (type == PTTaxType.Benefit) return false;
            if (type == PTTaxType.Corporate) return true;
            if (type == PTTaxType.Estate) return false;
            if (type == PTTaxType.Exempt) return true;
            if (type == PTTaxType.Fiduciary) return false;
            if (type == PTTaxType.Gift) return false;
            if (type == PTTaxType.Individual) return false;
            if (type == PTTaxType.Partnership) return true;
            if (type == PTTaxType.SCorporate) return true;
            return false;
        }
        protected Client CreateClient(TaxClient input)
        {
            // The first identity in the list becomes the client's primary identity, so if the
            // subclass returns none and there is no tax id, indexing the list below throws.
            var clientIdentityList = CreateClientIdList(input).ToList();

            // ProSeries Organizer clients are reported as Individual; IsOrganizational below still
            // gets the raw TaxType, and Organizer is not an organizational type, so such clients
            // are built as persons.
            var clientTaxType = Domain.Contains("proseries") && input.TaxType == "Organizer"
                ? PTTaxType.Individual
                : input.TaxType;

            // At most one extra identity, added only for a non-blank tax id, whose value joins the
            // tax id and the DMS client id with a semicolon, as in "<taxid>;<dmsid>".
            clientIdentityList.AddRange(new []{input.TaxId}.Where(taxid => !string.IsNullOrWhiteSpace(taxid))
                .Select(taxid =>
                    new Identity.Builder
                        {

                            Domain = "secure.accounting.belnoren.com",
                            Type = "tax_id_client_id",
                            Value = string.Format("{0};{1}", taxid, MakeDMSClientId(input))
                        }.Build())
                .ToList());

            var client = new Client.Builder
                {
                    Identity = clientIdentityList[0]
                };
            client.AddRangeAliases(clientIdentityList);
            if (IsOrganizational(input.TaxType))
            {
                var org = new Organization.Builder();
                org.AddOrganizationType(input.TaxType.ToString());
                org.AddNames(new OrganizationName.Builder
                {
                    Name = input.DisplayName
                });
                if (!string.IsNullOrEmpty(input.Email))
                {
                    org.AddEmailAddresses(new EmailAddress.Builder
                    {
                        Address = input.Email
                    });
                }
                if (!string.IsNullOrEmpty(input.TaxId))
                {
                    org.AddProperties(new Property.Builder
                    {
                        Domain = "secure.accounting.belnoren.com",
                        Key = "tax_id",
                        Value = input.TaxId
                    });
                }
                client.Organization = org.Build();
            }
            else
            {
                // The primary person gets the display name and tax id; the spouse gets neither, so
                // it is added, tagged "spouse", only when a spouse email or phone number exists.
                AddPerson(client, input.DisplayName, input.Email, input.TaxId, input.PhoneNumber, input.WorkNumber, input.CellNumber, input.FaxNumber,string.Empty);
                AddPerson(client, string.Empty, input.SpouseEmail, string.Empty, input.SpousePhoneNumber, input.SpouseWorkNumber, input.SpouseCellNumber, input.SpouseFaxNumber,"spouse");
            }
            if (!string.IsNullOrEmpty(input.TaxType))
            {
                // TypeQualifier is set only for a non-empty TaxType, while the taxtype property
                // below is always written, even with an empty value.
                client.TypeQualifier = clientTaxType;
            }
            // Keys combine the tax year and importer domain, e.g. TaxYear 2022 and Domain X give
            // "taxtype.2022.X" and "clientid.2022.X".
            client.AddProperties(new Property.Builder
            {
                Key = "taxtype." + TaxYear + "." + Domain
                , Value = clientTaxType
            });
            client.AddProperties(new Property.Builder
            {
                Key = "clientid." + TaxYear + "." + Domain
                , Value = input.ClientId
            });

            // The hook runs after all standard fields are set and before Build, so a subclass can
            // add or overwrite anything.
            OnCreateClient(client, input);
            return client.Build();
        }
        private IEnumerable<string> PickupFileList
        {
            get
            {
                var pickupFiles = new List<string>();
                var allFiles = new List<string>();

                try
                {
                    // Retry copies keep the .retry1 to .retry4 extension, so files renamed by
                    // Files after a failed import are picked up again on the next scan.
                    allFiles.AddRange(Directory.GetFiles(_sdk.PrintIntegrationLocation, "*.xml").ToList());
                    allFiles.AddRange(Directory.GetFiles(_sdk.PrintIntegrationLocation, "*.retry1").ToList());
                    allFiles.AddRange(Directory.GetFiles(_sdk.PrintIntegrationLocation, "*.retry2").ToList());
                    allFiles.AddRange(Directory.GetFiles(_sdk.PrintIntegrationLocation, "*.retry3").ToList());
                    allFiles.AddRange(Directory.GetFiles(_sdk.PrintIntegrationLocation, "*.retry4").ToList());
                    // Files still being written or held open by another process are left for a
                    // later scan.
                    pickupFiles.AddRange(allFiles.Where(file => !FileUsageDetection.IsFileInUse(file)));
                }
                catch (Exception x)
                {
                    // A listing failure, such as a missing folder, is logged and whatever had been
                    // collected in pickupFiles so far is returned.
                    Logger.Warn(x);
                }
            
                return pickupFiles;
            }
        }
        public bool HasFiles
        {
            get
            {
                // Unlike Files, this does not check the PDF, so it can report true while Files
                // yields nothing for a file whose PDF is missing or busy.
                if (!ImportType.SupportsFilePickup)
                    return false;

                //Look at meta to make sure the source app matches the importer
                //this is due to the use of a shared directory that is in user directory space and different
                //BelnoRen connectors could have connectors for all clients
                foreach (string metaFile in PickupFileList)
                {
                    try
                    {
                        var meta = TaxReturnMetaData.Read(metaFile);
                        // Case-insensitive check that the importer's name appears in the source
                        // application; a meta file that cannot be read is skipped by the empty
                        // catch.
                        if (meta.SourceApplication.IndexOf(ImportType.Name, StringComparison.OrdinalIgnoreCase) < 0)
                            continue;
                        return true;
                    }
                    catch
                    {
                    }
                }
           
                return false;
            }
        }
        public WaitHandle WakeHandle
        {
            get
            {
                return _sdk.PrintIntegrationSignal;
            }
        }
        public IEnumerable<FilePickupInfo> Files
        {
            get
            {
                // Built fresh on every access: the folder is rescanned and clients are looked up
                // again each time.
                var fpiQueue = new List<FilePickupInfo>();

                //NOTE: See HasFiles for ImportType check.
                //Look for file by globing for any xml files in directory
                //must look at file contents to know if for us or not
                if (ImportType.SupportsFilePickup)
                {
                    foreach (string xmlFile in PickupFileList)
                    {
                        try
                        {
                            var meta = TaxReturnMetaData.Read(xmlFile);

                            //Look at meta to make sure the source app matches the importer
                            //this is due to the use of a shared directory that is in user directory space and different
                            //BelnoRen connectors could have connectors for all clients
                            if (meta.SourceApplication.IndexOf(ImportType.Name, StringComparison.OrdinalIgnoreCase) < 0)
                                continue;

                            //NOTE: An incomplete/couldn't finish results in a 'ret.xml' fily with 0 length
                            //This causes PrintMetaData to throw meaning there's no PDF and also the ClientId
                            //is blank so I added a test here to ensure client exists and didn't err before pulling it off there
                            if (!File.Exists(meta.PDFLocation) || FileUsageDetection.IsFileInUse(meta.PDFLocation))
                                continue;

                            // Subclasses can correct the metadata here, before the firm identity
                            // and the client lookup use it.
                            meta = CleanupMetaData(meta);

                            var firmId = new Identity.Builder
                            {
                                Domain = "intuit.com",
                                Type = "can",
                                Value = meta.FirmNumber
                            }.Build();
                            
                            var firmRef = new Firm.Builder();

                            var firmOrg = new Organization.Builder();
                            
                            firmOrg.AddNames(new OrganizationName.Builder
                                {
                                    Name = meta.FirmName
                                });
                            
                            firmRef.Organization = firmOrg.Build();
                            firmRef.AddAliases(firmId);
                            
                            Client client = null;
                            Engagement engagement = null;
                            // With no ClientID, client and engagement stay null, and
                            // CreateUploadName then leaves the upload name unset.
                            if (!string.IsNullOrEmpty(meta.ClientID))
                            {
                                try
                                {
                                    client = GetClient(meta);
                                    engagement = GetEngagement(client.Identity, meta);
                                }
                                catch (ProConnectLogonRequiredException plr)
                                {
                                    // Random.Next excludes its upper bound, so the delay is 100 to
                                    // 149 ms; the rethrow is caught by the per-file handler below,
                                    // logged, and the scan moves on to the next file.
                                    Thread.Sleep(new Random().Next(100,150)); //give priority to event message to come through first
                                    DisplayStatusMessageEventArgs.Publish(this, new StatusMessageDetail(plr.Message, true), true);
                                    Logger.ErrorFormat("ClientId: {0}, Error: {1}", meta.ClientID, plr.Message);
                                    throw;
                                }
                                catch
                                {
                                    //NOTE: If the return won't import successfully, we add handling here to give it 4 more attempts at importing.
                                    //      We mark the file name on the end of the XML file as .retryN unless if we have already done it 4 times.
                                    //      In this case the file is marked as .rejected.
                                    try
                                    {
                                        // The retry count is the last character of the path:
                                        // "a.retry2" parses as 2 and becomes "a.retry3", while
                                        // "a.xml" ends in 'l', fails to parse and becomes
                                        // "a.retry1".
                                        var succeeded = int.TryParse(xmlFile[xmlFile.Length - 1].ToString(), out var x);
                                        if (succeeded)
                                        {
                                            if (x == 4)
                                            {
                                                // After the fourth retry the meta file becomes
                                                // .rejected and its PDF is deleted, so the return is
                                                // not offered again.
                                                File.Copy(xmlFile, Path.ChangeExtension(xmlFile, ".rejected"), true);
                                                File.Delete(xmlFile);
                                                if (File.Exists(meta.PDFLocation))
                                                {
                                                    File.Delete(meta.PDFLocation);
                                                }
                                            }
                                            else
                                            {
                                                int i = x + 1;
                                                // Copy with overwrite followed by delete replaces
                                                // any existing file with the target name; errors
                                                // while renaming are swallowed so the original
                                                // failure is still rethrown.
                                                File.Copy(xmlFile, Path.ChangeExtension(xmlFile, $".retry{i}"), true);
                                                File.Delete(xmlFile);
                                            }
                                        }
                                        else
                                        {
                                            File.Copy(xmlFile, Path.ChangeExtension(xmlFile, ".retry1"), true);
                                            File.Delete(xmlFile);
                                        }
                                    }
                                    catch
                                    {
                                        // ignored
                                    }

                                    // Like the logon case, this rethrow is caught by the per-file
                                    // handler, which logs it and continues with the next file.
                                    throw;
                                }
                            }
                            
                            var fpi = new FilePickupInfo
                            {
                                Client = ClientInfo.ParseFrom(client),
                                Engagement = EngagementInfo.ParseFrom(engagement),
                                MetaFile = xmlFile,
                                PDFFile = meta.PDFLocation,
                                TaxType = meta.TaxType,
                                Firm = Firm,
                                AppSource = TaxYear + "." + _types.Domain,
                                ReturnType = TranslateReturnType(meta.PrintReturnType),
                                DocDescription = meta.PDFDescription
                            };
                            // Naming failures are only logged; the file is still queued without an
                            // upload name.
                            try
                            {
                                fpi.AddProperty("printreturntype", meta.PrintReturnType);
                                CreateUploadName(engagement, client, fpi);
                                // originalname records the PDF's own file name only when a new
                                // upload name was created.
                                if (fpi.UploadFileName != null)
                                    fpi.AddProperty("originalname", System.IO.Path.GetFileName(fpi.PDFFile));
                            }
                            catch (Exception x)
                            {
                                Logger.Warn(x);
                            }
                            fpiQueue.Add(fpi);
                        }
                        catch (Exception x)
                        {
                            Logger.Error(x);
                        }
                    }
                }
                return fpiQueue;
            }
        }
        virtual protected TaxReturnMetaData CleanupMetaData(TaxReturnMetaData meta)
        {
            return meta;
        }

        virtual protected void CreateUploadName(Engagement engagement, Client client, FilePickupInfo fpi)
        {
            //Need the display name of the client to do doc name
            // ex: 2009 1040 Joe Client Return.pdf
            try
            {
                // Nothing is named unless engagement, client and a computed return type are all
                // present; any exception leaves whatever names were already set.
                var returnType = fpi.ComputeReturnType();
                if (engagement != null && client != null && returnType != null)
                {
                    var sb = new StringBuilder(1024);
                    sb.Append(engagement.Period);
                    sb.Append(' ');
                    sb.Append(fpi.TaxType);
                    sb.Append(' ');
                    sb.Append(ClientDisplayName(client));
                    sb.Append(' ');
                    sb.Append(returnType);
                    
                    // The PDF's extension is kept, with .pdf used when the file has none.
                    var ext = Path.GetExtension(fpi.PDFFile);
                    if (string.IsNullOrEmpty(ext) || ext == ".")
                        ext = ".pdf";
                    sb.Append(ext);
                    
                    fpi.UploadFileName = sb.ToString();
                    
                    //Description
                    sb.Clear();
                    // A space is inserted before each capital that follows a lowercase letter, so
                    // "ClientCopy" reads "Client Copy", and the description reads like "Client
                    // Copy for 1040 Name in App 2009".
                    sb.Append(Regex.Replace(returnType, @"(?<=[a-z])[A-Z]", m => " " + m.Value));
                    sb.Append(" for ");
                    sb.Append(fpi.TaxType);
                    sb.Append(' ');
                    sb.Append(ClientDisplayName(client));
                    sb.Append(" in ");
                    sb.Append(ImportType.DisplayName);
                    sb.Append(' ');
                    sb.Append(engagement.Period);
                    fpi.UploadDescription = sb.ToString();
                }
            }
            catch
            {
            }
        }

        virtual protected string TranslateReturnType(string printReturnType)
        {
            // Removes every run of non-word characters, e.g. "Client Copy" becomes "ClientCopy"
            // and "K-1" becomes "K1"; a null input makes Regex.Replace throw.
            return Regex.Replace(printReturnType, @"[^\w]+", "");
        }
        #endregion
        public string Domain
        {
            get
            {
                // Used in the property keys written by CreateClient and in each pickup's
                // AppSource.
                return _types.Domain;
            }
        }
        protected IClientImporterTypes ImportType
        {
            get
            {
                return _types;
            }
        }
        protected static Identity MultiYearGuidId(string multiYearGuid)
        {
            // A null or whitespace value throws instead of producing an empty identity.
            if (string.IsNullOrWhiteSpace(multiYearGuid))
            {
                throw new ArgumentOutOfRangeException("multiYearGuid");
            }

            return new Identity.Builder
            {
                Domain = "accounting.belnoren.com",
                Type = "multiyearguid",
                Value = multiYearGuid
            }.Build();
        }

    }
}
