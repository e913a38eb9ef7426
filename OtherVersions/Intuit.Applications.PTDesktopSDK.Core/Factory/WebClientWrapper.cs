/*
 * Default IWebClient backed by one System.Net.WebClient created in the constructor; QueryString,
 * OpenRead and Dispose forward to it, so a query set before OpenRead is appended to the requested
 * address.
 */
using System.Collections.Specialized;
using System.Net;
using System.IO;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    public class WebClientWrapper : IWebClient
    {
        private WebClient _WebClient;

        public WebClientWrapper()
        {
            _WebClient = new WebClient();
        }

        #region IWebClient Members

        public NameValueCollection QueryString
        {
            set { _WebClient.QueryString = value; }
        }

        public Stream OpenRead(string address)
        {
            return _WebClient.OpenRead(address);
        }

        public void Dispose()
        {
            _WebClient.Dispose();
        }

        #endregion
    }
}
