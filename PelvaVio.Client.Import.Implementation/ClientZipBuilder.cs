/*
 * Packages an imported client folder tree into a temporary zip file with a manifest, acting as a
 * visitor that an importer drives. StartFolder decides whether a folder is kept, reserves a unique
 * relative path for it and records it in the manifest. VisitDocument and AddIssue add file entries
 * and issue records under the current folder, and AddClientInfo gathers key-value properties for
 * the client. When EndFolder closes a typed folder (FolderType other than None) at the root, the
 * manifest is completed, hashed and stored as manifest.json, and the zip is saved, after which
 * FileName and ManifestSha1 can be read. The path stack, collision set and client properties are
 * shared across calls, so StartFolder and EndFolder calls must nest, and Dispose releases the temp
 * file and every document stream opened.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;
using Ionic.Zip;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Import.Interfaces.Visitor;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using BelnoRen.Proto;

namespace PelvaVio.Client.Import.Implementation
{
// ReSharper disable MethodOverloadWithOptionalParameter
    public class ClientZipBuilder : IClientImportVisitor, IDisposable
    {
        /// <summary>
        /// One logger shared by all instances, used for debug tracing of folders, documents, issues
        /// and path collisions.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Supplies the Domain stamped on every identity and property written to the manifest.
        /// </summary>
        private readonly IClientImporterTypes _importType;

        /// <summary>
        /// Client info gathered by AddClientInfo, keyed case-insensitively; a later value for the
        /// same key replaces the earlier one, and CreateClient copies every pair into the client
        /// record.
        /// </summary>
        private readonly Dictionary<string, string> _props;
        /// <summary>
        /// Names of the open folders, with the root at the bottom and the current folder on top;
        /// RelativePath is built from it.
        /// </summary>
        private readonly Stack<string> _path;
        /// <summary>
        /// Temporary .zip file that receives the finished archive; its path is what FileName
        /// returns.
        /// </summary>
        private readonly IManagedTempFile _output;
        /// <summary>
        /// Write stream on the temp file, opened with FileShare.None so nothing else can open the
        /// file while the builder owns it; EndFolder saves the zip into it.
        /// </summary>
        private readonly Stream _outputLock;
        /// <summary>
        /// Not readonly because EndFolder disposes the saved instance and swaps in a new ZipFile.
        /// </summary>
        private ZipFile _zipFile;
        /// <summary>
        /// Document streams handed to the zip; they must stay open until the zip is saved, because
        /// entries are only read at save time, and Dispose closes them.
        /// </summary>
        private readonly List<Stream> _flocks;
        /// <summary>
        /// Relative paths already used in the archive, compared case-insensitively; only the keys
        /// matter, and UniquePath consults and fills it.
        /// </summary>
        private readonly Dictionary<string, int> _collisions; 
        private readonly bool _filterNonClients;
        private readonly bool _filterProtected;
        /// <summary>
        /// Accumulates the firm, the content entities and finally the client; EndFolder builds it
        /// into the manifest.
        /// </summary>
        private readonly ImportManifest.Builder _manifest;

        /// <summary>
        /// Set only once EndFolder has saved a zip; FileName refuses to answer before that.
        /// </summary>
        private bool _found;

        /// <summary>Initializes a new instance of the <see cref="ClientZipBuilder"/> class. </summary>
        public ClientZipBuilder(IClientImporterTypes importType, FirmInfo firm, bool filterNonClients, bool filterProtected)
        {
            // Constructor order matters: the temp file must exist before its stream is opened, and
            // the manifest starts with the firm before any folder adds contents.
            _importType = importType;
            _filterNonClients = filterNonClients;
            _filterProtected = filterProtected;
            _props = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            _path = new Stack<string>();
            _flocks = new List<Stream>();
            _collisions = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            _output = ServiceManager.Get<IManagedTempFileService>().CreateWithExtension(".zip");
            // Opening with FileMode.Create truncates any existing content and keeps the file
            // locked for the builder's lifetime.
            _outputLock = System.IO.File.Open(_output.Path, FileMode.Create, FileAccess.Write, FileShare.None);
            _manifest = new ImportManifest.Builder();
            _manifest.SetFirm(firm.Build());
            _zipFile = new ZipFile();
            // A threshold of -1 turns off parallel deflate in DotNetZip, so every entry is
            // compressed on the calling thread.
            _zipFile.ParallelDeflateThreshold = -1;
            // Zip64 is used only when sizes or counts exceed the classic zip limits.
            _zipFile.UseZip64WhenSaving = Zip64Option.AsNecessary;
            _zipFile.AddProgress += (sender, args) =>
                {
                    try
                    {
                        // Percent is bytes done times 100 over the total, with the total raised to
                        // at least 1 so an empty transfer cannot divide by zero; for example 512
                        // of 2048 bytes reports 25.
                        OnProgressStatus((int)(args.BytesTransferred * 100L / Math.Max(1, args.TotalBytesToTransfer)), "Adding {0}", args.CurrentEntry == null ? "" : args.CurrentEntry.FileName);
                    }
                    catch (OperationCanceledException)
                    {
                        // Setting Cancel tells DotNetZip to stop adding before the cancellation is
                        // rethrown to the caller.
                        args.Cancel = true;
                        throw;
                    }
                };
            _zipFile.SaveProgress += (sender, args) =>
                {
                    try
                    {
                        // Same percentage rule as for adding: 1500 of 3000 bytes reports 50.
                        OnProgressStatus((int)(args.BytesTransferred * 100L / Math.Max(1, args.TotalBytesToTransfer)), "Saving {0}", args.CurrentEntry == null ? "" : args.CurrentEntry.FileName);
                    }
                    catch (OperationCanceledException)
                    {
                        args.Cancel = true;
                        throw;
                    }
                };
        }

        /// <summary>
        /// Disposal order: the inner using ends first, so the zip is disposed, then the output
        /// stream is closed, then the temp file is released; document streams are closed after
        /// that, and any exception during cleanup is swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                using(_output)
                using (_outputLock)
                {
                    _zipFile.Dispose();
                }
                foreach (var flock in _flocks)
                {
                    flock.Dispose();
                }
            }
            catch
            {}
        }

        public event Action<string, int> ProgressStatus;
        /// <summary>
        /// Reports progress to subscribers; a handler that throws OperationCanceledException
        /// cancels the work, while any other handler exception is ignored so reporting cannot stop
        /// the import.
        /// </summary>
        protected void OnProgressStatus(int percent, string format, params object[] args)
        {
            // The delegate is copied to a local so that unsubscribing between the check and the
            // call cannot leave a null to invoke.
            var handle = ProgressStatus; if (handle == null) return;
            try
            {
                // The text is formatted only when arguments are given, so a message with no
                // arguments is passed through exactly as written.
                var text = args.Length == 0 ? format : string.Format(format, args);
                handle(text, percent);
            }
            catch (OperationCanceledException)
            { // Pass it on
                throw;
            }
            catch
            { // Ignore other instances, give it up

            }
        }
        /// <summary>
        /// Only reports a starting status; the visitor and item count are not used.
        /// </summary>
        public void Initialize(ImportVisitor importVisitor, int count)
        {
            OnProgressStatus(0, "Initializing.");
        }

        /// <summary>
        /// The client record set by EndFolder, taken from the manifest builder.
        /// </summary>
        public BelnoRen.Proto.Client Client
        {
            get { return _manifest.Client; }
        }

        public string FileName
        {
            get
            {
                // Reading FileName before a client folder has ended and been saved throws instead
                // of returning a path to an incomplete zip.
                if (!_found)
                    throw new InvalidOperationException("The entry was not found.");
                return _output.Path;
            }
        }

        /// <summary>
        /// Exposes the gathered client info; the collection is cleared whenever a typed folder
        /// starts.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> Properties
        {
            get { return _props; }
        }

        public string ManifestFileName
        {
            get { return "manifest.json"; }
        }

        /// <summary>
        /// Base64 SHA-1 of the manifest's binary protobuf form, set in EndFolder; it is not a hash
        /// of the JSON stored in the zip.
        /// </summary>
        public string ManifestSha1
        {
            get;
            private set;
        }

        /// <summary>
        /// Joins the open folder names from the root down, skipping the root itself, so root
        /// entries sit at the top of the archive; with Root, A and B pushed in that order the
        /// result is A\B (platform separator).
        /// </summary>
        private string RelativePath
        {
            get
            {
                var relativePath = "";
                // Stack enumeration runs from the top down, so Reverse puts the root first before
                // Skip(1) drops it.
                foreach (var item in _path.Reverse().Skip(1))
                {
                    relativePath = Path.Combine(relativePath, item);
                }
                return relativePath;
            }
        }

        /// <summary>
        /// Builds the client record from the closing folder: its id under the import domain, its
        /// name as the organization name, its folder type and categories, then every gathered
        /// client-info pair as a property.
        /// </summary>
        private BelnoRen.Proto.Client CreateClient(ImportFolderData folderData)
        {
            OnProgressStatus(0, "Creating client {0}.", folderData.Id);
            var cb = new BelnoRen.Proto.Client.Builder();
            cb.SetIdentity(new Identity.Builder()
                               .SetDomain(_importType.Domain)
                               .SetType("id")
                               .SetValue(folderData.Id)
                               .Build());
            cb.SetOrganization(new Organization.Builder()
                               .AddNames(new OrganizationName.Builder()
                                         .SetName(folderData.Name)));
            // Add typed entity info
            cb.AddProperties(new Property.Builder()
                            .SetDomain(_importType.Domain)
                            .SetKey("folder-type")
                            .SetValue(folderData.FolderType.ToString()));
            // Add other entity info
            cb.AddRangeProperties(
                from name in folderData.Categories
                    select new Property.Builder()
                        .SetDomain(_importType.Domain)
                        .SetKey("category")
                        .SetValue(name)
                        .Build());
            // Add client info
            cb.AddRangeProperties(
                from kv in _props
                    select new Property.Builder()
                        .SetDomain(_importType.Domain)
                        .SetKey(kv.Key)
                        .SetValue(kv.Value)
                        .Build());
            return cb.Build();
        }

        /// <summary>
        /// Returns false to reject a folder without touching the path stack, collision set or
        /// manifest; otherwise records the folder and descends into it.
        /// </summary>
        public bool StartFolder(ImportFolderData folderData)
        {
            Logger.DebugFormat("Begin folder {0}.", folderData.Id);
            // Determine if this folder should be imported
            bool isNonClientFolder = folderData.FolderType == ImportFolderType.Synthetic ||
                            (folderData.FolderType != ImportFolderType.None &&
                             folderData.ExFolderType != ExFolderType.Client && folderData.ExFolderType != ExFolderType.ClosedClient);

            // When _filterNonClients is set, the folders that are not clients are rejected.
            if (_filterNonClients)
            {
                // A folder counts as non-client when it is Synthetic, or when it is typed and its
                // ExFolderType is neither Client nor ClosedClient; untyped (None) folders are
                // never non-client.
                if (isNonClientFolder)
                    return false; // filter out
            }
            // Private folders are rejected whenever protected filtering is on, whatever their
            // type.
            if (_filterProtected && folderData.IsPrivate ) 
            {
                return false; // filter out
            }



            // Determine current path for the new item
            var path = _path.Count == 0 ? string.Empty : UniquePath(ref folderData.Name);

            // Create entity information
            var info = new SimpleEntity.Builder()
                .SetIdentity(new Identity.Builder()
                             .SetType("path")
                             .SetValue(path))
                .AddAliases(new Identity.Builder()
                            .SetDomain(_importType.Domain)
                            .SetType("id")
                            .SetValue(folderData.Id))
                .AddProperties(new Property.Builder()
                               .SetDomain(_importType.Domain)
                               .SetKey("folder-type")
                               .SetValue(folderData.FolderType.ToString()))
                .AddProperties(new Property.Builder()
                               .SetDomain(_importType.Domain)
                               .SetKey("folder-extype")
                               .SetValue(folderData.ExFolderType.ToString()))
                .AddRangeProperties(
                    from name in folderData.Categories
                    select new Property.Builder()
                               .SetDomain(_importType.Domain)
                               .SetKey("category")
                               .SetValue(name)
                               .Build());
            // Add original name if not matching path name
            if (!PathEndsWith(path, folderData.OriginalName))
                info.AddProperties(new Property.Builder()
                            .SetDomain(_importType.Domain)
                            .SetKey("original-name")
                            .SetValue(folderData.OriginalName));
            // The root folder gets an empty path and no collision entry; deeper folders go through
            // UniquePath, which may rename folderData.Name so that the renamed name is what gets
            // pushed below.
            var entity = info.Build();

            // Erase all but (maybe) the last client information when starting a new client.
            if (folderData.FolderType != ImportFolderType.None)
            {
                // This clearing runs after UniquePath, so the typed folder's own path is not kept
                // in the collision set.
                _props.Clear();
                _collisions.Clear();
            }

            // Descend a level
            _path.Push(folderData.Name);
            // The folder name is pushed before later children are visited, so their paths are
            // built under it.
            _manifest.AddContents(entity);
            return true;
        }

        /// <summary>
        /// Pops the folder; for a typed folder this is the point where the manifest is finished and
        /// the zip is written.
        /// </summary>
        public void EndFolder(ImportFolderData folderData)
        {
            Logger.DebugFormat("End folder {0}.", folderData.Id);
            // Ascend a level
            _path.Pop();
            // Untyped folders only close a level; nothing is written.
            if (folderData.FolderType == ImportFolderType.None)
                return;

            // Check for unwinding
            if (_path.Count != 0)
                throw new InvalidDataException();

            // Create client information
            _manifest.SetClient(CreateClient(folderData));
            // The client must be set before Build so the manifest carries it.
            var manifest = _manifest.Build();

            // Build manifest and add to zip
            using (var tmp = ServiceManager.Get<IManagedTempFileService>().Create())
            {
                using (var file = new FileStream(tmp.Path, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    // The manifest is first written in binary protobuf form so the hash below is
                    // taken over that encoding.
                    var output = CodedOutputStream.CreateInstance(file);
                    manifest.WriteTo(output);
                    output.Flush();
                    // Rewinding to zero makes the hash cover the whole binary manifest.
                    file.Position = 0;
                    // Compute a hash
                    ManifestSha1 = Convert.ToBase64String(new SHA1Managed().ComputeHash(file));
                    // Rewrite as JSON
                    file.Position = 0;
                    // Truncating before the JSON is written keeps any leftover binary bytes from
                    // trailing the shorter or longer JSON text.
                    file.SetLength(0);
                    // UTF8Encoding(false) writes the JSON without a byte-order mark.
                    var writer = new StreamWriter(file, new UTF8Encoding(false), 8192);
                    var jsonWriter = JsonFormatWriter.CreateInstance(writer).Formatted();
                    jsonWriter.WriteMessage(manifest);
                    jsonWriter.Flush();
                    writer.Flush();
                    // Must position back to zero after transfer to zip
                    file.Position = 0;
                    // The temp stream is added as an entry but only read when Save runs, which is
                    // why the save happens inside this using block while the stream is still open.
                    _zipFile.AddEntry(ManifestFileName, file);
                    // These usings capture the current instances, so the saved ZipFile and the
                    // output stream are disposed when the block ends even though _zipFile is
                    // reassigned inside it.
                    using (_outputLock)
                    using (_zipFile)
                    {
                        OnProgressStatus(0, "Saving zip file.");
                        _zipFile.Save(_outputLock);
                        OnProgressStatus(0, "Zip file complete.");
                        // A fresh, empty ZipFile replaces the saved one in the field.
                        _zipFile = new ZipFile();
                    }
                }
            }
            // HACK: We've observed errors in the DotNetZip GC -- make sure that all streams are collected
            // before we drop the initial reference counts. Not sure that this bottles completely, but it
            // seems to have narrowed down the illegal access errors a bit.
            GC.Collect(2, GCCollectionMode.Forced);

            // Only now may FileName return the temp path.
            _found = true;
        }

        IEnumerable<string> IClientImportVisitor.GetPassword(ImportFolderData info)
        {
            // With protected filtering on, no password is offered; otherwise a single empty
            // password is offered.
            if (_filterProtected)
                return Enumerable.Empty<string>();
            return new[]{""};
        }

        /// <summary>
        /// Fixed answers telling the importer what to visit: hidden items and issues are not
        /// requested, while client info, subfolders and documents are.
        /// </summary>
        public bool VisitHidden { get { return false; } }
        public bool QueryClientInfo { get { return true; } }
        public void AddClientInfo(string name, object value)
        {
            // Only non-empty string values with a non-empty name are kept; values of any other
            // type are ignored.
            Logger.DebugFormat("Set info {0}.", name);
            var sValue = value as string;
            if(!string.IsNullOrEmpty(name)&&!string.IsNullOrEmpty(sValue))
                _props[Regex.Replace(name.ToLower(), "[^a-z0-9_]+", "")] = sValue;
        }
        public bool QueryIssues { get { return false; } }
        /// <summary>
        /// Records an issue as a manifest entity identified by its id; dates are converted to UTC
        /// and written in the "u" sortable format.
        /// </summary>
        public void AddIssue(string issueId, DateTime issueDate, string issueDesc, bool resolved, DateTime resolutionDate, string resolutionDesc)
        {
            Logger.DebugFormat("Adding issue {0}", issueId);
            var builder = new SimpleEntity.Builder()
               .SetIdentity(new Identity.Builder()
                            .SetDomain(_importType.Domain)
                            .SetType("issue")
                            .SetValue(issueId))
               .SetCreated(new ModificationEvent.Builder()
                           .SetOn(issueDate.ToUniversalTime().ToString("u")))
               .AddProperties(new Property.Builder()
                              .SetDomain(_importType.Domain)
                              .SetKey("description")
                              .SetValue(issueDesc))
               .AddProperties(new Property.Builder()
                              .SetDomain(_importType.Domain)
                              .SetKey("resolved")
                              .SetValue(resolved.ToString().ToLower()));
            // Resolution text and date are added only for resolved issues; a null resolution text
            // becomes an empty value.
            if (resolved)
            {
                builder.AddProperties(new Property.Builder()
                                  .SetDomain(_importType.Domain)
                                  .SetKey("resolution")
                                  .SetValue(resolutionDesc ?? string.Empty));
                builder.AddProperties(new Property.Builder()
                                  .SetDomain(_importType.Domain)
                                  .SetKey("resolvedOn")
                                  .SetValue(resolutionDate.ToUniversalTime().ToString("u")));
            }
            var entity = builder.Build();
            _manifest.AddContents(entity);
        }
        public bool RecurseSubFolders { get { return true; } }
        public bool QueryDocuments { get { return true; } }
        /// <summary>
        /// Adds one file as a zip entry at a unique path under the current folder, together with a
        /// manifest entity describing it.
        /// </summary>
        public void VisitDocument(ImportDocumentData documentData)
        {
            Logger.DebugFormat("Add document {0}.", documentData.Id);
            var info = new FileInfo(documentData.FilePath);
            // A file missing on disk is skipped before a path is reserved, so it leaves no
            // collision entry and no manifest record.
            if (!info.Exists)
                return;

            var length = info.Length;
            // UniquePath may rename documentData.Name to avoid a clash, and the renamed path
            // becomes both the zip entry name and the entity identity.
            var path = UniquePath(ref documentData.Name);

            // Create entity information
            var builder = new SimpleEntity.Builder()
               .SetIdentity(new Identity.Builder()
                            .SetType("path")
                            .SetValue(path))
               .AddAliases(new Identity.Builder()
                           .SetDomain(_importType.Domain)
                           .SetType("id")
                           .SetValue(documentData.Id))
               .SetCreated(new ModificationEvent.Builder()
                           .SetOn(info.CreationTimeUtc.ToString("u")))
               .SetLastUpdated(new ModificationEvent.Builder()
                               .SetOn(info.LastWriteTimeUtc.ToString("u")))
               .AddProperties(new Property.Builder()
                               .SetDomain(_importType.Domain)
                               .SetKey("doc-type")
                               .SetValue(documentData.DocType.ToString(CultureInfo.InvariantCulture)))
               .AddProperties(new Property.Builder()
                               .SetDomain(_importType.Domain)
                               .SetKey("size")
                               .SetValue(length.ToString("X8")))
               .AddRangeProperties(
                    from name in documentData.Categories
                    select new Property.Builder()
                               .SetDomain(_importType.Domain)
                               .SetKey("category")
                               .SetValue(name)
                               .Build());
            // Add original name if not matching path
            if (!PathEndsWith(path, documentData.OriginalName))
                builder.AddProperties(new Property.Builder()
                            .SetDomain(_importType.Domain)
                            .SetKey("original-name")
                            .SetValue(documentData.OriginalName));

            // The size property is uppercase hex padded to at least eight digits: a 1000-byte file
            // gives 000003E8.
            var entity = builder.Build();

            // Open a stream and add it to the manifest
            var stream = System.IO.File.Open(documentData.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            // The stream is kept so Dispose can close it; it cannot be closed here because the zip
            // reads it only at save time.
            _flocks.Add(stream);
            var entry = _zipFile.AddEntry(path, stream);
            // The entry keeps the file's own UTC timestamps instead of the time of archiving.
            entry.AccessedTime = info.LastAccessTimeUtc;
            entry.LastModified = info.LastWriteTimeUtc;
            entry.CreationTime = info.CreationTimeUtc;

            // Add the entity information to the manifest
            _manifest.AddContents(entity);
        }

        /// <summary>
        /// True when either value is empty or when the last path segment equals the name exactly
        /// (ordinal); for a path A\report (2).pdf and the name report.pdf it is false, so the
        /// original name gets recorded.
        /// </summary>
        private bool PathEndsWith(string path, string origName)
        {
            return string.IsNullOrEmpty(path) || string.IsNullOrEmpty(origName) ||
                   StringComparer.Ordinal.Equals(path.Split(Path.DirectorySeparatorChar).LastOrDefault(), origName);
        }

        /// <summary>
        /// Reserves a unique relative path for a name under the current folder, rewriting localName
        /// through the ref parameter when a suffix is needed.
        /// </summary>
        private string UniquePath(ref string localName)
        {
            var orgName = localName;
            // Check for collision in path
            var idx = orgName.LastIndexOf('.');
            var path = Path.Combine(RelativePath, orgName);
            int count = 1;
            // Numbering starts at 2 and rises until a free path is found: if A\report.pdf and
            // A\report (2).pdf are taken, the name becomes report (3).pdf; a name without a dot,
            // such as Notes, becomes Notes (2).
            while (_collisions.ContainsKey((path)))
            {
                Logger.DebugFormat("Path collision: {0}", path);
                var suffix = String.Format(" ({0})", ++count);
                if(idx < 0)
                    localName = orgName + suffix;
                else
                    localName = orgName.Insert(idx, suffix);
                path = Path.Combine(RelativePath, localName);
            }
            // The chosen path is recorded so later siblings with the same name are numbered past
            // it.
            _collisions.Add(path, 0);
            return path;
        }
    }
// ReSharper restore MethodOverloadWithOptionalParameter
}
