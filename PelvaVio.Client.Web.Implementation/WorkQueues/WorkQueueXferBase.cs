/*
 * Runs chunked document transfers as a direct HTTP POST when possible, falling back to the
 * original web method invocation. Enqueue checks that the command is the expected single-argument
 * invocation. While the high-speed path is enabled it wraps the invocation in an XferCommand;
 * otherwise it queues the invocation unchanged. XferCommand builds the URI from configuration,
 * sends the bytes from GetRequestBytes and turns the response into a reply with MakeResponse, both
 * supplied by subclasses. Any failure other than cancellation or thread abort disables the
 * high-speed path and runs the fallback. The path is tried again once the configured minutes have
 * passed since the last high-speed attempt.
 */
using System;
using System.Net;
using System.Threading;
using System.Xml;
using PelvaVio.Client.Common;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Web.Implementation.Commands;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.ErrorHandling;
using PelvaVio.Core.Log;
using PelvaVio.Core.Log.Implementation;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using BelnoRen.Client;

namespace PelvaVio.Client.Web.Implementation.WorkQueues
{
    internal abstract class WorkQueueXferBase<T_REQUEST, T_REPLY> : WorkQueue
    {
        // Note that this class is the basis for both upload and download work queues; it implements the downlodad functionality,
        // with customized behavior in the uploader.

        protected readonly string _serviceUrlFormat;
        /// <summary>
        /// Static fields of a generic class exist once per closed type, so upload and download
        /// queues keep separate flags, each shared by all queues of that type.
        /// </summary>
        private static bool _highSpeedAvailable = true;
        /// <summary>
        /// Time of the latest enqueue that took the high-speed path; re-enabling is measured from
        /// this time.
        /// </summary>
        private static DateTime _lastHighSpeedAttempt = DateTime.MinValue;
        /// <summary>
        /// Minutes to wait before trying high speed again; read from WebXferRetryServiceMin, or 15
        /// when that value is missing or not an integer.
        /// </summary>
        private int _retryHighSpeedMinutes;
        protected readonly ILog Logger;

        protected abstract string MethodNameExpected { get; }

        protected abstract int GetChunkIndexOfRequest(T_REQUEST request);
        protected abstract string GetChunkUidOfRequest(T_REQUEST request);
        /// <summary>
        /// Returns the request body and sets md5 to its checksum, or to null when no checksum is
        /// sent.
        /// </summary>
        protected abstract byte[] GetRequestBytes(T_REQUEST request, out string md5);
        /// <summary>
        /// Success is false only for a server error whose number marks it as user-handled, and then
        /// md5 and bytes are null.
        /// </summary>
        protected abstract T_REPLY MakeResponse(T_REQUEST request, bool success, string errorText, string responseMd5, byte[] responseBytes);

        internal WorkQueueXferBase(ConnectionManager owner, WorkQueue.Type type, int maxThreads)
            : base(owner, type, maxThreads)
        {
            this.Logger = LogManager.GetLogger(GetType());

            // Format string for the transfer URI; construction fails with ArgumentException if it
            // is missing or empty.
            _serviceUrlFormat = ServiceManager.Instance.Get<IConfigurationManager>().GetAppProperty("WebXferServiceUrl");
            if (string.IsNullOrEmpty(_serviceUrlFormat))
                throw new ArgumentException();

            string retryMinutes = ServiceManager.Instance.Get<IConfigurationManager>().GetAppProperty("WebXferRetryServiceMin");
            if (!int.TryParse(retryMinutes, out _retryHighSpeedMinutes))
                _retryHighSpeedMinutes = 15;
        }

        public override void Enqueue(IStatusComplete status, ICommandWithStatus command)
        {
            // Intercepts commands sent to this queue and if appropriate converts them for xfer servlet.

            InvalidTargetQueueException.Assert(command is WebInvocation, _queueType, typeof(WebInvocation));
            WebInvocation invocation = (WebInvocation)command;
            InvalidTargetQueueException.Assert(invocation.Name == MethodNameExpected, _queueType, MethodNameExpected);
            InvalidTargetQueueException.Assert(invocation.Args.Length == 1 && invocation.Args[0] is T_REQUEST, _queueType, typeof(T_REQUEST));

            // Ten minutes, the same as the HttpWebRequest timeouts used on the high-speed path.
            invocation.Timeout = new TimeSpan(0, 10, 0);

            // Normally call the synchronous chunk web methods.
            // But, if appropriate call to new web xfer handler to increase xfer speed.
            if ((DateTime.Now - _lastHighSpeedAttempt).TotalMinutes > _retryHighSpeedMinutes)
                _highSpeedAvailable = true;
            // Example with 15 retry minutes: a high-speed transfer enqueued at minute 0 fails. At
            // minute 10 the flag is still false and the invocation is queued unchanged. At minute
            // 16 more than 15 minutes have passed, so the flag resets and the next command tries
            // high speed again.
            if (!_highSpeedAvailable)
            {
                base.Enqueue(status, command);
            }
            else
            {
                // While the flag is false no attempt updates this time, so the retry window stays
                // anchored to the last high-speed enqueue.
                _lastHighSpeedAttempt = DateTime.Now;
                // The original invocation and its status are kept so the command can report
                // directly or hand over to the fallback.
                XferCommand xferCommand = new XferCommand(this, invocation.Status, invocation, (T_REQUEST)invocation.Args[0]);
                base.Enqueue(status, xferCommand);
            }
        }

