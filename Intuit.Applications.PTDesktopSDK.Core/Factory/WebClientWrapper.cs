/*
 * Wraps one WebClient, created per wrapper, behind IWebClient. Callers can only set the query
 * string, open a stream for an address, and dispose the client.
 */
namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
	using System.Collections.Specialized;
    using System.IO;
    using System.Net;

    public class WebClientWrapper : IWebClient {
        private WebClient _WebClient;

        public WebClientWrapper() {
            _WebClient = new WebClient();
        }

        public NameValueCollection QueryString { set { _WebClient.QueryString = value; } }

        public Stream OpenRead(string address) {
            return _WebClient.OpenRead(address);
        }

        public void Dispose() {
            _WebClient.Dispose();
        }
    }
}
