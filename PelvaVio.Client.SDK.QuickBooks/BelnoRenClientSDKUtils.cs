using System;
using System.Runtime.InteropServices;
using Interop.PelvaVio.Client.SDK.Utils;
using PelvaVio.Client.SDK.Implementation.ObjectModel;

namespace PelvaVio.Client.SDK.QuickBooks
{
    /// <summary>
    /// COM callable wrapper for SDK utility methods
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class BelnoRenClientSDKUtils : ComInstanceBase, IBelnoRenClientUtils, IDisposable
    {
        /// <summary>
        /// Holds no resources; each data access object opens and closes its own connections.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Create an instance of BelnoRenQBDataAccess
        /// </summary>
        /// <param name="companyFilePath">provide the company file location as provided by quickbooks</param>
        /// <param name="appName">App Name as its identified in QuickBooks</param>
        /// <returns>instance of QB data access</returns>
        /// <exception cref="ArgumentNullException">Thrown when appName is null or empty</exception>
        public IBelnoRenQBDataAccess CreateQBDataAccess(string companyFilePath, string appName)
        {
            // Never launches the accounting program; it must already be running for the connection
            // to succeed.
            return new BelnoRenQBDataAccess(companyFilePath, appName, false);
        }

        public IBelnoRenQBDataAccess CreateQBDataAccessEx(string companyFilePath, string appName, bool launchQuickBooks)
        {
            // With launchQuickBooks true, the accounting program is started if it is not running;
            // when it is running the flag has no effect.
            return new BelnoRenQBDataAccess(companyFilePath, appName, launchQuickBooks);
        }
    }
}
