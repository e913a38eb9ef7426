// Written for this project (the BelnoRen client SDK did not come with the parts): where the vault's
// REST API is.
using System;
using PelvaVio.Core.Configuration;

namespace BelnoRen.Rest
{
    public class ServerCfgBase
    {
        /// <summary>
        /// The app setting that, when set, names the REST API's root for every configuration: a
        /// deployment whose REST API is not at the address the caller names (the vault's affinity),
        /// for instance a vault server on this machine.
        /// </summary>
        public const string RestUriSetting = "BelnoRenRestUri";

        /// <summary>The root used when neither the settings nor the caller name one.</summary>
        public const string DefaultRestUri = "https://rest.belnoren.example/";

        /// <summary>The root named by the settings, else the default.</summary>
        public ServerCfgBase()
            : this(new Uri(DefaultRestUri))
        {
        }

        /// <summary>The root named by the settings, else <paramref name="rootUri"/>.</summary>
        public ServerCfgBase(Uri rootUri)
        {
            if (rootUri == null)
                throw new ArgumentNullException("rootUri");
            string configured = ConfigManager.Instance.GetAppProperty(RestUriSetting);
            RootUri = String.IsNullOrEmpty(configured) ? rootUri : new Uri(configured);
            Timeout = TimeSpan.FromSeconds(100);
        }

        /// <summary>The REST API's root; node paths are resolved against it.</summary>
        public Uri RootUri { get; set; }

        /// <summary>How long one request may take.</summary>
        public TimeSpan Timeout { get; set; }
    }
}