        private sealed class XferCommand : ICommandWithStatus, IDisposable
        {
            private IWebCommandStatus _status;
            private WorkQueueXferBase<T_REQUEST, T_REPLY> _queue;
            /// <summary>
            /// The unwrapped invocation, executed with the same control if the direct transfer
            /// throws.
            /// </summary>
            private WebInvocation _fallback;
            private T_REQUEST _request;

            internal XferCommand(WorkQueueXferBase<T_REQUEST, T_REPLY> queue, IWebCommandStatus status, WebInvocation originalCommand, T_REQUEST request)
            {
                this._queue = queue;
                this._status = status;
                this._fallback = originalCommand;
                this._request = request;
            }

            public Uri TransferUri
            {
                get
                {
                    // The three format arguments are the lowercased queue type name, the chunk
                    // index and the escaped chunk Id; for example, a Download queue supplies
                    // download as the first argument.
                    return new Uri(String.Format(_queue._serviceUrlFormat,
                        _queue._queueType.ToString().ToLower(),
                        _queue.GetChunkIndexOfRequest(_request).ToString(),
                        Uri.EscapeDataString(_queue.GetChunkUidOfRequest(_request))));
                }
            }

            public void Execute(IStatusAndControl control)
            {
                // Runs the transfer with a WebRequest, falling back to the original web method if an error occurs, setting _highSpeedAvailable false.
                try
                {
                    // A reply with Success false from a user-handled server error is still
                    // reported as complete and does not trigger the fallback.
                    T_REPLY reply = this.ExecuteInternal(this._request);
                    _status.ReportComplete(new CompleteDetailWithResult(reply));
                }
                catch (ThreadAbortException e)
                {
                    _status.ReportComplete(new CompleteDetailWithResult(e));
                    throw;  // too important to restart with Invocation.
                }
                catch (OperationCanceledException e)
                {
                    // Cancellation is reported as the result; the fallback is not tried and the
                    // high-speed flag is left unchanged.
                    _status.ReportComplete(new CompleteDetailWithResult(e));
                }
                catch (Exception e)
                {
                    // Disables high speed for every queue of this closed type until the retry
                    // window passes.
                    _highSpeedAvailable = false;
                    _queue.Logger.Error(string.Format("{0} Error", _queue._queueType), e);
                    _queue.Logger.WarnFormat("{0} switched to low bandwidth due to previous error.", _queue._queueType);
                    _fallback.Execute(control);
                }
            }

            private T_REPLY ExecuteInternal(T_REQUEST request)
            {
                // Runs xfer using WebRequest.
                try
                {
                    string md5;
                    byte[] requestBytes = _queue.GetRequestBytes(this._request, out md5);
                    byte[] responseBytes;
                    // md5 goes in as the request checksum and comes back as the response checksum,
                    // or as null when the response is not binary.
                    ExecuteRequest(_queue._manager.GetCredentials(), this.TransferUri, requestBytes, ref md5, out responseBytes);
                    return _queue.MakeResponse(this._request, true, null, md5, responseBytes);
                }
                catch (UnexpectedContentException e)
                {
                    const int UserHandledException = 106; // magic number wrapping an exception to an error code
                    // Any other error number is rethrown, so Execute disables high speed and falls
                    // back.
                    if (e.ErrorNumber == UserHandledException)
                        return _queue.MakeResponse(this._request, false, e.Description, null, null);
                    throw;
                }
            }

            public void ExecuteRequest(AuthenticationToken token, Uri uri, byte[] requestBytes, ref string md5, out byte[] responseBytes)
            {
                // Call web request with bytes out, returning bytes in, throwing any errors.

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; MS Web Services Client Protocol; BelnoRen Client)";
                request.Timeout = 10 * 60 * 1000; // 10 minutes
                request.ReadWriteTimeout = 10 * 60 * 1000;

