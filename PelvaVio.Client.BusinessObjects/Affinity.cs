using System;
using System.Text.RegularExpressions;
using PelvaVio;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;
using System.Xml;

namespace PelvaVio.Client.BusinessObjects
{
    public static class Affinity
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        private static IConfigurationManagerEx Config
        {
            get { return ServiceManager.Instance.Get<IConfigurationManagerEx>(); }
        }

        /// <summary>
        /// The DNS name for a default RestEndpoint Uri.
        /// </summary>
        private const string DefaultRestEndpoint = "https://rest.belnoren.example";

        /// <summary>
        /// The DNS name for a default PortalEndpoint Uri.
        /// </summary>
        private const string DefaultPortalEndpoint = "https://portal000.belnoren.example";

        /// <summary>
        /// This is the routing domain for the linux cluster
        /// </summary>
        public const string PortalRoutingDomain = "portal.belnoren.example";

        private const string AffinityGroup = "Affinity";
        private const string DesktopRestUriProperty = "desktop_rest_uri";
        private const string PortalAffinityProperty = "portal_affinity";
        private const string DesktopAffinityProperty = "desktop_affinity";
        private const string FingerXPath = "/clients/client[@id='client_windows']/finger";

        /// <summary>
        /// A valid affinity ends in the service's own domain.
        /// </summary>
        private const string DomainValidation = @"[a-z0-9_\-\.]+\.belnoren\.example$";

        /// <summary>
        /// Allows an optional https:// prefix in front of the domain.
        /// </summary>
        private const string HttpsValidation = @"(https://)?";

        /// <summary>
        /// This is for the string starting with
        /// </summary>
        private const string Carrot = "^";

        /// <summary>
        /// Parse a URI for the valid REST affinity endpoint.
        /// Valid endpoints are a domain of the service, optionally prefixed with https://.
        /// </summary>
        /// <returns>True if the endpoint is valid.</returns>
        private static bool ValidateUriEndpoint(string endpoint)
        {

            return Regex.IsMatch(endpoint, Carrot + HttpsValidation + DomainValidation, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Validate that the value is a valid domain of the service.
        /// Carrot means start at the beginning. 
        /// Do not not allow the HTTPS:// identifier.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <returns>True if the value is a full domain of the service.</returns>
        private static bool ValidateDomain(string endpoint)
        {
            // Without HttpsValidation a scheme prefix fails the match. The colon and slashes are
            // outside the allowed character class, so only a bare host name passes.
            return Regex.IsMatch(endpoint, Carrot + DomainValidation, RegexOptions.IgnoreCase);
        }

        private static string GetAffinityProperty(string name)
        {
            // A missing property comes back as null. Callers must treat null as "not set".
            var key = Config.GetSecureUserProperty(AffinityGroup, name);
            return key == null ? null : key.Value;
        }

        private static void SetAffinityProperty(string name, string value)
        {
            // An empty or missing value deletes the stored item instead of storing an empty
            // string. The lookup then reports the property as not set.
            if (string.IsNullOrEmpty(value))
            {
                Config.DeleteUserItem(name);
            }
            else
            {
                Config.SetSecureUserProperty(AffinityGroup, new PropertyItem(name, value));
            }
        }

        private static void SetAffinityAttribute(XmlNode node, string name)
        {
            var att = node.Attributes[name];
            // A missing attribute becomes null, which deletes any previously stored value for that
            // property.
            SetAffinityProperty(name, att == null ? null : att.Value);
        }

        /// <summary>
        /// An update without the finger node leaves all stored affinities untouched. Any failure is
        /// logged and swallowed, so a malformed update document never stops the caller.
        /// </summary>
        public static void SetAffinityFromUpdate(XmlDocument doc)
        {
            try
            {
                var node = doc.SelectSingleNode(FingerXPath);
                if (node != null)
                {
                    SetAffinityAttribute(node, PortalAffinityProperty);
                    SetAffinityAttribute(node, DesktopAffinityProperty);
                    SetAffinityAttribute(node, DesktopRestUriProperty);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Error in SetAffinityFromUpdate {0}", ex);
            }
        }

        /// <summary>
        /// Gets a URI from serverAffinity or the stored property, falling back to the default,
        /// and stores the result.
        /// </summary>
        private static Uri GetUri(string serverAffinity, string affinityProperty, string dfltEndPoint)
        {
            Uri ret = null;
            try
            {
                if (!string.IsNullOrEmpty(serverAffinity) && Affinity.ValidateDomain(serverAffinity))
                {
                    ret = new Uri(string.Format("https://{0}", serverAffinity));
                }

                if (ret == null)
                {
                    // If the property is not stored, val is null and EndsWith throws. The catch
                    // block then falls back to the default endpoint.
                    string val = GetAffinityProperty(affinityProperty);
                    Logger.DebugFormat("From Registry: {0} = '{1}'", affinityProperty, val);

                    // remove trailing /'s.
                    if (val.EndsWith(@"/"))
                    {
                        val = val.Substring(0, val.Length - 1);
                    }
                    if (val.EndsWith(@"/"))
                    {
                        val = val.Substring(0, val.Length - 1);
                    }

                    // validate.
                    if (!string.IsNullOrEmpty(val) && Affinity.ValidateUriEndpoint(val))
                    {
                        ret = new Uri(val.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? val : "https://" + val);
                    }
                }

                // update registry.
                ret = ret ?? new Uri(dfltEndPoint);
                // The resolved value, including a default, is always written back. Later calls
                // therefore find a stored value even when none came from an update.
                SetAffinityProperty(affinityProperty, ret.AbsoluteUri);
                Logger.DebugFormat("Final: {0} = '{1}'", affinityProperty, ret.AbsoluteUri);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Error in getting {0}: {1}", affinityProperty, ex);
                // Any failure, such as a missing property or a bad Uri, resets the stored value to
                // the default. The caller never receives null.
                SetAffinityProperty(affinityProperty, dfltEndPoint);
                ret = new Uri(dfltEndPoint);
            }
            return ret;
        }

        /// <summary>
        /// Get the REST endpoint from the stored property or the default.
        /// </summary>
        public static Uri DesktopRestUri
        {
            get { return GetUri(null, DesktopRestUriProperty, DefaultRestEndpoint); }
        }

        /// <summary>
        /// Get the Portal endpoint from the server affinity, the stored property or the default.
        /// </summary>
        public static Uri GetPortalRestUri(string serverAffinity)
        {
            return GetUri(serverAffinity, PortalAffinityProperty, DefaultPortalEndpoint);
        }
    }
}
