/*
 * Interface for a disposable web client that takes query parameters and opens a readable response
 * stream for an address.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Specialized;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    public interface IWebClient: IDisposable
    {
        NameValueCollection QueryString { set; }
        Stream OpenRead(string address);
    }
}