                request.Headers[HttpRequestHeader.ContentEncoding] = "application/binary";
                request.Headers["AUTH_TOKEN"] = token.Token;
                request.Headers["AUTH_USER"] = token.Username;
                request.Headers["AUTH_PASSWORD"] = token.Password;
                // A new id is generated for every request.
                request.Headers["X-SV-RequestId"] = Guid.NewGuid().ToString();
                if (request.Headers["Lock-Token"] == null)
                    request.Headers.Add("Lock-Token", LockToken.UniqueId);
                else
                    request.Headers["Lock-Token"] = LockToken.UniqueId;
                // ContentLength is set before the request stream is opened, because HttpWebRequest
                // needs it before the body is written.
                request.ContentLength = requestBytes.Length;
                // Only a non-empty body with a checksum gets a Content-Md5 header, so downloads
                // never send one.
                if (requestBytes.Length > 0 && !string.IsNullOrEmpty(md5))
                    request.Headers["Content-Md5"] = md5;
                request.Method = "POST";
                using (System.IO.Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(requestBytes, 0, requestBytes.Length);
                    requestStream.Flush();
                }

                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException e)
                {
                    // Check whether 500 error is Expected and handle properly.
                    response = e.Response as HttpWebResponse;
                    // Only a 500 response whose content type starts with application/error is
                    // translated; any other failure is rethrown unchanged.
                    if (response == null || response.StatusCode != HttpStatusCode.InternalServerError || !response.ContentType.StartsWith("application/error"))
                        throw;
                    // Defaults used when the body cannot be parsed: error number 0 and the generic
                    // unexpected-response text.
                    int id = 0;
                    string description = Resources.UnexpectedServerResponse;
                    try
                    {
                        using (System.IO.StreamReader r = new System.IO.StreamReader(response.GetResponseStream()))
                        {
                            string text = r.ReadToEnd();
                            using (XmlTextReader xml = new XmlTextReader(new System.IO.StringReader(text)))
                            {
                                // DTD processing is prohibited and no resolver is set, so the
                                // reader loads no external entities.
                                xml.DtdProcessing = DtdProcessing.Prohibit;
                                xml.XmlResolver = null;
                                // Only the first node is examined. It must be an element named
                                // error with an integer id attribute, and then its trimmed text
                                // becomes the description; otherwise the defaults stay, and a
                                // failed parse leaves id at 0.
                                if (xml.Read() && xml.Name == "error" && xml.NodeType == XmlNodeType.Element && int.TryParse(xml.GetAttribute("id"), out id))
                                    description = xml.ReadString().Trim();
                            }
                        }
                    }
                    catch { }
                    // Read and parse errors are swallowed above, so every recognised 500 ends in
                    // this exception.
                    throw new UnexpectedContentException(id, description, e);
                }

                using (response)
                {
                    // A ContentLength of -1, meaning unknown length, passes this check and then
                    // takes the null branch below.
                    InvalidDataException.Assert(response.ContentLength < 10 * 1024 * 1024); // Better not be more than 10 MB.
                    if (response.ContentLength >= 0 && response.ContentType == "application/binary")
                    {
                        // read raw bytes
                        responseBytes = new byte[response.ContentLength];
                        using (System.IO.Stream responseStream = response.GetResponseStream())
                        {
                            int totalRead = 0, read;
                            // Reads until the buffer is full or the stream ends. For example, a
                            // 1000-byte body arriving as 600 and then 400 ends with totalRead at
                            // 1000, while a stream that ends after 600 fails the check below.
                            while (responseBytes.Length > totalRead && (read = responseStream.Read(responseBytes, totalRead, responseBytes.Length - totalRead)) != 0)
                                totalRead += read;
                            UnexpectedEndOfStreamException.Assert(responseBytes.Length == totalRead, responseBytes.Length, totalRead);
                        }
                        // A response checksum is required whenever any bytes were returned.
                        md5 = response.Headers[HttpResponseHeader.ContentMd5];
                        InvalidDataException.Assert((response.ContentLength == 0 || !string.IsNullOrEmpty(md5)));
                    }
                    else
                    {
                        // A non-binary response or one of unknown length yields null bytes, which
                        // both subclasses reject on success.
                        md5 = null;
                        responseBytes = null;
                    }
                }
            }

            public override string ToString()
            {
                // Gives the same text as the original invocation.
                return _fallback.ToString();
            }

            #region IDisposable Members

            public void Dispose()
            {
                // Disposing the wrapper disposes the original invocation it holds.
                _fallback.Dispose();
            }

            #endregion
        }
    }
}
