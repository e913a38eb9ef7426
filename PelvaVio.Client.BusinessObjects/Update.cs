/*
 * Represents an available client update as a read-only view over an UpdateInfoReply manifest,
 * which comes from the server, a saved file or the local update directory. Get goes through the
 * data portal. FetchLocation asks the service for candidate locator URLs, tries each in turn with
 * retries and subdomain rotation, and resolves the Windows client's manifest URL from the returned
 * XML. DataPortal_Fetch then downloads and deserializes the manifest and records where it came
 * from. Download later uses that recorded location to fetch numbered chunk files.
 */
using System;
using System.Linq;
using System.IO;
using Csla;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Version;
using System.Xml.Serialization;
using System.Net;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Services;
using System.Xml;
using System.Threading;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.BusinessObjects
{
    public class Update : ReadOnlyBase<ServerInfo>, IVersion, IComparable<IVersion>
    {
        /// <summary>
        /// All public data reads through to this reply. ReleaseDate may also write a derived UTC
        /// date back into it.
        /// </summary>
        private UpdateInfoReply _reply;
        private static readonly ILog Logger = LogManager.GetLogger();

        private Update(UpdateInfoReply reply)
        {
            _reply = reply;
        }

        private Update()
        {
            // The data portal builds instances through this constructor. When no update location
            // exists, the object therefore keeps an empty reply with zero version numbers.
            _reply = new UpdateInfoReply();
        }

        public int BuildNumber
        {
            get { return _reply.BuildNumber; }
        }

        public int Chunks
        {
            get { return _reply.Chunks; }
        }

        public int ChunkSize
        {
            get { return _reply.ChunkSize; }
        }

        public string ReleaseNotes
        {
            get { return _reply.ReleaseNotes; }
        }

        public long Length
        {
            get { return _reply.Length; }
        }

        public int MajorVersion
        {
            get { return _reply.MajorVersion; }
        }

        public string MD5CheckSum
        {
            get { return _reply.MD5CheckSum; }
        }

        public string[] MD5CheckSumForChunks
        {
            get { return _reply.MD5CheckSumForChunks; }
        }

        public int MinorVersion
        {
            get { return _reply.MinorVersion; }
        }

        public string Explanation
        {
            get { return _reply.Explanation; }
        }

        public int PrivateNumber
        {
            get { return _reply.PrivateNumber; }
        }

        public DateTime ReleaseDate
        {
            get
            {
                // A ReleaseDateUtc in year 1 is taken as unset. The UTC value is then derived from
                // ReleaseDate and cached, so later reads skip this step.
                if (_reply.ReleaseDateUtc.Year == DateTime.MinValue.Year)
                    _reply.ReleaseDateUtc = _reply.ReleaseDate.ToUniversalTime();

                // Offset zero marks the stored value as UTC before it is localized for display.
                return DateTimeOffsetConversion.LocalizeDateTimeOffset(new DateTimeOffset(_reply.ReleaseDateUtc, TimeSpan.Zero));
            }
        }

        public long OriginalLength
        {
            get { return _reply.OriginalLength; }
        }

        public bool Compressed
        {
            get
            {
                return _reply.Compressed;
            }
        }

        #region IVersion Members

        public string Name
        {
            get { return _reply.Name; }
        }

        public string Description
        {
            get { return _reply.Description; }
        }

        public bool MajorMinorMatch(IVersion rhs)
        {
            return (MajorVersion == rhs.MajorVersion) && (MinorVersion == rhs.MinorVersion);
        }
        #endregion

        public UpdatePackage Package
        {
            // A new package object is built on each read, rooted in the update directory.
            get { return new UpdatePackage(ClientConstants.UpdateDirectory, this); }
        }

        public bool UpdateRequired
        {
            get
            {
                // True when the running version compares lower than this update.
                return new CurrentVersion().CompareTo(this) < 0;
            }
        }

        public static Update Get()
        {
            // The criteria are null because the location comes from the service, not from the
            // caller.
            return DataPortal.Fetch<Update>(null);
        }

        /// <summary>
        /// Attempt to read a manifest file from the disk
        /// </summary>
        /// <param name="file">path to the file containing the an update manifest</param>
        /// <returns>An update object</returns>
        public static Update GetFromFile(string file)
        {
            // Not finding the file raises an exception
            var xmlSerializer = new XmlSerializer(typeof(UpdateInfoReply));
            using (var stream = File.OpenRead(file))
            {
                return new Update((UpdateInfoReply)xmlSerializer.Deserialize(stream));
            }
        }

        public static bool TryGet(IVersion version, out Update update)
        {
            // update stays null whenever false is returned.
            update = null;

            var path = ClientConstants.UpdateDirectory;
            var manifest = Path.Combine(path, UpdatePackage.GetManifestPath(version));
            try
            {
                if (File.Exists(manifest))
                {
                    update = GetFromFile(manifest);
                    return true;
                }
            }
            catch (Exception) { }

            // A missing file and any read or parse error both end here as false, so callers cannot
            // tell them apart.
            return false;
        }

        /// <summary>
        /// Save the given manifest data to a location on disk
        /// </summary>
        /// <param name="file">path to the location to seriazlize the manifest update</param>
        public void SaveToFile(string file)
        {
            var xmlSerializer = new XmlSerializer(typeof(UpdateInfoReply));
            if (File.Exists(file))
                File.Delete(file);

            using (Stream stream = File.Create(file))
            {
                xmlSerializer.Serialize(stream, _reply);
            }
        }

        /// <summary>
        /// Downloads and saves the given update chunk
        /// </summary>
        /// <param name="chunk"></param>
        public void Download(DocChunk chunk)
        {
            // The command carries the reply, so LocationUri must already be set, as
            // DataPortal_Fetch does.
            DataPortal.Execute(new DownloadCommand(_reply, chunk));
        }

        #region DownloadCommand

        /// <summary>
        /// Runs one chunk download as a data portal command; its fields travel with it when the
        /// portal is remote.
        /// </summary>
        private class DownloadCommand : CommandBase
        {
            private UpdateInfoReply updateInfo;
            private DocChunk chunk;

            public DownloadCommand(UpdateInfoReply updateInfo, DocChunk chunk)
            {
                this.updateInfo = updateInfo;
                this.chunk = chunk;
            }

            protected override void DataPortal_Execute()
            {
                using (WebClient req = new WebClient())
                {
                    // Without a manifest location there is no base for the chunk URL, so the
                    // command refuses to run.
                    if (updateInfo == null || string.IsNullOrEmpty(updateInfo.LocationUri))
                    {
                        throw new InvalidOperationException();
                    }

                    Uri resource = new Uri(updateInfo.LocationUri, UriKind.Absolute);
                    // Only https locations are accepted; any other scheme is rejected by the
                    // assert before a request is made.
                    BelnoRen.Client.InvalidUpdateUriException.Assert(resource.Scheme == "https", resource);
                    string updateFile = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "./Update.{0}.bin", chunk.FileChunk.Chunk);
                    resource = new Uri(resource, updateFile);
                    // The whole chunk is held in memory and stored on the chunk's file object;
                    // nothing is written to disk here.
                    chunk.FileChunk.File.Data = req.DownloadData(resource);
                }
            }
        }
        #endregion

        private static IVaultApplicationClient Proxy
        {
            get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
        }

        protected static Uri FetchLocation(WebClient req)
        {
            Uri address = null;
            // A null Location list is treated like an empty one. Both make the method return null,
            // so DataPortal_Fetch ends without a manifest.
            string[] locations = ServiceManager.Instance.Get<IVaultApplicationClient>().GetUpdateUrl().Location ?? new string[] { };
            if (locations.Length == 0)
            {
                return null;
            }

            Logger.DebugFormat("FetchLocation returned '{0}'", locations[0]);

            IConfigurationManager configurationManager = PelvaVio.ServiceManager.Get<IConfigurationManager>();
            // When the last logon's email and user id are stored, they are added as query
            // parameters to every candidate URL.
            IPropertyItem email = configurationManager.GetSecureUserProperty("LastLogon", "email");
            IPropertyItem userId = configurationManager.GetSecureUserProperty("LastLogon", "userid");
            string result = null;
            for (int locationIndex = 0; locationIndex < locations.Length; ++locationIndex)
            {
                try
                {
                    UrlBuilder updatePath = new UrlBuilder(locations[locationIndex]);
                    if (email != null)
                    {
                        updatePath.AddParam("email", email.Value);
                    }
                    if (userId != null)
                    {
                        updatePath.AddParam("user_id", userId.Value);
                    }

                    address = new Uri(updatePath.ToString(), UriKind.Absolute);

                    BelnoRen.Client.InvalidUpdateUriException.Assert(address.Scheme == "https", address);
                    // After a WebException, each location gets up to RETRY_LIMIT further attempts.
                    // Any other exception goes straight to the outer handler.
                    int retryCounter = 0;
                    while (true)
                    {
                        try
                        {
                            // ProcessUri runs on every attempt, after any rotation the previous
                            // failure requested.
                            address = DomainManager.ProcessUri(address);
                            result = req.DownloadString(address);
                            break;
                        }
                        catch (WebException)
                        {
                            ++retryCounter;
                            if (retryCounter <= RetryHelper.RETRY_LIMIT)
                            {
                                DomainManager.RequestSubdomainSuffixRotation(address);
                                // The back-off grows with each attempt. The first retry waits 100
                                // to 499 ms, and the second waits twice a value from 200 to 499
                                // ms.
                                Thread.Sleep(retryCounter * new Random().Next(100*retryCounter, 500));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                    
                    Logger.DebugFormat("Content:\r\n", result);
                }
                catch
                {
                    // A failed location moves the search on to the next one; only the last
                    // location's failure reaches the caller.
                    if ((locationIndex + 1) == locations.Length)
                        throw; // we're out of options, let's blow up
                    else
                        continue; //try again with a new location
                }
                // Reached only after a successful download, which ends the search at the first
                // working location.
                break; // no exception, we're OK
            }

            // address holds the last attempted URL, which is the base for the relative client uri
            // below.
            if (result == null || address == null)
            {
                throw new BelnoRen.Client.FetchUpdateUriException();
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities in the downloaded XML are not fetched.
            doc.XmlResolver = null;
            doc.LoadXml(result);
            // Only the client element with id client_windows is used; a document without it is
            // treated like a failed fetch.
            XmlElement element = doc.SelectSingleNode("/clients/client[@id='client_windows']") as XmlElement;
            if (element == null)
            {
                throw new BelnoRen.Client.FetchUpdateUriException();
            }
            Affinity.SetAffinityFromUpdate(doc);
            // Both steps resolve relative to the previous URL and drop its query. A base
            // .../a/list?email=x with uri "c/" yields .../a/c/ and then
            // .../a/c/UpdateManifest.xml. Without the trailing slash, "c" itself would be
            // replaced, giving .../a/UpdateManifest.xml.
            address = new Uri(address, element.GetAttribute("uri"));
            address = new Uri(address, "./UpdateManifest.xml");
            // Checked again because the uri attribute may be absolute and carry another scheme.
            BelnoRen.Client.InvalidUpdateUriException.Assert(address.Scheme == "https", address);
            return address;
        }

        protected override void DataPortal_Fetch(object criteria)
        {
            Logger.DebugFormat("Enter Update:DataPortal_Fetch");
            using (WebClient req = new WebClient())
            {
                Uri address = FetchLocation(req);

                // With no location to try, the method returns early and the empty reply from the
                // constructor stays in place.
                if (address == null)
                {
                    return;
                }

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(UpdateInfoReply));
                using (MemoryStream stream = new MemoryStream(req.DownloadData(address)))
                {
                    _reply = (UpdateInfoReply)xmlSerializer.Deserialize(stream);

                    // Applies the same unset-date rule as ReleaseDate, once at fetch time, so a
                    // saved manifest carries the UTC date.
                    if (_reply.ReleaseDateUtc.Year == DateTime.MinValue.Year)
                        _reply.ReleaseDateUtc = _reply.ReleaseDate.ToUniversalTime();

                    // Recording the manifest URL gives DownloadCommand its base for chunk files.
                    _reply.LocationUri = address.AbsoluteUri;
                }
            }
        }

        protected override object GetIdValue()
        {
            return Version;
        }


        #region IVersion Members

        public string Version
        {
            get { return String.Format("{0}.{1}.{2}.{3}", MajorVersion, MinorVersion, BuildNumber, PrivateNumber); }
        }

        public int CompareTo(IVersion other)
        {
            return VersionCompare.Compare(this, other);
        }

        #endregion        
    }
}
