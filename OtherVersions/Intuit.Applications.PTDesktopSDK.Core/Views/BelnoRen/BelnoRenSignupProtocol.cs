/*
 * Talks to the remote signup service in two steps around the dialog's shared query collection.
 * OnViewSignup runs on the dialog's worker thread and requests the track-code page with the
 * collection as query string; when the XML reply holds a code element, it adds that element's text
 * as tracking. OnClickSignupLink later builds the signup address from the same collection and
 * starts it, showing the address in a message box if that fails. A mutex guards the collection
 * between the two threads, and the web client, process and message box are created on first use
 * unless assigned.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Intuit.Applications.PTDesktopSDK.Core.Factory;
using NLog;

namespace Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen
{
    public class BelnoRenSignupProtocol : IDisposable
    {
        private static NLog.Logger _Logger = LogManager.GetCurrentClassLogger();

        #region fields
        /// <summary>
        /// Must be set before OnViewSignup or SignupUrl runs; the dialog assigns its own
        /// collection.
        /// </summary>
        internal NameValueCollection QueryStringCollection { get; set; }

        private IWebClient _WebClient;
        /// <summary>
        /// Lazily created unless assigned; Process and MessageBox follow the same pattern.
        /// </summary>
        internal IWebClient WebClient
        {
            get
            {

                if (_WebClient == null)
                {
                    _WebClient = new WebClientWrapper();
                }

                return _WebClient;
            }
            set { _WebClient = value; }
        }

        private IProcess _Process;
        internal IProcess Process
        {
            get
            {
                if (_Process == null)
                {
                    _Process = new ProcessWrapper();
                }

                return _Process;
            }
            set { _Process = value; }
        }

        private IMessageBox _MessageBox;
        internal IMessageBox MessageBox
        {
            get
            {
                if (_MessageBox == null)
                {
                    _MessageBox = new MessageBoxWrapper();
                }

                return _MessageBox;
            }
            set { _MessageBox = value; }
        }

        /// <summary>
        /// Guards the tracking Add against the query read in SignupUrl; each use releases it in
        /// finally on the thread that acquired it, as a Mutex requires.
        /// </summary>
        private readonly Mutex _AccessQueryStringCollection = new Mutex();
        #endregion

        #region methods
        public void OnViewSignup()
        {
            string trackCodeUrl = TrackCodeUrl;
            WebClient.QueryString = QueryStringCollection;
            try
            {
                using (Stream s = WebClient.OpenRead(trackCodeUrl))
                {
                    try
                    {
                        var doc = XElement.Load(s);
                        var element = doc.Descendants("code");
                        if (element != null && element.Count() > 0)
                        {
                            _AccessQueryStringCollection.WaitOne();
                            try
                            {
                                QueryStringCollection.Add("tracking", element.First().Value);
                            }
                            finally
                            {
                                _AccessQueryStringCollection.ReleaseMutex();
                            }
                        }
                        else
                        {
                            // A well-formed reply without a code element is logged as an error
                            // along with whatever text the stream still yields.
                            using (StreamReader r = new StreamReader(s))
                            {
                                var message = r.ReadToEnd();
                                _Logger.Error("BelnoRen had returned an invalid response: \r\n" + message);
                            }
                        }
                    }
                    catch (Exception e1)
                    {
                        _Logger.Info("BelnoRen had returned an invalid response. The exception will be swallowed.", e1);
                    }
                }
            }
            catch (Exception e2)
            {
                // Failures opening the address are logged and swallowed too, so the thread ends
                // quietly and the collection simply lacks tracking.
                _Logger.Info("BelnoRen had thrown an exception. The exception will be swallowed.", e2);
            }
        }

        /// <summary>
        /// Builds the BelnoRenUrl host with the path secure/gettrackcode.aspx. The web client
        /// attaches the query.
        /// </summary>
        private string TrackCodeUrl
        {
            get
            {
                var uriBuilder = new UriBuilder(SDKConstants.BelnoRenUrl);
                uriBuilder.Path = "secure/gettrackcode.aspx";
                return uriBuilder.ToString();
            }
        }

        /// <summary>
        /// Rebuilt on every read from the collection's current contents. For example, customerid 42
        /// followed by orgname A&amp;B Co gives the query customerid=42&amp;orgname=A%26B%20Co.
        /// </summary>
        private string SignupUrl
        {
            get
            {
                var uriBuilder = new UriBuilder(SDKConstants.BelnoRenUrl);
                uriBuilder.Path = "secure/signup.aspx";
                _AccessQueryStringCollection.WaitOne();
                try
                {
                    uriBuilder.Query = ConstructQueryString(QueryStringCollection);
                }
                finally
                {
                    _AccessQueryStringCollection.ReleaseMutex();
                }
                return uriBuilder.ToString();
            }
        }

        public void OnClickSignupLink()
        {
            try
            {
                Process.Start(SignupUrl);
            }
            catch (Exception exception)
            {
                _Logger.ErrorException("Failed to launch browser!", exception);
                
                // SignupUrl is rebuilt here, and the shown text drops its query part when one is
                // present, so the collected details stay out of the message.
                Uri offendingEscapedUri = new Uri(SignupUrl);
                MessageBox.Show("We are unable to automaticly launch the BelnoRen setup page using your default browser. Please manually enter this URL in your favorite browser to launch the setup page: " + (String.IsNullOrEmpty(offendingEscapedUri.Query) ? offendingEscapedUri.OriginalString : offendingEscapedUri.OriginalString.Replace(offendingEscapedUri.Query, String.Empty)), "Lacerte Tax");
            }
        }

        /// <summary>
        /// Keys come out in insertion order and only values are escaped. A key with a null combined
        /// value is skipped, and a repeated key yields one comma-joined value, so a=1 and a=2 give
        /// a=1%2C2. An empty collection gives an empty string.
        /// </summary>
        public static string ConstructQueryString(NameValueCollection parameters)
        {
            List<string> items = new List<string>();

            foreach (string name in parameters)
                if (parameters[name] != null)
                    items.Add(name + "=" + Uri.EscapeDataString(parameters[name]));

            return String.Join("&", items.ToArray());
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Goes through the WebClient getter, so a protocol that never fetched creates a wrapper
        /// just to dispose it. The mutex is disposed too, so the protocol can't be used afterwards.
        /// </summary>
        public void Dispose()
        {
            WebClient.Dispose();
            _AccessQueryStringCollection.Dispose();
        }

        #endregion
    }
}
