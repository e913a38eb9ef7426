/*
 * Links a QuickBooks company file to an application ID kept in the company's private data. The
 * constructor rejects an empty appName, then opens a QuickBooks session through the data layer
 * registered with ServiceManager. It reads the company record and file name and caches an ID and a
 * title, which the properties return. WriteAssociation stores an ID in a separate session. Each
 * operation opens and disposes its own connection.
 */
using System;
using System.IO;
using PelvaVio.Client.SDK;
using PelvaVio.Client.SDK.QuickBooks;
using System.Runtime.InteropServices;
using PelvaVio.Client.QuickBooks.Interfaces;

namespace PelvaVio.Client.SDK.QuickBooks
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class BelnoRenQBDataAccess : Interop.PelvaVio.Client.SDK.Utils.IBelnoRenQBDataAccess
    {

        #region constants

        /// <summary>
        /// Owner ID under which the association entry is both written and looked up, so reads see
        /// only entries this class writes.
        /// </summary>
        private const string _belnoRenOwnerId = "{DA845F2E-652D-4909-B164-96529648D9BF}";
        private const string QBApplicationType = "QuickBooks";

        #endregion

        #region Fields

        private string _companyFilePath;
        private string _appcontextId;
        private string _appcontextName;
        private bool _launchQuickBooks;
        private string _appName;

        #endregion

        #region Constructors

        internal BelnoRenQBDataAccess(string companyFilePath, string appName)
            : this(companyFilePath, appName, false)
        { }

        /// <summary>
        /// Create an instance of BelnoRenQBDataAccess
        /// </summary>
        /// <param name="companyFilePath">provide the company file location as provided by quickbooks</param>
        /// <param name="launchQuickBooks">benign if QuickBooks is running,if QuickBooks is not running this defines if a new instance of QuickBooks will be launched</param>
        /// <exception cref="ArgumentNullException">Thrown when appName is null or empty</exception>
        internal BelnoRenQBDataAccess(string companyFilePath, string appName, bool launchQuickBooks)
        {
            _companyFilePath = companyFilePath;
            _appName = appName;
            _launchQuickBooks = launchQuickBooks;

            // The fields are set first, but the check runs before any QuickBooks connection is
            // opened, so an empty name fails without contacting QuickBooks.
            if (string.IsNullOrEmpty(_appName))
            {
                throw new ArgumentNullException("appName");
            }
            // Values are read once here; later property reads do not query QuickBooks again.
            GetCompanyInfo(out this._appcontextId, out this._appcontextName);
        }

        private void GetCompanyInfo(out string appContextId, out string appContextName)
        {
            appContextName = null;
            appContextId = null;
            Interop.QBFC7.ICompanyRet companyret = null;
			
            using (var qbAccess = CreateQBDataAccess(_companyFilePath, this._appName, this._launchQuickBooks))
            {
                companyret = qbAccess.GetCompany(_belnoRenOwnerId);
                // The title is the company file name without its extension, so a file named
                // Books.qbw gives Books.
                appContextName =
                    System.IO.Path.GetFileNameWithoutExtension(qbAccess.GetCompanyFileName());
            }
			
            // attempt to get the name & ID
            if (companyret == null || companyret.DataExtRetList == null)
            {
                appContextName = null;
                return;
            }
			
            for (int idx = 0; idx < companyret.DataExtRetList.Count; idx++)
            {
                var private_data = companyret.DataExtRetList.GetAt(idx);
                // Parsing both sides as Guid makes the match ignore letter case and brace
                // formatting; an owner ID that is not a valid GUID string throws.
                Guid ownerId = new Guid(private_data.OwnerID.GetValue());

                if (ownerId.Equals(new Guid(_belnoRenOwnerId)))
                {
                    // If several matching AppContext entries exist, the last one in the list wins.
                    if (private_data.DataExtName.GetValue() == "AppContext")
                    {
                        appContextId = private_data.DataExtValue.GetValue();
                    }
                }
            }
            // A title is reported only when an association ID was found, so ApplicationId and
            // Title are both set or both null.
            if (appContextId == null)
            {
                appContextName = null;
            }
        }

        private IQBDataAccess CreateQBDataAccess(string companyFilePath, string appName, bool launchQuickBooks)
        {
            QBVersion qbVersion = null;
            // When launchQuickBooks is true, the connection type lets QuickBooks be started with
            // its UI if it is not already running.
            return ServiceManager.Instance
                .Get<IQBDataLayer>()
                .Create(companyFilePath, appName,
                      launchQuickBooks ? Interop.QBFC7.ENConnectionType.ctLocalQBDLaunchUI : Interop.QBFC7.ENConnectionType.ctLocalQBD,
                      ref qbVersion);
        }

        #endregion

        #region Implementation of IBelnoRenQBDataAccess

        public string ApplicationId
        {
            get { return _appcontextId; }
        }

        public string ApplicationType
        {
            get { return QBApplicationType; }
        }

        public string Title
        {
            get { return _appcontextName; }
        }

        /// <summary>
        /// The cached ApplicationId and Title are not updated here; a new instance is needed to
        /// read back the stored value.
        /// </summary>
        public void WriteAssociation(string applicationId)
        {
            using (var qbAccess = CreateQBDataAccess(_companyFilePath, this._appName, this._launchQuickBooks))
            {
                qbAccess.AddPrivateDataToCompany(_belnoRenOwnerId, "AppContext", applicationId);
            }
        }

        #endregion
    }

}
