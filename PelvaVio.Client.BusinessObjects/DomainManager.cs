/*
 * Rewrites client request URIs so that hosts ending in belnoren.com carry a suffix on their first
 * label, and moves to the next suffix when a request fails. The suffixes come from a
 * comma-separated app setting. A per-user switch turns the feature on; the switch and the current
 * suffix index are stored as user properties under DomainManager and mirrored in static fields
 * after the first read. ProcessUri applies the current suffix, and RequestSubdomainSuffixRotation
 * advances the stored index, wrapping to the start of the list. Errors are logged or swallowed,
 * and the URI is then returned unchanged.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// Appends a configurable suffix to the first label of belnoren.com hosts and moves to the next
    /// suffix after connection failures, so clients can fall back to backup host names.
    /// </summary>
    public static class DomainManager
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        private static string SubdomainRegValue = "SubdomainSuffixIndex";
        private const string DomainRegKeyName = "DomainManager";
        private const string SubdomainSwitchConfig = "UseSubdomainSuffixValue";
        private const string SubdomainValuesConfig = "SubdomainSuffixValues";
        /// <summary>
        /// Guards writes of the suffix index to the store and to its in-memory mirror.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Cached string form of the switch; null or empty means it has not been read yet.
        /// </summary>
        private static string _subdomainSwitchConfig = null;
        private static bool SubdomainSwitchEnabled
        {
            get
            {
                bool useSubdomainSuffix;
                try
                {
                    // The store is read only while the mirror is empty; a missing setting is
                    // cached as False.
                    if (String.IsNullOrEmpty(_subdomainSwitchConfig))
                    {
                        _subdomainSwitchConfig = GetDomainManagerRegProperty(SubdomainSwitchConfig);
                        if (String.IsNullOrEmpty(_subdomainSwitchConfig))
                        {
                            _subdomainSwitchConfig = false.ToString();
                        }
                    }

                    // Boolean.Parse ignores case and surrounding whitespace. Any other text throws
                    // and counts as disabled, and because the bad text stays cached it is not read
                    // again.
                    useSubdomainSuffix = Boolean.Parse(_subdomainSwitchConfig);
                }
                catch (Exception)
                {
                    useSubdomainSuffix = false;
                }
                return useSubdomainSuffix;
            }
        }

        public static void SetSubdomainSwitchValue(bool value)
        {
            // The store is written first, so if that write throws the in-memory mirror keeps its
            // old value.
            SetDomainManagerRegProperty(SubdomainSwitchConfig, value.ToString());
            //update the in memory mirror
            _subdomainSwitchConfig = value.ToString();
        }

        public static bool GetSubdomainSwitchValue()
        {
            try
            {
                // Reads the store directly, bypassing the mirror used by SubdomainSwitchEnabled.
                string subdomainSwitchSetting = GetDomainManagerRegProperty(SubdomainSwitchConfig);
                if (String.IsNullOrEmpty(subdomainSwitchSetting))
                {
                    subdomainSwitchSetting = false.ToString();
                }

                return Boolean.Parse(subdomainSwitchSetting);
            }
            catch
            {
                return false;
            }
        }

        private static IConfigurationManagerEx Config
        {
            get { return ServiceManager.Instance.Get<IConfigurationManagerEx>(); }
        }

        private static List<string> _subdomainSuffixValueList = null;
        private static List<string> SubdomainSuffixValueList
        {
            get
            {
                // Read once and then kept for the life of the process, so later changes to the app
                // setting are not seen.
                if (_subdomainSuffixValueList == null)
                {
                    string subdomainSuffixStringList = null;
                    try
                    {
                        // A failed read is treated like a missing setting and gives an empty list.
                        subdomainSuffixStringList = Config.GetAppProperty(SubdomainValuesConfig);
                    }
                    catch
                    {
                    }

                    if (String.IsNullOrEmpty(subdomainSuffixStringList))
                    {
                        _subdomainSuffixValueList = new List<string>();
                    }
                    else
                    {
                        // Split on commas without trimming, so spaces and empty entries are kept;
                        // for example a,b,c gives three suffixes at indexes 0, 1 and 2.
                        _subdomainSuffixValueList = new List<string>(subdomainSuffixStringList.Split(','));
                    }
                }
                return _subdomainSuffixValueList;
            }
        }
        
        private static string GetDomainManagerRegProperty(string name)
        {
            IPropertyItem item = Config.GetUserProperty(DomainRegKeyName, name);

            return (item != null ? item.Value : null);
        }

        private static void SetDomainManagerRegProperty(string name, string value)
        {
            Config.SetUserProperty(DomainRegKeyName, new PropertyItem(name, value));
        }

        /// <summary>
        /// -1 marks the index as not yet loaded from the store.
        /// </summary>
        private static int _currentSubdomainSuffixIndex = -1;
        private static int CurrentSubdomainSuffixIndex
        {
            get
            {
                try
                {
                    if (_currentSubdomainSuffixIndex == -1)
                    {
                        var regSubdomainSuffixIndex = GetDomainManagerRegProperty(SubdomainRegValue);
                        // An empty stored value first sets 0, then Int32.Parse of that empty value
                        // throws and the catch sets 0 again; a non-numeric value also ends as 0.
                        if (String.IsNullOrEmpty(regSubdomainSuffixIndex))
                        {
                            _currentSubdomainSuffixIndex = 0;
                        }

                        _currentSubdomainSuffixIndex = Int32.Parse(regSubdomainSuffixIndex);
                    }
                }
                catch
                {
                    _currentSubdomainSuffixIndex = 0;
                }
                return _currentSubdomainSuffixIndex;
            }
            set
            {
                lock (_lock)
                {
                    var tmp = value;
                    // Persisted before the field changes, so a failed write leaves the in-memory
                    // index as it was.
                    SetDomainManagerRegProperty(SubdomainRegValue, tmp.ToString());
                    _currentSubdomainSuffixIndex = tmp;
                }
            }
        }

        private static string CurrentSubdomainSuffix
        {
            get
            {
                try
                {
                    // An index past the end of the list, or an empty list, throws here and yields
                    // null, which means no suffix is applied.
                    return SubdomainSuffixValueList[CurrentSubdomainSuffixIndex];
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        private static bool HasDomainSuffix(string subdomain, out string suffix)
        {
            bool hasDomainSuffix = false;
            suffix = null;
            foreach (var value in SubdomainSuffixValueList)
            {
                // The first list entry, in list order, that the label ends with after a hyphen
                // wins.
                if (subdomain.EndsWith(String.Format("-{0}", value)))
                {
                    suffix = value;
                    hasDomainSuffix = true;
                    break;
                }
            }
            return hasDomainSuffix;
        }

        private static Uri AddOrReplaceSubdomainSuffix(Uri uri, string subdomainSuffix)
        {
            Uri inputUri = uri;
            UriBuilder builder = new UriBuilder(inputUri);
            var originalHost = builder.Host;
            // Only the first dot-separated label is changed; the rest of the host is kept.
            List<string> addressParts = new List<string>(originalHost.Split('.'));
            string suffix = null;

            // Example: with suffix "b", host "app-a.belnoren.com" becomes "app-b.belnoren.com" and
            // "app.belnoren.com" becomes "app-b.belnoren.com".
            if (HasDomainSuffix(addressParts[0], out suffix))
            {
                //Swap the existing subdomain suffix for the new one
                addressParts[0] = addressParts[0].Substring(0, addressParts[0].Length - suffix.Length) + subdomainSuffix;
            }
            else
            {
                addressParts[0] = String.Format("{0}-{1}",
                                                addressParts[0],
                                                subdomainSuffix);
            }

            // Setting Host on the builder keeps the input's scheme, port, path and query.
            builder.Host = String.Join(".", addressParts.ToArray());            
            
            return builder.Uri;
        }

        /// <summary>
        /// Will return a URL for the subdomain if available
        /// </summary>
        private static Uri InjectSubdomainSuffixIfAvailable(Uri input)
        {
            try
            {
                // With the switch off, every URI passes through untouched.
                if (!SubdomainSwitchEnabled)
                    return input;

                //don't modify anything if the prefix isnt there since we want to stay with
                //.com and just use the configured dns
                if (!input.Host.ToLower().EndsWith("belnoren.com"))
                    return input;

                // A null suffix here covers both an empty list and an index that is out of range.
                string useDomainPrefix = CurrentSubdomainSuffix;

                //there is nothing to do, use what ever is configured by default
                if (String.IsNullOrEmpty(useDomainPrefix))
                {
                    return input;
                }

                try
                {
                    return AddOrReplaceSubdomainSuffix(input, useDomainPrefix);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return input;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return input;
            }
        }

        public static Uri ProcessUri(Uri uriToProcess)
        {
            return InjectSubdomainSuffixIfAvailable(uriToProcess);
        }

        public static void RequestSubdomainSuffixRotation(Uri failedUri)
        {
            try
            {
                Logger.InfoFormat("RequestSubdomainSuffixRotation: {0}", failedUri == null ? String.Empty : failedUri.ToString());

                //Without a uri there is no host to check, so just rotate
                if (failedUri == null)
                {
                    // Unlike the host check below, a null URI rotates on every call.
                    RequestSubdomainSuffixRotation();
                    return;
                }

                // Rotation happens only if the failed host's first label ends with a hyphen plus
                // the current suffix. A failure on a host built with an older suffix therefore
                // does not rotate again once another caller has already moved on.
                var originalHost = failedUri.Host;
                List<string> addressParts = new List<string>(originalHost.Split('.'));

                //return if the original host name doesnt match what we need to, to rotate
                if (!addressParts[0].EndsWith(String.Format("-{0}", CurrentSubdomainSuffix)))
                    return;

                //call the real method to rotate data
                RequestSubdomainSuffixRotation();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public static void RequestSubdomainSuffixRotation()
        {
            try
            {
                if (!SubdomainSwitchEnabled)
                    return;

                // With no suffixes there is nothing to rotate to.
                if (SubdomainSuffixValueList.Count == 0)
                    return;

                int currentIndex = CurrentSubdomainSuffixIndex;

                // Wraps round: with three suffixes, index 2 goes to 0 and index 0 goes to 1.
                if (currentIndex + 1 >= SubdomainSuffixValueList.Count)
                {
                    currentIndex = 0;
                }
                else
                {
                    currentIndex++;
                }

                // The setter persists the new index, so a later process starts from it.
                CurrentSubdomainSuffixIndex = currentIndex;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
