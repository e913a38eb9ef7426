/*
 * Opens web addresses in the system's default handler. Only http and https are accepted, and every
 * failure is logged instead of thrown. The string overload parses an absolute Uri and passes it to
 * the Uri overload. For https hosts that contain a fixed domain fragment, the Uri overload appends
 * a clientuid query parameter taken from the user's secure "LastLogon" configuration property,
 * then starts the address with Process.Start.
 */
using System;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.Common.Implementation
{
    [ServiceImplementation(ServiceLocation.Public, ServiceConfiguration.Both, typeof (IClientBrowser))]
    internal class ClientBrowser : IClientBrowser
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        #region IClientBrowser Members

        /// <summary>
        /// A relative, malformed or null string fails in the Uri constructor and is only logged, so
        /// the caller gets no sign that nothing was opened.
        /// </summary>
        void IClientBrowser.Launch(string uri)
        {
            try
            {
                ((IClientBrowser) this).Launch(new Uri(uri, UriKind.Absolute));
            }
            catch (Exception err)
            {
                Logger.Warn(err);
            }
        }

        /// <summary>
        /// Returns an empty string when the property is missing, its value is null or the lookup
        /// throws. The launch then goes ahead with "clientuid=" and no value.
        /// </summary>
        private string ClientUid
        {
            get
            {
                try
                {
                    IConfigurationManager mgr = ServiceManager.Get<IConfigurationManager>();
                    IPropertyItem item = mgr.GetSecureUserProperty("LastLogon", "userid");
                    if (item != null && item.Value != null)
                        return item.Value;
                }
                catch (Exception err)
                {
                    Logger.Warn(err);
                }
                return string.Empty;
            }
        }

        void IClientBrowser.Launch(Uri uri)
        {
            try
            {
                // The UriFormatException thrown here is caught below, so schemes such as file or
                // mailto are logged and never reach Process.Start.
                if (!StringComparer.OrdinalIgnoreCase.Equals(uri.Scheme, "http")
                    && !StringComparer.OrdinalIgnoreCase.Equals(uri.Scheme, "https"))
                    throw new UriFormatException();

                if (StringComparer.OrdinalIgnoreCase.Equals(uri.Scheme, "https")
                    && uri.Host.IndexOf(".belnoren.com", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    var builder = new UriBuilder(uri);
                    // UriBuilder.Query returns the query with its leading '?', and the setter adds
                    // one again, so Substring(1) drops it to avoid "??". For example, "?a=1"
                    // becomes "a=1&clientuid=x".
                    if (!string.IsNullOrEmpty(builder.Query))
                        builder.Query = builder.Query.Substring(1) + "&clientuid=" + Uri.EscapeDataString(ClientUid);
                    else
                        builder.Query = "clientuid=" + Uri.EscapeDataString(ClientUid);

                    uri = builder.Uri;
                }

                Logger.DebugFormat("Opening URL: {0}", uri);
                System.Diagnostics.Process.Start(uri.AbsoluteUri);
            }
            catch (Exception err)
            {
                Logger.Warn(err);
            }
        }

        #endregion
    }
}
