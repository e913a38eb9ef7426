/*
 * Looks up the report panel's strings by name in this assembly's embedded resources, creating the
 * ResourceManager on first use and reusing it for later calls. Culture sets the language for every
 * lookup; left null, ResourceManager uses the current UI culture.
 */
using System.Globalization;
using System.Resources;

namespace PelvaVio.Client.QuickbookReport.UI.Panels
{
    /// <summary>
    /// The strings of the QuickBooks attachment report panel, read from Resource1.resx.
    /// </summary>
    internal static class Resource1
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                    _resourceManager = new ResourceManager("PelvaVio.Client.QuickbookReport.UI.Panels.Resource1", typeof(Resource1).Assembly);
                return _resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property calls this on every read, so a change to Culture takes effect on the next
        /// read.
        /// </summary>
        private static string Get(string name)
        {
            return ResourceManager.GetString(name, Culture);
        }

        internal static string QBReportFormHeaderText { get { return Get("QBReportFormHeaderText"); } }
        internal static string BlankListTypes { get { return Get("BlankListTypes"); } }
        internal static string BlankTransactionTypes { get { return Get("BlankTransactionTypes"); } }
        internal static string SelectQBTypesErrorMsg { get { return Get("SelectQBTypesErrorMsg"); } }
        internal static string ErrorHeader { get { return Get("ErrorHeader"); } }
        internal static string FolderNameNullError { get { return Get("FolderNameNullError"); } }
        internal static string FileNameNullError { get { return Get("FileNameNullError"); } }
        internal static string ExportToFolderError { get { return Get("ExportToFolderError"); } }
        internal static string FileAlreadyExistMsg { get { return Get("FileAlreadyExistMsg"); } }
        internal static string NoCompanyOpenError { get { return Get("NoCompanyOpenError"); } }

        /// <summary>Unable to create the file {0}.</summary>
        internal static string UnableToCreateFileError(string fileName)
        {
            // The stored text is a format pattern whose first placeholder receives the file name.
            return string.Format(Get("UnableToCreateFileError"), fileName);
        }

        /// <summary>{0} is not a valid file name.</summary>
        internal static string InvalidFileName(string fileName)
        {
            return string.Format(Get("InvalidFileName"), fileName);
        }
    }
}
