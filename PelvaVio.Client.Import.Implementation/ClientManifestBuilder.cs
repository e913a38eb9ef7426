/*
 * Records a client import as manifest entries: each visited folder, each document whose file
 * exists and each issue. Paths are made unique and relative to the current client folder. A stack
 * of folder names tracks depth. Starting a folder of any type other than None resets the stack,
 * the collected properties and the collision set, so its contents begin a fresh namespace. Ending
 * that folder checks that the stack is empty again. Progress messages go to the ProgressStatus
 * event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Import.Interfaces.Visitor;
using PelvaVio.Core.Log;
using BelnoRen.Proto;

namespace PelvaVio.Client.Import.Implementation
{
    public class ClientManifestBuilder : IClientImportVisitor, IDisposable
    {
        private readonly IClientImporterTypes _importType;
        private readonly Dictionary<string, string> _props;
        private readonly Stack<string> _path;
        /// <summary>
        /// Relative paths already used within the current client, compared case-insensitively.
        /// </summary>
        private readonly Dictionary<string, int> _collisions;
        private readonly bool _filterNonClients, _filterProtected;
        private readonly ImportManifestInfo _manifest;
        private static class Logger 
        {
            /// <summary>
            /// Calls to this method are removed at compile time unless the VERBOSE symbol is
            /// defined where they are made.
            /// </summary>
            [Conditional("VERBOSE")]
            public static void DebugFormat(string format, params object[] args)
            {
                Log.DebugFormat(format, args);
            }

            private static readonly ILog Log = LogManager.GetLogger();
        }

        public ClientManifestBuilder(IClientImporterTypes importType, ImportManifestInfo manifest, bool filterNonClients, bool filterProtected)
        {
            _importType = importType;
            _manifest = manifest;
            _filterNonClients = filterNonClients;
            _filterProtected = filterProtected;
            _props = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            _path = new Stack<string>();
            _collisions = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        }

        public void Dispose()
        {
        }

        public event Action<string, int> ProgressStatus;

        /// <summary>
        /// Handler errors are swallowed, except OperationCanceledException, which is rethrown so a
        /// handler can stop the walk. With no args the format is passed on as is, so any braces in
        /// it are not parsed.
        /// </summary>
        protected void OnProgressStatus(int percent, string format, params object[] args)
        {
            var handler = ProgressStatus;
            if (handler != null)
            {
                try
                {
                    var message = args.Length == 0 ? format : string.Format(format, args);
                    handler(message, percent);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch
                {
                }
            }
        }

        public void Initialize(ImportVisitor importVisitor, int count)
        {
            OnProgressStatus(0, "Initializing.");
        }

        /// <summary>
        /// A stack enumerates top first, so Reverse gives root-to-leaf order and Skip(1) drops the
        /// client folder itself, e.g. stack Client, Docs, Sub gives "Docs/Sub" with the platform
        /// separator.
        /// </summary>
        private string RelativePath
        {
            get
            {
                var result = "";
                foreach (var p in _path.Reverse().Skip(1))
                {
                    result = Path.Combine(result, p);
                }
                return result;
            }
        }

        /// <summary>
        /// Builds the client record: an identity of type "id" from the folder id, the folder name
        /// as organization name, a folder-type property, one property per category and one per
        /// collected client field.
        /// </summary>
        private BelnoRen.Proto.Client CreateClient(ImportFolderData folderData)
        {
            OnProgressStatus(0, "Creating client {0}.", folderData.Id);

            var clientBuilder = new BelnoRen.Proto.Client.Builder();
            clientBuilder.SetIdentity(new Identity.Builder().SetDomain(_importType.Domain).SetType("id").SetValue(folderData.Id).Build());
            clientBuilder.SetOrganization(new Organization.Builder().AddNames(new OrganizationName.Builder().SetName(folderData.Name)));
            clientBuilder.AddProperties(new Property.Builder().SetDomain(_importType.Domain).SetKey("folder-type").SetValue(folderData.FolderType.ToString()));
            clientBuilder.AddRangeProperties(folderData.Categories.Select(name => new Property.Builder().SetDomain(_importType.Domain).SetKey("category").SetValue(name).Build()));
            clientBuilder.AddRangeProperties(_props.Select(kv => new Property.Builder().SetDomain(_importType.Domain).SetKey(kv.Key).SetValue(kv.Value).Build()));

            return clientBuilder.Build();
        }

        public bool StartFolder(ImportFolderData folderData)
        {
            // Non-client means a NonClientGroup, or any folder other than the root type None that
            // is not marked as an open or closed client.
            var isNonClientFolder = (folderData.FolderType == ImportFolderType.NonClientGroup) ||
                ((folderData.FolderType != ImportFolderType.None) &&
                (folderData.ExFolderType != ExFolderType.Client) && (folderData.ExFolderType != ExFolderType.ClosedClient));

            if (_filterNonClients)
            {
                if (isNonClientFolder) return false;
            }

            if (_filterProtected && folderData.IsPrivate) return false;
            // The root gets an empty path. Other folders get a unique path, and the ref argument
            // may rename folderData.Name so that the pushed name matches that path.
            var path = _path.Count == 0 ? string.Empty : UniquePath(ref folderData.Name);

            var mi = new ManifestFolder
            {
                Path = path,
                Id = folderData.Id,
                Tags = folderData.Categories
            };

            // original-name is stored only when the last path segment differs from it, e.g. after
            // a collision rename.
            if (!PathEndsWith(path, folderData.OriginalName))
            {
                mi.SetProperty(new NamedValue(_importType.Domain, "original-name", folderData.OriginalName));
            }

            // The reset comes after this folder's own path was computed, so the folders and files
            // under it get paths relative to it.
            if (folderData.FolderType != ImportFolderType.None)
            {
                mi.SetProperty(new NamedValue(_importType.Domain, "folder-type", folderData.FolderType.ToString()));
                _path.Clear();
                _props.Clear();
                _collisions.Clear();
            }

            _path.Push(folderData.Name);
            _manifest.AddContents(mi);
            return true;
        }

        public void EndFolder(ImportFolderData folderData)
        {
            _path.Pop();
            
            // Every folder pops. Only typed folders check that their pop emptied the stack, which
            // holds because StartFolder cleared it before pushing.
            if (folderData.FolderType == ImportFolderType.None) return;

            if (_path.Count != 0)
            {
                throw new InvalidDataException();
            }
            
            GC.Collect(2, GCCollectionMode.Forced);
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
            var v = value as string;
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(v))
            {
                // names are usually user-visible, but we need keys for this..
                _props[Regex.Replace(name.ToLower(), @"[^a-z0-9_]+", "")] = v;
            }
        }

        public bool QueryIssues
        {
            get { return false; }
        }

        public void AddIssue(string issueId, DateTime issueDate, string issueDesc, bool resolved, DateTime resolutionDate, string resolutionDesc)
        {
            _manifest.AddContents(new ManifestIssue
            {
                Id = issueId,
                Date = issueDate,
                Description = issueDesc,
                Resolved = resolved,
                ResolvedDate = resolutionDate,
                ResolvedDesc = resolutionDesc,
            });
        }

        public bool RecurseSubFolders
        {
            get { return true; }
        }

        public bool QueryDocuments
        {
            get { return true; }
        }

        public void VisitDocument(ImportDocumentData documentData)
        {
            var fileInfo = new FileInfo(documentData.FilePath);
            // A document whose file is missing on disk gets no manifest entry.
            if (!fileInfo.Exists)
            {
                return;
            }

            var path = UniquePath(ref documentData.Name);

            var mi = new ManifestFile
            {
                Id = documentData.Id,
                Path = path,
                FileInfo = fileInfo,
                Tags = documentData.Categories,
            };

            mi.SetProperty(new NamedValue(_importType.Domain, "doc-type", documentData.DocType.ToString(CultureInfo.InvariantCulture)));
            if (!PathEndsWith(path, documentData.OriginalName))
            {
                mi.SetProperty(new NamedValue(_importType.Domain, "original-name", documentData.OriginalName));
            }

            _manifest.AddContents(mi);
        }

        /// <summary>
        /// Compares the last separator-delimited segment ordinally. It returns true when either
        /// string is empty, so no original-name is added in that case.
        /// </summary>
        private bool PathEndsWith(string path, string origName)
        {
            var result = true;
            if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(origName))
            {
                result = StringComparer.Ordinal.Equals(path.Split(Path.DirectorySeparatorChar).LastOrDefault(), origName);
            }
            return result;
        }

        /// <summary>
        /// Inserts " (n)", counting from 2, before the last dot of the original name, or at its end
        /// if there is no dot, until the path is unused, e.g. "a.pdf", "a (2).pdf", "a (3).pdf".
        /// Keys are full relative paths, so equal names in different folders don't clash. The final
        /// name is written back through localName.
        /// </summary>
        private string UniquePath(ref string localName)
        {
            var initialLocalName = localName;
            var s = initialLocalName.LastIndexOf('.');
            
            var result = Path.Combine(RelativePath, initialLocalName);
            for (var i = 1; _collisions.ContainsKey(result); result = Path.Combine(RelativePath, localName))
            {
                var c = string.Format(" ({0})", ++i);

                if (s < 0)
                {
                    localName = initialLocalName + c;
                }
                else
                {
                    localName = initialLocalName.Insert(s, c);
                }
            }

            _collisions.Add(result, 0);
            return result;
        }

        IEnumerable<string> IClientImportVisitor.GetPassword(ImportFolderData info)
        {
            // With protected filtering on, no password is offered; otherwise one empty string is
            // offered.
            return _filterProtected ? Enumerable.Empty<string>() : new[] { string.Empty };
        }
    }
}
