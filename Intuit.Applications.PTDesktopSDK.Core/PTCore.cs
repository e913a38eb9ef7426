/*
 * Exposes a COM-visible entry point that passes each interface call to a helper. Encryption and
 * decryption go to PEncryptionManager. Print requests go to PrintRequestMgr once the file is
 * confirmed to exist. Integration lookups go to AppInfoController, and the results are wrapped in
 * PTIntegrationInfos. Sign-up uses a form from the object factory. The constructor sets up logging
 * before anything else, so later calls log through the shared static logger.
 */
using System;
using System.Runtime.InteropServices;

using Intuit.Applications.PTDesktopSDK.Core.Factory;
using Intuit.Applications.PTDesktopSDK.Core.Interface;
using Intuit.Applications.PTDesktopSDK.Core.IntegrationCache;
using Intuit.Applications.PTDesktopSDK.Core.Log;
using Intuit.Applications.PTDesktopSDK.Core.Settings;

using NLog;

namespace Intuit.Applications.PTDesktopSDK.Core
    {
    [Guid("28596508-E10D-4257-AE8C-F6911607706A")]
    [ComVisible(true)]
    public class PTCore : IPTCore
        {
        #region ObjectCreation

        /// <summary>
        /// Backing field for ObjectFactory; it stays null until the property is first read or
        /// explicitly assigned.
        /// </summary>
        IFactory _ObjectFactory;

        /// <summary>
        /// Creates the default ObjectFactory on first read. Assigning another IFactory before that
        /// read makes ThirdPartySignUp take its form from that factory instead.
        /// </summary>
        internal IFactory ObjectFactory
            {
            get
                {
                if (_ObjectFactory == null)
                    {
                    _ObjectFactory = new ObjectFactory();
                    }

                return _ObjectFactory;
                }

            set
                {
                _ObjectFactory = value;
                }
            }

        #endregion

        private static Logger _Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Reads PTDEBUG as a boolean and passes it to LogConfiguration. Any failure is logged and
        /// rethrown, so the PTCore constructor fails too.
        /// </summary>
        private static void InitLogging()
            {
            try
                {
                bool isDebug = false;
                // TryParse leaves isDebug false when the variable is unset or is not "true" or
                // "false" (case-insensitive); for example, "1" gives false.
                bool.TryParse(Environment.GetEnvironmentVariable("PTDEBUG"), out isDebug);

                LogConfiguration lc = new LogConfiguration();
                lc.InitializeConfig(isDebug);
                }
            catch (Exception exception)
                {
                _Logger.ErrorException("A problem occurred initializing configuration.", exception);
                throw;
                }
            }

        public PTCore()
            {
            InitLogging();
            }

        #region IPTCore Members
        
        string IPTCore.EncryptString(string key, string data)
            {
            return PEncryptionManager.EncryptString(key, data);
            }

        string IPTCore.DecryptString(string key, string encryptedData)
            {
            return PEncryptionManager.DecryptString(key, encryptedData);
            }

        void IPTCore.SDKPrintRequest(ProductType callingApplication, string fileLocation, string sendToAppId, TaxType taxType, string clientID, string firmName, string firmNumber, string clientMultiGUID, string returnType)
            {
            // Fails with ArgumentException before any print manager is created.
            if (System.IO.File.Exists(fileLocation) == false)
                {
                throw new ArgumentException("Attempting to send .pdf to " + sendToAppId + " but " + fileLocation + "doesn't exist");
                }

            PrintRequestMgr printRequestMgr = new PrintRequestMgr();
            printRequestMgr.ExecutePrintRequest(callingApplication, fileLocation, sendToAppId, taxType, clientID, firmName, firmNumber, clientMultiGUID, returnType);
            }


        IPTIntegrationInfos IPTCore.GetIntegrationInfos(ProductType productType)
            {
            // Each call builds a new controller, which reads the cache file again.
            AppInfoController appInfoCache = new AppInfoController();
            System.Collections.Generic.List<AppInfo> appInfos = appInfoCache.GetAppInfosByInternalApp(productType);

            // Copies each AppInfo into a PTIntegrationInfo, so callers get values separate from
            // the cache records.
            IPTIntegrationInfos result = new PTIntegrationInfos(appInfos);
            return result;
            }

        public void ThirdPartySignUp(ProductType callingApplication, string can, string email, string firstName, string lastName, string firmName)
            {
                // Log Request
                _Logger.Info("ThirdPartyAwareness: " + callingApplication + ", " + can + ", " + email + ", " + firstName + ", " + lastName + ", " + firmName );
                try {
                    // When this setting is off, no form is shown, but the success message is still
                    // logged.
                    if ( SettingsProvider.ShowSignup )
                    {
                        // The using block disposes the form once ShowDialog returns. With the
                        // default factory, each read of SignupForm creates a new form.
                        using (ISignupForm sform = ObjectFactory.SignupForm )
                        {
                            sform.ProductType = callingApplication;
                            sform.CAN = can;
                            sform.Email = email;
                            sform.FirstName = firstName;
                            sform.LastName = lastName;
                            sform.OrganizationName = firmName;
                            sform.ShowDialog(null);
                        }
                    }
                    // Log success
                    _Logger.Info("ThirdPartyAwareness returns void");
                } 
                catch (Exception ex)
                {
                    // Log exception
                    _Logger.ErrorException("ThirdPartyAwareness had thrown an exception.", ex);
                    // Rethrows after logging so the caller still receives the original exception.
                    throw;
                }
            }
        #endregion
        }
    }
