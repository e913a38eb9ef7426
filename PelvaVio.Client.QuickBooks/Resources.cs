using System.Globalization;
using System.Resources;

namespace PelvaVio.Client.QuickBooks
{
    /// <summary>
    /// The strings of the QuickBooks integration, read from Resources.resx; FormatStrings holds the
    /// column layouts of the QuickBooks attachment report.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                    _resourceManager = new ResourceManager("PelvaVio.Client.QuickBooks.Resources", typeof(Resources).Assembly);
                return _resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a localized string similar to QuickBooks/LocalDatabases/Associated.
        /// </summary>
        internal static string AssociatedPath
        {
            get { return ResourceManager.GetString("AssociatedPath", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Unable to connect to the QuickBooks toolbar.
        /// </summary>
        internal static string UnableToConnectUI
        {
            get { return ResourceManager.GetString("UnableToConnectUI", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Could not interact with QuickBooks: {0}.
        /// </summary>
        internal static string CouldNotInteractWithQuickbooks(string message)
        {
            return string.Format(ResourceManager.GetString("CouldNotInteractWithQuickbooks", Culture), message);
        }

        internal static class FormatStrings
        {
            /// <summary>One CSV row: type, name, reference, date, amount and two spare columns.</summary>
            internal static string QBReportRowHeaderFormat
            {
                get { return ResourceManager.GetString("QBReportRowHeaderFormat", Culture); }
            }

            /// <summary>The text report's data row: reference, name, date, amount.</summary>
            internal static string sectionDataFormatString
            {
                get { return ResourceManager.GetString("sectionDataFormatString", Culture); }
            }

            /// <summary>The text report's column headings, aligned with sectionDataFormatString.</summary>
            internal static string sectionHeaderFormatString
            {
                get { return ResourceManager.GetString("sectionHeaderFormatString", Culture); }
            }
        }
    }
}
