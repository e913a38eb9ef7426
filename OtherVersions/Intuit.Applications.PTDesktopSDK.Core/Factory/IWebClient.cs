/*
 * Disposable web client: set a query string, then open a read stream on an address.
 */
using System;
using System.Collections.Specialized;
using System.IO;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    public interface IWebClient : IDisposable
    {
        NameValueCollection QueryString { set; }

        Stream OpenRead(string address);
    }
}
