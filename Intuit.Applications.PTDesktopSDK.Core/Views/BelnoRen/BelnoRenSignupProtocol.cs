/*
 * Fetches a tracking code and opens a signup page. OnViewSignup runs on the dialog's worker
 * thread: it requests the tracking-code address with the shared query collection and parses the
 * XML reply. If the reply has a code element, it appends the first one's value under tracking
 * while holding a mutex. OnClickSignupLink runs from the UI thread. It opens either a URL built
 * from a caller-supplied query or SignupUrl, which is built from the whole collection under the
 * same mutex. If the launch fails, it shows that address without its query. The web client,
 * process starter and message box sit behind interfaces with lazily created default wrappers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using Intuit.Applications.PTDesktopSDK.Core.Interface;
using Intuit.Applications.PTDesktopSDK.Core.Factory;
using System.IO;
using NLog;
using System.Net;
using System.Xml.Linq;
using System.Collections.Specialized;
using System.Threading;

namespace Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen
{
    public class BelnoRenSignupProtocol: IDisposable
    {
        /// <summary>
        /// Logger for this class.
        /// </summary>
        private static Logger _Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Null until first read. The getters below create the default wrappers, and the internal
        /// setters let a caller supply replacements before that.
        /// </summary>
        private IWebClient _WebClient;
        private IProcess _Process;
        private IMessageBox _MessageBox;

        /// <summary>
        /// The dialog sets this to its own parameter collection. It is read when starting the
        /// tracking request and when building SignupUrl.
        /// </summary>
        internal NameValueCollection QueryStringCollection
        {
            get;
            set;
        }

        internal IWebClient WebClient
        {
            get
            {
                if (this._WebClient == null)
                {
                    this._WebClient = new WebClientWrapper();
                }
                return this._WebClient;
            }
            set
            {
                this._WebClient = value;
            }
        }
        internal IProcess Process
        {
            get
            {
                if (this._Process == null)
                {
                    this._Process = new ProcessWrapper();
                }
                return this._Process;
            }
            set
            {
                this._Process = value;
            }
        }
        internal IMessageBox MessageBox
        {
            get
            {
                if (this._MessageBox == null)
                {
                    this._MessageBox = new MessageBoxWrapper();
                }
                return this._MessageBox;
            }
            set
            {
                this._MessageBox = value;
            }
        }

        /// <summary>
        /// Active thread must lock on this object before modifying
        /// the value of QueryInformationCollection
        /// </summary>
        private readonly Mutex _AccessQueryStringCollection;

        public BelnoRenSignupProtocol()
        {
            // An unnamed Mutex local to this instance. Mutex ownership is per thread, so each
            // WaitOne is paired with ReleaseMutex in a finally on the same thread.
            this._AccessQueryStringCollection = new Mutex();
        }

        /// <summary>
        /// This methods blocking 
        /// </summary>
        public void OnViewSignup()
        {
            string url = TrackCodeUrl;
            this.WebClient.QueryString = this.QueryStringCollection;
            try
            {
                using (Stream stream = this.WebClient.OpenRead(url))
                {
                    try
                    {
                        // XElement.Load consumes the stream. Descendants matches code elements at
                        // any depth that have no namespace; for example,
                        // <r><x><code>ABC</code></x></r> gives tracking ABC. It returns an empty
                        // sequence, never null.
                        XElement rootElement = XElement.Load(stream);
                        IEnumerable<XElement> lstTrackingCodeElements =
                            rootElement.Descendants("code");
                        if ((lstTrackingCodeElements != null) &&
                            (lstTrackingCodeElements.Count() > 0))
                        {
                            // Locks before adding because the UI thread may be reading the
                            // collection in SignupUrl at the same moment. Add appends, so a second
                            // successful run would give tracking two comma-joined values.
                            this._AccessQueryStringCollection.WaitOne();
                            try
                            {
                                this.QueryStringCollection.Add("tracking",
                                    lstTrackingCodeElements.First().Value);
                            }
                            finally
                            {
                                this._AccessQueryStringCollection.ReleaseMutex();
                            }
                        }
                        else
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                String contents = reader.ReadToEnd();
                                _Logger.Error("BelnoRen had returned an invalid response: \r\n"+contents);
                            }
                        }
                    }
                    catch (Exception e) 
                    {
                        // A body that is not XML makes XElement.Load throw and lands here, with
                        // the collection unchanged.
                        _Logger.Info("BelnoRen had returned an invalid response. The exception will be swallowed.", e);
                        //Ignored.
                        //This method should not assume any know of the
                        //underlying system/wiring because it does not
                        //have the context to appropriately handle get
                        //the desired information
                        //Worst case the method results in tracking not
                        //getting added to the query string and the 
                        //product must continue to work assuming 
                        //tracking code is empty string 
                    }
                }
            }
            catch(Exception e ) 
            {
                // Catches failures from OpenRead, such as network errors, which leaves no tracking
                // entry.
                _Logger.Info("BelnoRen had thrown an exception. The exception will be swallowed.", e);
                //Ignored. Worst case the method results in tracking not
                //getting added to the query string and the product must
                //continue to work assuming tracking code is empty string 
                
            }
        }

        //example of a tracking code request.
        private string TrackCodeUrl
        {
            get
            {
                // Built fresh on each read from a fixed host and path, with no query; the
                // parameters go to the web client separately.
                var uriBuilder = new UriBuilder("https://my.belnoren.com");
                uriBuilder.Path = "secure/gettrackcode.aspx";
                return uriBuilder.ToString();
            }
        }

        private string SignupUrl
        {
            get
            {
                var trialNowUrlBuilder = new UriBuilder("https://my.belnoren.com");
                trialNowUrlBuilder.Path = "secure/signup.aspx";
                // Holds the mutex while reading the collection, so a tracking entry added at the
                // same time is either fully included or absent. For example, appsource X and
                // customerid 12 give the query appsource=X&customerid=12.
                _AccessQueryStringCollection.WaitOne();
                try
                {
                    trialNowUrlBuilder.Query = ConstructQueryString(this.QueryStringCollection);
                }
                finally
                {
                    _AccessQueryStringCollection.ReleaseMutex();
                }
                return trialNowUrlBuilder.ToString();
            }
        }

        /// <summary>
        /// A null or empty queryParams opens SignupUrl, built from the whole collection. Otherwise
        /// the caller's query, which the dialog has already escaped, goes unchanged onto the
        /// app-source signup path. Either URL is passed to IProcess.Start.
        /// </summary>
        public void OnClickSignupLink(string queryParams)
        {
            try
            {
                if (String.IsNullOrEmpty(queryParams))
                {
                    this.Process.Start(this.SignupUrl);
                }
                else 
                {
                    UriBuilder signUpUrlBuilder = new UriBuilder("https://my.belnoren.com");
                    signUpUrlBuilder.Path = "secure/signup/SignUpAppSource.aspx";
                    signUpUrlBuilder.Query = queryParams;
                    this.Process.Start(signUpUrlBuilder.ToString());
                    
                }
            }
            catch (Exception exception)
            {
                // On any launch failure, logs and then rebuilds SignupUrl, taking the mutex again,
                // and strips its query by string replacement. For example, signup.aspx?email=x
                // becomes signup.aspx. The message always shows the signup.aspx address, even when
                // the app-source launch failed, and the MessageBox call itself sits outside any
                // try.
                _Logger.ErrorException("Failed to launch browser!", exception);
                Uri theUri = new Uri(this.SignupUrl);
                this.MessageBox.Show("We are unable to automaticly launch the BelnoRen setup page " +
                    "using your default browser. Please manually enter this URL in your favorite " +
                    "browser to launch the setup page: " + (String.IsNullOrEmpty(theUri.Query) ? theUri.OriginalString : theUri.OriginalString.Replace(theUri.Query,string.Empty)),
                    "Lacerte Tax");
            }
            

        }

        /// <summary>
        /// Joins each key whose value is not null as name=escaped value, separated by &amp;; an
        /// empty collection gives an empty string. Keys added twice come back comma-joined from the
        /// indexer, so email a and b becomes email=a%2Cb. Key names are not escaped.
        /// </summary>
        public static String ConstructQueryString(NameValueCollection parameters)
        {
            List<string> items = new List<String>();

            foreach (String name in parameters)
            {
                if (parameters[name] != null)
                {
                    items.Add(String.Concat(name, "=", System.Uri.EscapeDataString(parameters[name])));
                }
            }

            return String.Join("&", items.ToArray());
        }

        /// <summary>
        /// Reading WebClient creates a default wrapper if none existed, only to dispose it. Once
        /// the mutex is disposed, reading SignupUrl throws ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            this.WebClient.Dispose();
            this._AccessQueryStringCollection.Dispose();
        }
    }
}
