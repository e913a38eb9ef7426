/*
 * Walks import folders and reports one ClientInfo per client folder to a callback, without
 * recursing into subfolders or reading documents or issues. StartFolder decides whether a folder
 * is visited and clears the per-folder properties. AddClientInfo fills those properties with
 * string values. EndFolder builds a ClientInfo from the folder and its properties, hands it to the
 * callback and reports percent progress. Initialize must run before EndFolder, because the
 * progress step divides by the total that Initialize sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Import.Interfaces.Visitor;

namespace PelvaVio.Client.Import.Implementation
{
    public class ClientDiscoveryVisitor : IClientImportVisitor
    {
        private readonly IClientImporterTypes _importType;
        private readonly Action<ClientInfo> _client;
        private readonly bool _filterNonClients, _filterProtected;
        private readonly Action<int> _progress;
        /// <summary>
        /// Client fields for the current folder, keyed case-insensitively.
        /// </summary>
        private readonly Dictionary<string, string> _props;

        private int _progressCount, _progressTotal;

        public ClientDiscoveryVisitor(IClientImporterTypes importType, Action<ClientInfo> client, bool filterNonClients, bool filterProtected, Action<int> progress)
        {
            _importType = importType;
            _client = client;
            _filterNonClients = filterNonClients;
            _filterProtected = filterProtected;
            _progress = progress;
            _props = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public void Initialize(ImportVisitor importVisitor, int count)
        {
            // Clamped to at least 1, so the percent step in EndFolder never divides by zero when
            // the count is 0.
            _progressTotal = Math.Max(1, count);
        }

        public bool StartFolder(ImportFolderData folderData)
        {
            _props.Clear();

            // Exclude the root folder
            if (folderData.FolderType == ImportFolderType.None)
            {
                return false;
            }

            // Ex/Prosystem fx packages had client/non-client markers
            var isExClient = ((folderData.ExFolderType == ExFolderType.Client) || (folderData.ExFolderType == ExFolderType.ClosedClient));

            // Determine if we should add this folder
            if (_filterNonClients)
            {
                // With filtering on, only folders marked as open or closed clients pass, and a
                // non-client group is dropped even when it carries such a mark.
                if (!isExClient || folderData.FolderType == ImportFolderType.NonClientGroup)
                {
                    return false;
                }
            }

            // Private folders (Lacerte support)
            if (_filterProtected && folderData.IsPrivate)
            {
                return false;
            }

            return true;
        }

        public void EndFolder(ImportFolderData folderData)
        {
            // Main Alias
            var skinnedFirmNvAlias = _importType.Create().Firm.Aliases.First();
            // The value is the firm's first alias value and the folder id joined by ';'. The key
            // uses the first dot-separated part of the domain, e.g. domain "abc.def" gives
            // "abc_guid_record_id". First() throws if the firm has no aliases.
            var nvAlias = new NamedValue(_importType.Domain, string.Format("{0}_guid_record_id", _importType.Domain.Split('.')[0])
                , string.Format("{0};{1}", skinnedFirmNvAlias.Value, folderData.Id));

            var isExOpenClient = folderData.ExFolderType == ExFolderType.Client;
            var isExClosedClient = folderData.ExFolderType == ExFolderType.ClosedClient;
            if (!isExOpenClient && !isExClosedClient)
            {
                throw new NotSupportedException("Non-client folders are not supported in this release.");
            }

            var c = new ClientInfo(nvAlias, isExOpenClient, folderData.Name);

            c.Aliases.Add(c.Identity);

            if (isExOpenClient)
            {
                // The qualifier is set only when exactly one category parses as a tax type; none
                // or several leave it unset.
                var taxTypes = new List<TaxType>();
                foreach (var tag in folderData.Categories)
                {
                    TaxType taxType;
                    if (TaxTypeParser.TryParseTaxType(tag, out taxType))
                    {
                        taxTypes.Add(taxType);
                    }
                }

                if (taxTypes.Count == 1)
                {
                    c.TypeQualifier = taxTypes[0].ToString();
                }
            }
            else
            {
                // Mark them all as the default type if we have no guidance
                c.TypeQualifier = isExOpenClient ? string.Empty : "Individual";
            }

            // Tags
            c.Tags.UnionWith(folderData.Categories.Where(t => !string.IsNullOrEmpty(t)).Select(t => t.ToLowerInvariant()));

            // Values are trimmed. A missing or whitespace-only property falls back to the default,
            // which is null unless one is given, so the display name falls back to the folder's
            // original name.
            string origName = GetProperty("Full_Name", folderData.OriginalName);
            string origNameId = GetProperty("Client_ID");
            string taxId = GetProperty("Tax_ID");
            string phoneNumber = GetProperty("Phone_1");
            string phoneEmail = GetProperty("Email");

            if (!string.IsNullOrEmpty(origNameId))
            {
                // A client id becomes both a property and an alias. When a tax id is also present
                // it adds a combined alias, e.g. "T1;C9".
                c.Properties.Add(new NamedValue(_importType.Domain, "client", origNameId));

                c.Aliases.Add(new NamedValue(_importType.Domain, "client", origNameId));
                if (!string.IsNullOrEmpty(taxId))
                {
                    c.Aliases.Add(NamedKey.TaxIdClientIdKey.ToValue(string.Format("{0};{1}", taxId, origNameId)));
                }
            }
            else
            {
                // At a minimum, create an alias using the folder ID
                c.Properties.Add(new NamedValue(_importType.Domain, "client", folderData.Id));
                c.Aliases.Add(new NamedValue(_importType.Domain, "client", folderData.Id));
            }

            // Folder reference alias
            c.SetProperty(new NamedKey(_importType.Domain, "folder-id"), folderData.Id);

            // Private
            if (folderData.IsPrivate)
            {
                c.SetProperty(new NamedKey("accounting.belnoren.com", "private"), "True");
            }

            // Primary Contact
            c.PrimaryContact.DisplayName = origName;

            c.PrimaryContact.TaxIdentifier = taxId;
            if (!string.IsNullOrEmpty(taxId))
            {
                c.PrimaryContact.TaxIdentifier = taxId;
            }

            if (!string.IsNullOrEmpty(phoneEmail))
            {
                try
                {
                    // Any exception from the setter is swallowed, so an invalid address only
                    // leaves the email unset and the client is still reported.
                    c.PrimaryContact.EmailAddress = phoneEmail;
                }
                catch
                {
                    // expected format failure
                }
            }

            if (!string.IsNullOrEmpty(phoneNumber))
            {
                c.PrimaryContact.PrimaryPhoneNumber.Number = phoneNumber;
            }

            _client(c);

            if (_progress != null)
            {
                // The counter is incremented before the division, e.g. with a total of 4 the calls
                // report 25, 50, 75 and 100.
                _progress((_progressCount += 1) * 100 / _progressTotal);
            }
        }

        private string GetProperty(string propName, string defaultValue = null)
        {
            string q;
            if (_props.TryGetValue(propName, out q) && !string.IsNullOrWhiteSpace(q))
            {
                return q.Trim();
            }
            return defaultValue;
        }

        public IEnumerable<string> GetPassword(ImportFolderData info)
        {
            // Each folder is offered a single empty-string password.
            return new[] { string.Empty };
        }

        public bool VisitHidden
        {
            get { return false; }
        }

        public bool QueryClientInfo
        {
            get { return true; }
        }

        public void AddClientInfo(string name, object value)
        {
            // Non-string or empty values are ignored; a repeated name keeps the last value.
            var v = value as string;
            if (!string.IsNullOrEmpty(v))
            {
                _props[name] = v;
            }
        }

        public bool QueryIssues
        {
            get { return false; }
        }

        /// <summary>
        /// Issues and documents are not queried, and these methods throw if called.
        /// </summary>
        public void AddIssue(string issueId, DateTime issueDate, string issueDesc, bool resolved, DateTime resolutionDate, string resolutionDesc)
        {
            throw new NotSupportedException();
        }

        public bool RecurseSubFolders
        {
            get { return false; }
        }

        public bool QueryDocuments
        {
            get { return false; }
        }

        public void VisitDocument(ImportDocumentData documentData)
        {
            throw new NotSupportedException();
        }
    }
}
