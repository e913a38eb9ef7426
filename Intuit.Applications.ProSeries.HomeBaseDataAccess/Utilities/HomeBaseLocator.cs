/*
 * Builds the full paths of one product year's HomeBase table files from the configuration it is
 * given. Each table path is built from HomeBasePath, which comes from ProductPath, which comes
 * from the static Root. Nothing is cached, so each read sees the current configuration values and
 * environment variable.
 */
namespace Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities
{
    using System;
    using System.IO;
    using Intuit.Applications.ProSeries.HomeBaseDataAccess.Interface;

    /// <summary>
    /// Where the HomeBase tables of one ProSeries product and year lie: the data folder
    /// <c>ProWin{yy}</c> (Basic: <c>ProBasic{yy}</c>) under the ProSeries root, its HomeBase tables in
    /// <c>HOMEBASE</c>. The root is the PROSERIES_ROOT environment variable, else the common
    /// application data folder's Intuit\ProSeries.
    /// </summary>
    internal class HomeBaseLocator
    {
        /// <summary>
        /// Kept as a reference, so TaxYear and TaxProduct are read again on every path request.
        /// </summary>
        private readonly IConfiguration _Configuration;

        public HomeBaseLocator(IConfiguration configuration)
        {
            _Configuration = configuration;
        }

        public static string Root
        {
            get
            {
                // The environment variable, when present, wins outright over the common
                // application data folder.
                return Environment.GetEnvironmentVariable("PROSERIES_ROOT")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Intuit", "ProSeries");
            }
        }

        public string ProductPath
        {
            get
            {
                // The year is reduced to two digits and zero-padded, e.g. 2019 gives "19" and 2005
                // gives "05".
                string yy = (((int)_Configuration.TaxYear) % 100).ToString("00");
                // Only TaxProduct.Corporate gets the ProBasic prefix, and every other product gets
                // ProWin; with year 2019 that yields Root\ProWin19 or Root\ProBasic19.
                return Path.Combine(Root, (_Configuration.TaxProduct == TaxProduct.Corporate ? "ProBasic" : "ProWin") + yy);
            }
        }

        public string HomeBasePath { get { return Path.Combine(ProductPath, "HOMEBASE"); } }

        /// <summary>
        /// Each table is a fixed file name directly inside HOMEBASE.
        /// </summary>
        public string OlacFirmInfoFullPath { get { return Path.Combine(HomeBasePath, "OLACFIRM.DBF"); } }
        public string AllDbfFullPath { get { return Path.Combine(HomeBasePath, "ALL.DBF"); } }
        public string FdiDbfFullPath { get { return Path.Combine(HomeBasePath, "FDI.DBF"); } }
        public string PtpDbfFullPath { get { return Path.Combine(HomeBasePath, "PTP.DBF"); } }
        public string CorporationDbFullPath { get { return Path.Combine(HomeBasePath, "CORP.DBF"); } }
        public string SCorporationDbFullPath { get { return Path.Combine(HomeBasePath, "SCORP.DBF"); } }
        public string FiduciaryDbFullPath { get { return Path.Combine(HomeBasePath, "FID.DBF"); } }
        public string EstateDbFullPath { get { return Path.Combine(HomeBasePath, "ESTATE.DBF"); } }
        public string GiftDbFullPath { get { return Path.Combine(HomeBasePath, "GIFT.DBF"); } }
        public string NonResidentialDbFullPath { get { return Path.Combine(HomeBasePath, "NONRES.DBF"); } }
        public string TaxExemptOrganizationDbFullPath { get { return Path.Combine(HomeBasePath, "EXEMPT.DBF"); } }
        public string OrganizerDbFullPath { get { return Path.Combine(HomeBasePath, "ORG.DBF"); } }
    }
}
