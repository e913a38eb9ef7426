using System;
using System.Configuration;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Intuit.Interfaces;
using PelvaVio.Core;
using PTProductType = global::Intuit.Applications.PTDesktopSDK.PTProductType;

namespace PelvaVio.Client.Lacerte.Implementation
{
    /// <summary>
    /// The importer type of one tax program and year. Its name is the product's name in lower case
    /// (the print metadata names its source application so, e.g. "Lacerte2016"), and the
    /// extension is switched on the first time an account with the Lacerte/ProSeries integration
    /// exists, unless the user chose otherwise. The SDK's licence key is the application setting
    /// PTDesktopLicenseKey.
    /// </summary>
    public abstract class PTDesktopTypes : IClientImporterTypes
    {
        private const string AppId = "BelnoRen";

        private readonly PTProductType _product;

        protected PTDesktopTypes(PTProductType product, string domain, string displayName)
        {
            _product = product;
            // E.g. Lacerte2016 gives "lacerte2016". This is also the key of the extension-enabled
            // option.
            Name = product.ToString().ToLowerInvariant();
            Domain = domain;
            DisplayName = displayName;
        }

        public bool IsActive(bool hasValidTarget)
        {
            var options = OptionsConfig.Fetch();
            // Switches on only while the option is NotSet, so a user's explicit choice is never
            // overridden. Once saved as Enabled, it stays so.
            if (hasValidTarget && options.GetExtensionEnabled(Name) == ExtensionEnabled.NotSet
                && ServiceManager.Get<ILacerteProseriesTypes>().HasValidTargets)
            {
                options.SetExtensionEnabled(Name, ExtensionEnabled.Enabled);
                options.ApplyEdit();
                options.Save();
            }
            // When hasValidTarget is false, the stored option is returned unchanged.
            return options.GetExtensionEnabled(Name) == ExtensionEnabled.Enabled;
        }

        public string Name { get; private set; }

        public string Domain { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// The year of the product's name, e.g. "2016" for Lacerte2016.
        /// </summary>
        protected string TaxYear
        {
            get
            {
                string name = _product.ToString();
                // Takes the last four characters of the product name, e.g. "ProSeries2017" gives
                // "2017". A name shorter than four characters throws.
                return name.Substring(name.Length - 4);
            }
        }

        public IClientImporter Create()
        {
            // AppId is passed for both application arguments. A missing licence setting passes
            // null.
            var sdk = new PTSDK(_product, AppId, AppId, ConfigurationManager.AppSettings["PTDesktopLicenseKey"]);
            return new PTDesktopTaxApp(this, sdk, TaxYear);
        }

        public bool CreateFirmAlias { get { return true; } }

        public bool PromptForFile { get { return false; } }

        public bool SupportsFilePickup { get { return true; } }

        public bool RequiresDataFile { get { return false; } }

        public string DataFile
        {
            get { return null; }
            // No data file applies (RequiresDataFile is false), so assigning one throws.
            set { throw new NotSupportedException(); }
        }

        public bool RequiresDataFolder { get { return false; } }

        public string DataFolder
        {
            get { return null; }
            // No data folder applies (RequiresDataFolder is false), so assigning one throws.
            set { throw new NotSupportedException(); }
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary>
    /// Each program and year is a subclass pairing an SDK product with its domain and display name.
    /// </summary>
    [ClientImportTarget(ServiceLocation.All)]
    public class Lacerte2016Types : PTDesktopTypes
    {
        public Lacerte2016Types() : base(PTProductType.Lacerte2016, "lacerte.intuit.com", "Lacerte 2016") { }
    }

    [ClientImportTarget(ServiceLocation.All)]
    public class Lacerte2017Types : PTDesktopTypes
    {
        public Lacerte2017Types() : base(PTProductType.Lacerte2017, "lacerte.intuit.com", "Lacerte 2017") { }
    }

    [ClientImportTarget(ServiceLocation.All)]
    public class ProSeries2016Types : PTDesktopTypes
    {
        public ProSeries2016Types() : base(PTProductType.ProSeries2016, "proseries.intuit.com", "ProSeries 2016") { }
    }

    [ClientImportTarget(ServiceLocation.All)]
    public class ProSeries2017Types : PTDesktopTypes
    {
        public ProSeries2017Types() : base(PTProductType.ProSeries2017, "proseries.intuit.com", "ProSeries 2017") { }
    }
}
