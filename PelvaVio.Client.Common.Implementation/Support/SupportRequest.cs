/*
 * Builds a support request from client diagnostics (product and runtime version, connection state,
 * user email, loaded assemblies), caller-supplied name/value pairs and attached files, and can
 * pack it to disk or upload it. All values live in one case-insensitive dictionary. A sorted
 * subset flagged for the summary forms SummaryInfo, while every value goes into an XML document.
 * PackToFile zips that XML with those attached files that still exist. SaveToFile copies the
 * result to a chosen path, and Send uploads it in a two-step HTTP exchange, sharing a progress
 * counter with PackToFile by reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Ionic.Zip;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.Constants;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.Common.Implementation.Support
{
    class SupportRequest : ISupportRequest
    {
        #region Logging

        /// <summary>
        /// Used only by Send to log the server's error body; Send's outer catch fetches a logger
        /// separately.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger();

        #endregion

        #region FACTORY

        [ServiceImplementation(ServiceLocation.Default, ServiceConfiguration.All, typeof(ISupportRequest))]
        class SupportRequestFactory: IServiceFactory
        {
            #region IServiceFactory Members

            /// <summary>
            /// Ignores the requested type and returns a fresh SupportRequest on every call, so no
            /// state is shared between requests.
            /// </summary>
            object IServiceFactory.Make(Type t)
            {
                return new SupportRequest();
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Names of values to list in SummaryInfo; kept free of duplicates by SetValue and sorted
        /// in place each time SummaryInfo is read.
        /// </summary>
        private List<string> _summaryFields = new List<string>();
        /// <summary>
        /// Every value set on the request, keyed case-insensitively, so "user" and "User" are one
        /// entry; WriteXmlSummary writes all of them.
        /// </summary>
        private Dictionary<string,string> _propertyValues = new Dictionary<string,string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps the name a file gets inside the zip to its path on disk; names are
        /// case-insensitive, so attaching under an existing name replaces that entry.
        /// </summary>
        private Dictionary<string,string> _attachedFiles = new Dictionary<string,string>(StringComparer.OrdinalIgnoreCase);

        public SupportRequest()
        {
            // Subscribing makes the event non-null, so SetValue's unconditional invocation of
            // PropertyChanged does not throw.
            this.PropertyChanged += this.SupportRequest_PropertyChanged;

            // Any failure here stops the remaining steps of this block only. For example, a DNS
            // failure leaves "Network Ip" unset, and a missing connection manager leaves every
            // network field and the user unset, but construction still completes.
            try
            {
                SetValue("Product Version", GetType().Assembly.GetName().Version.ToString(), true);
                SetValue("Runtime Version", GetType().Assembly.ImageRuntimeVersion, true);

                var cm = ServiceManager.Get<IConnectionManager>();
                var cd = cm.ConnectionDetails;

                SetValue("Network Sign-In", cd.SignInStatus.ToString(), true);
                SetValue("Network Status", cd.NetworkStatus.ToString(), true);
                SetValue("Network Uri", cd.Url, true);

                // Goes through SetValue without the summary flag, so the user appears in the XML
                // but not in SummaryInfo.
                UserEmail = cm.CurrentUser;

                if (!string.IsNullOrEmpty(cd.Url))
                {
                    var url = new Uri(cd.Url);

                    var addresses = Dns.GetHostAddresses(url.DnsSafeHost);

                    // Records only the first resolved address; the break ends the loop after one
                    // pass.
                    foreach (var addr in addresses)
                    {
                        SetValue("Network Ip", addr.ToString(), true);
                        break;
                    }
                }
            }
            catch { }

            // Falls back to the logon email from the stored options when the connection manager
            // gave no user or threw.
            if (string.IsNullOrEmpty(this.UserEmail))
            {
                try
                {
                    var config = OptionsConfig.Fetch();
                    this.UserEmail = config.LogonEmail;
                }
                catch { }
            }

            using (var sw = new StringWriter())
            {
                try
                {
                    var assemblies = AppDomain.CurrentDomain.GetAssemblies();

                    foreach (var assembly in assemblies)
                    {
                        sw.WriteLine("{0}, Location={1}, CodeBase={2}, Runtime={3}",
                            assembly.FullName, assembly.Location, assembly.CodeBase, assembly.ImageRuntimeVersion);
                    }
                }
                catch { }

                // Stored without the summary flag: the assembly list goes into the XML but would
                // be too long for SummaryInfo.
                SetValue("Assemblies Loaded", sw.ToString());
            }
        }

        public void AttachFile(string renameFileAs, string fileName)
        {
            try
            {
                _attachedFiles[renameFileAs] = fileName;
            }
            catch { }
        }

        public void AttachFile(string fileName)
        {
            try
            {
                // Uses the bare file name as the name inside the zip, so two paths ending in the
                // same name keep only the later one.
                AttachFile(Path.GetFileName(fileName), fileName);
            }
            catch { }
        }

        public IEnumerable<ISupportDetailAttachment> Attachments
        {
            get
            {
                // Lazy: each enumeration builds new DetailAttachment objects from the dictionary's
                // current entries.
                foreach (var info in _attachedFiles)
                    yield return new DetailAttachment(info.Key, info.Value);
            }
        }

        private class DetailAttachment: ISupportDetailAttachment
        {
            public DetailAttachment(string name, string fullFilePath)
            {
                _name     = name;
                _filePath = fullFilePath;
            }

            private string _name;
            private string _filePath;

            public string FileName
            {
                get { return _name; }
            }

            /// <summary>
            /// Never throws to the caller. A file over 1024*1024*1024 bytes (1 GiB), a missing file
            /// or a read error yields the exception text in place of the contents.
            /// </summary>
            public string ReadContents()
            {
                try
                {
                    var info = new FileInfo(_filePath);

                    if (info.Length > 1024 * 1024 * 1024)
                        throw new ApplicationException("The file is too large to include.");

                    return File.ReadAllText(_filePath);
                }
                catch (Exception x) { return x.ToString(); }
            }
        }

        #region Request details

        public string UserEmail
        {
            get { return GetValue("User"); }
            set { SetValue("User", value); }
        }

        public string Description
        {
            get { return GetValue("Description"); }
            set { SetValue("Description", value); }
        }

        public string ExceptionDetails
        {
            get { return GetValue("Exception"); }
            set { SetValue("Exception", value, true); }
        }

        /// <summary>
        /// Returns an empty string for a missing key (the indexer's KeyNotFoundException is
        /// caught), a null stored value or a null name, so callers never see null.
        /// </summary>
        public string GetValue(string name)
        {
            try
            {
                string v = _propertyValues[name];

                if (v != null) return v;
            }
            catch {}

            return string.Empty;
        }

        /// <summary>
        /// Stores the value before adding the summary name and raising PropertyChanged, so a
        /// throwing handler still leaves the value recorded. Exceptions are swallowed.
        /// </summary>
        public void SetValue(string name, string value, bool showInSummary)
        {
            try
            {
                _propertyValues[name] = value;

                if (showInSummary && !_summaryFields.Contains(name))
                    _summaryFields.Add(name);

                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
            catch { }
        }

        public void SetValue(string name, string value)
        {
            this.SetValue(name, value, false);
        }

        public string SummaryInfo
        {
            get
            {
                var sw = new StringWriter();

                try
                {
                    // List.Sort uses the default string comparer, so names are ordered
                    // culture-sensitively, and the list stays sorted afterwards.
                    _summaryFields.Sort();

                    foreach (var name in _summaryFields.ToArray())
                    {
                        // A summary name always has a dictionary entry because SetValue stores the
                        // value before adding the name. If lookup or writing fails, the lines
                        // written so far are kept and the exception text follows them.
                        var value = _propertyValues[name];
                        sw.WriteLine("{0}: {1}", name, value);
                    }
                }
                catch (Exception x)
                {
                    sw.WriteLine();
                    sw.WriteLine(x.ToString());
                }

                return sw.ToString();
            }
        }

        #endregion

        #region Save to file

        /// <summary>
        /// Progress sink that discards updates, for callers that only need the counter advanced.
        /// </summary>
        private void IgnoreStatus(object sender, PelvaVio.Core.Threading.Interfaces.ProgressEventArgs e) { }

        public void SaveToFile(string path)
        {
            using (var tempZip = ServiceManager.Get<IManagedTempFileService>().CreateWithExtension(".zip"))
            {
                // Progress here is thrown away, so cur and max only satisfy PackToFile's
                // signature.
                int cur = 1, max = 100;

                PackToFile(tempZip, ref cur, max, new EventHandler<PelvaVio.Core.Threading.Interfaces.ProgressEventArgs>(IgnoreStatus));

                File.Copy(tempZip.Path, path, true);
            }
        }

        /// <summary>
        /// Adds 10 to cur for the summary, then each attachment's size in whole KB (integer
        /// division, so a 500-byte file adds 0), then doubles cur after saving. Starting from 0
        /// with one 200 KB file, cur becomes 10, 210, then 420.
        /// </summary>
        private void PackToFile(IManagedTempFile tempFile, ref int cur, int max,
            EventHandler<PelvaVio.Core.Threading.Interfaces.ProgressEventArgs> progressHandler)
        {
            var tempService = ServiceManager.Get<IManagedTempFileService>();

            using (var tempZip = tempService.CreateWithExtension(".zip"))
            {
                using (var zip = new ZipFile())
                {
                    using (var xmlsummary = tempService.CreateWithExtension(".xml"))
                    {
                        WriteXmlSummary(xmlsummary.Path);

                        FileUtils.AddAndRenameFile(zip, "Summary.xml", xmlsummary.Path);

                        progressHandler(this,
                            new Core.Threading.Interfaces.ProgressEventArgs(
                                new Core.Threading.Interfaces.ProgressDetail(0, max, cur += 10)));
                    }

                    foreach (var item in _attachedFiles)
                    {
                        // Files deleted since they were attached are skipped silently, as is any
                        // file that fails to add.
                        if (!File.Exists(item.Value))
                            continue;

                        try
                        {
                            FileUtils.AddAndRenameFile(zip, item.Key, item.Value);

                            progressHandler(this,
                                new Core.Threading.Interfaces.ProgressEventArgs(
                                    new Core.Threading.Interfaces.ProgressDetail(0, max,
                                        cur += (int)(new FileInfo(item.Value).Length / 1024)))
                                );
                        }
                        catch { }
                    }

                    zip.Save(tempZip.Path);
                }

                try
                {
                    progressHandler(this,
                        new Core.Threading.Interfaces.ProgressEventArgs(
                            new Core.Threading.Interfaces.ProgressDetail(0, max, cur *= 2)));
                }
                catch { }

                // Copies the finished zip byte for byte into the caller's temp file, overwriting
                // it; the inner temp zip is disposed when this block ends.
                EncryptFileContents(tempZip.Path, tempFile.Path);
            }
        }

        public void Send(EventHandler<PelvaVio.Core.Threading.Interfaces.ProgressEventArgs> progressHandler)
        {
            // Budget: 10 plus each attachment's whole-KB size, times 3. With one 200 KB file, max
            // is (10 + 200) * 3 = 630; files that can't be read add nothing.
            int cur = 0, max = 10;

            foreach (var item in _attachedFiles)
            {
                try
                {
                    max += (int)(new FileInfo(item.Value).Length / 1024);
                }
                catch { }
            }

            max *= 3;

            progressHandler(this,
                new PelvaVio.Core.Threading.Interfaces.ProgressEventArgs(
                    new PelvaVio.Core.Threading.Interfaces.ProgressDetail(0, max, cur)));

            var tempService = ServiceManager.Get<IManagedTempFileService>();

            using (var tempFile = tempService.CreateWithExtension(".zip"))
            {
                // Progress during packing is discarded, but cur is still advanced by reference; in
                // the 200 KB example it ends at 420, leaving 210 units for the upload.
                PackToFile(tempFile, ref cur, max, new EventHandler<PelvaVio.Core.Threading.Interfaces.ProgressEventArgs>(IgnoreStatus));

                try
                {
                    var url  = new Uri(System.Configuration.ConfigurationManager.AppSettings["WebServicesUrl"]);
                          // Resolved as a relative URI: if the configured base ends in a slash the
                          // path is appended, otherwise its last segment is replaced.
                          url  = new Uri(url, "./SupportRequests/default.aspx");

                    WebRequest webReq = WebRequest.Create(url);

                    HttpWebRequest httpWebReq = webReq as HttpWebRequest;

                    if (httpWebReq != null)
                        httpWebReq.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; MS Web Services Client Protocol; BelnoRen Client)";

                    FileInfo tempFileInfo = new FileInfo(tempFile.Path);

                    // First request carries no body: it announces the machine, user, MD5 and byte
                    // size of the packed file and must return an upload id.
                    webReq.Headers[HttpHeaders.PelvaVioCompId.ToString()] = ComputerId.LocalMachineId;
                    webReq.Headers[HttpHeaders.PelvaVioUser.ToString()] = this.UserEmail;
                    webReq.Headers[HttpHeaders.PelvaVioMD5.ToString()] = Hash.ComputeMD5(tempFile.Path);
                    webReq.Headers[HttpHeaders.PelvaVioZipSize.ToString()] = tempFileInfo.Length.ToString();

                    WebResponse webRes = webReq.GetResponse();

                    var error = webRes.Headers[HttpHeaders.PelvaVioException.ToString()];
                    var token = webRes.Headers[HttpHeaders.PelvaVioUploadId.ToString()];

                    // A reported error or a missing upload id aborts the upload; the response
                    // body, when present, is logged with the error first.
                    if (!string.IsNullOrEmpty(error) || string.IsNullOrEmpty(token))
                    {
                        if (webRes.ContentLength > 0)
                        {
                            using (var sr = new StreamReader(webRes.GetResponseStream()))
                                Logger.ErrorFormat("{0}\r\n{1}", error, sr.ReadToEnd());
                        }

                        throw new ApplicationException(string.Format("Request Failed, reason: {0}", error));
                    }

                    // The first response body must have a root element named "ready" before the
                    // file is sent.
                    using (var stream = webRes.GetResponseStream())
                        if (!TestXmlRoot("ready", stream))
                            throw new ApplicationException();

                    webReq = WebRequest.Create(url);

                    httpWebReq = webReq as HttpWebRequest;

                    if (httpWebReq != null)
                        httpWebReq.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; MS Web Services Client Protocol; BelnoRen Client)";

                    webReq.Headers[HttpHeaders.PelvaVioCompId.ToString()] = ComputerId.LocalMachineId;
                    webReq.Headers[HttpHeaders.PelvaVioUser.ToString()] = this.UserEmail;
                    webReq.Headers[HttpHeaders.PelvaVioMD5.ToString()] = Hash.ComputeMD5(tempFile.Path);
                    webReq.Headers[HttpHeaders.PelvaVioZipSize.ToString()] = tempFileInfo.Length.ToString();
                    // The second request repeats the identifying headers and adds the upload id
                    // from the first response, tying the POST to it.
                    webReq.Headers[HttpHeaders.PelvaVioUploadId.ToString()] = token;

                    webReq.ContentType = "application/binary";
                    webReq.ContentLength = tempFileInfo.Length;
                    webReq.Method = "POST";

                    // Progress units per 1024-byte chunk. With 210 units left and a 150 KB
                    // (153600-byte) zip, this is 210 / 150 = 1.4, so after 150 chunks the reported
                    // value reaches 420 + 210 = 630, which equals max.
                    double progresscount = (max - cur) / ((double)tempFileInfo.Length / 1024);

                    using (var stream = webReq.GetRequestStream())
                    using (var input = tempFile.OpenRead())
                    {
                        byte[] Buffer = new byte[1024];

                        int count, total = 0;

                        while ((count = input.Read(Buffer, 0, Buffer.Length)) != 0)
                        {
                            stream.Write(Buffer, 0, count);
                            // Flushing after each chunk keeps the reported progress close to the
                            // bytes actually handed to the request stream; a throwing progress
                            // handler does not stop the upload.
                            stream.Flush();
                            try
                            {
                                progressHandler(this,
                                    new PelvaVio.Core.Threading.Interfaces.ProgressEventArgs(
                                        new PelvaVio.Core.Threading.Interfaces.ProgressDetail(0, max, cur + (int)((total += 1) * progresscount))));
                            }
                            catch { }
                        }
                    }

                    webRes = webReq.GetResponse();

                    error = webRes.Headers[HttpHeaders.PelvaVioException.ToString()];

                    if (!string.IsNullOrEmpty(error))
                    {
                        if (webRes.ContentLength > 0)
                        {
                            using (var sr = new StreamReader(webRes.GetResponseStream()))
                                Logger.ErrorFormat("{0}\r\n{1}", error, sr.ReadToEnd());
                        }

                        throw new ApplicationException(string.Format("Request Failed, reason: {0}", error));
                    }

                    // The upload counts as done only when the final body's root element is
                    // "success"; any other root throws.
                    using (var stream = webRes.GetResponseStream())
                        if (!TestXmlRoot("success", stream))
                            throw new ApplicationException();
                }
                catch (Exception x)
                {
                    LogManager.GetLogger().Error(x);
                    // On any failure after packing, the packed file is kept at the failed-request
                    // location, overwriting an earlier one, and the exception is rethrown.
                    // Failures inside PackToFile itself happen before this try and skip this copy.
                    File.Copy(tempFile.Path, ClientConstants.FailedSupportRequestFile, true);
                    throw;
                }
            }
        }

        /// <summary>
        /// MoveToContent skips the declaration, whitespace, comments and processing instructions to
        /// the first element, whose local name is compared. An empty stream gives an empty name and
        /// false, and malformed XML throws. Setting XmlResolver to null stops external references
        /// from being fetched.
        /// </summary>
        private bool TestXmlRoot(string expected, Stream data)
        {
            var xmlDocument = new XmlTextReader(data);
            xmlDocument.XmlResolver = null;
            xmlDocument.MoveToContent();
            return xmlDocument.LocalName == expected;
        }

        /// <summary>
        /// Copies the source file unchanged to the destination, overwriting any existing file.
        /// </summary>
        private void EncryptFileContents(string from, string to)
        {
            File.Copy(from, to, true);
        }

        private void WriteXmlSummary(string fullPath)
        {
            using (var xw = new XmlTextWriter(fullPath, Encoding.UTF8))
            {
                xw.Formatting = Formatting.Indented;
                xw.WriteStartDocument();
                // Adds an xml-stylesheet processing instruction so the summary can be rendered
                // when opened for viewing.
                xw.WriteProcessingInstruction("xml-stylesheet", "href='http://help.example/external/bug.xsl' type='text/xsl' media='screen'");
                xw.WriteStartElement("root");

                // Each value becomes an add element with a key attribute and CDATA content; a
                // write that throws is skipped so the element is still closed and the document
                // stays well formed.
                foreach (var kv in _propertyValues)
                {
                    xw.WriteStartElement("add");

                    try
                    {
                        xw.WriteAttributeString("key", kv.Key);
                    }
                    catch {}

                    try
                    {
                        xw.WriteCData(kv.Value);
                    }
                    catch {}

                    xw.WriteEndElement();
                }

                xw.WriteEndElement();
                xw.Flush();
                xw.Close();
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Holds no resources of its own; every temp file is disposed inside the method that
        /// created it.
        /// </summary>
        public void Dispose()
        {}
        #endregion

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Handler kept only so PropertyChanged always has a subscriber; it does nothing.
        /// </summary>
        private void SupportRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
    }
}
