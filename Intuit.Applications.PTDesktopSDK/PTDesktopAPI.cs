/*
 * Routes COM calls for client lists, single clients, firm details, install checks and print
 * integration to the integration for each tax program, chosen by switching on PTProductType. Most
 * data calls first pass ValidateClientAccess. It requires ActivateSDK to have succeeded on the
 * same instance and a stored AppInfo allowing that app ID. So the usual order is ActivateSDK, then
 * RequestClientAccess, then the data calls. Lacerte integrations are created fresh on each call,
 * while ProSeries ones are cached per product type in a dictionary this instance owns. In
 * GetClients and GetClient, COM errors carrying the not-logged-in code are raised again with that
 * code, and other failures are logged and turned into empty or null results.
 */
namespace Intuit.Applications.PTDesktopSDK
{
    #region using

    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.InteropServices;
    using Core;
    using Core.IntegrationCache;
    using Core.Log;
    using Integrations.ProSeries;
    using NLog;
    using Interface;
    using Integrations.ProSeries.Interface;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// See declarations.cs
    /// </summary>
    [Guid("A1AC60BB-337C-49BF-8208-13FCEA6C45EA")]
    [ComVisible(true)]
    public class PTDesktopAPI : IPTDesktopAPI
    {
        /// <summary>
        /// Shared by all instances; the static InitLogging writes to it when the logging
        /// configuration fails.
        /// </summary>
        private static Logger _Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Compared with COMException.ErrorCode to detect the not-logged-in case; the same code is
        /// put on the replacement exception so COM callers can test for it.
        /// </summary>
        private const int HResult_NOTLOGGEDIN = -2147219503;       

        /// <summary>
        /// Per instance and set only by ActivateSDK, never cleared: every new PTDesktopAPI starts
        /// unactivated, and ValidateActivation rejects calls until a key matches.
        /// </summary>
        private bool _IsActivated = false;
        /// <summary>
        /// ProSeries integrations keyed by product type, filled lazily by GetPTDesktopProSeriesAPI
        /// and replaceable through SetPTDesktopProSeriesAPI, so every ProSeries call for one
        /// product on this instance reuses one object.
        /// </summary>
        private Dictionary<ProductType, IPTDesktopProSeriesAPI> _PTDesktopProSeriesAPICollection =
          new Dictionary<ProductType, IPTDesktopProSeriesAPI>();

        /// <summary>
        /// Every construction reruns the logging configuration; if that throws, the exception
        /// escapes the constructor and no object is returned to the caller.
        /// </summary>
        public PTDesktopAPI()
        {
            InitLogging();
        }

        private static void InitLogging()
        {
            try
            {
                // Tracing is always requested here; no parameter or setting turns it off.
                bool traceFlag = true;

                LogConfiguration logConfiguration = new LogConfiguration();

                logConfiguration.InitializeConfig(traceFlag);
            }
            catch (Exception exc)
            {
                // Logged before rethrowing, so the failure is recorded while the caller still
                // receives the original exception.
                _Logger.ErrorException("A problem occurred initializing configuration.", exc);
                throw;
            }
        }


        /// <summary>
        /// See declarations.cs
        /// </summary>
        /// <param name="requestToAppName"></param>
        /// <param name="appId"></param>
        /// <returns></returns>
        public bool IsLoggedIn(PTProductType requestToAppName, string appId)
        {
            // Starts false, so an exception from a Lacerte IsLoggedIn call, which comes before
            // true is assigned, leaves the result false.
            bool returnValue = false;
            try
            {
                switch (requestToAppName)
                {
                    // These older Lacerte years have no login check and are reported as logged in.
                    case PTProductType.Lacerte2013:
                    case PTProductType.Lacerte2014:
                    case PTProductType.Lacerte2015:
                        {
                            //Not supported
                            returnValue = true;
                        }
                        break;
                    case PTProductType.Lacerte2016:
                        {
                            Integrations.Lacerte2016.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte2016.PTDesktopLacerteAPI();
                            // The return value is ignored; only an exception reaching the catch
                            // blocks below turns the result to false.
                            ltApi.IsLoggedIn();
                            returnValue = true;
                        }
                        break;
                    case PTProductType.Lacerte2017:
                        {
                            // Lacerte 2017 uses the same Lacerte2016 integration as the case above
                            // for this check.
                            Integrations.Lacerte2016.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte2016.PTDesktopLacerteAPI();
                            ltApi.IsLoggedIn();
                            returnValue = true;
                        }
                        break;
                    // Covers every ProSeries product, Undefined and any unlisted value, all
                    // reported as logged in.
                    default:
                        //Everything else is not supported for login
                        returnValue = true;
                        break;
                }
            }
            catch (COMException comexc)
            {
                // Only the not-logged-in code is logged; a COMException with any other code is not
                // logged, but the result still stays false.
                if (comexc.ErrorCode == HResult_NOTLOGGEDIN)
                {
                    returnValue = false;
                    _Logger.Error(comexc.Message);
                }
            }
            catch (Exception exc)
            {
                returnValue = false;
                _Logger.Error(exc.Message);
            }

            return returnValue;
        }

        /// <summary>
        /// See declarations.cs
        /// </summary>
        /// <param name="requestToAppName"></param>
        /// <returns></returns>
        IPTClients IPTDesktopAPI.GetClients(PTProductType requestToAppName, string appId)
        {
            _Logger.Info("GetClients: " + requestToAppName.ToString());

            // Runs outside the try, so an unactivated SDK or an app ID without granted access
            // reaches the caller as ApplicationException rather than an empty list.
            ValidateClientAccess(requestToAppName, appId);

            IPTClients iPTClients = null;
            try
            {
                switch (requestToAppName)
                {
                    // Lacerte 2013, 2014, 2015 and 2017 all use the Integrations.Lacerte
                    // integration here; only 2016 uses the Lacerte2016 one.
                    case PTProductType.Lacerte2013:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            var ltClients = ltApi.GetClients(); // may throw exception so do not use a nested IF 
                            // If GetClients throws, this line is skipped and the catch blocks
                            // build the result instead.
                            iPTClients = new PTClients(ltClients);
                        }
                        break;

                    case PTProductType.ProSeries2013: //2013 Tax Year, Form year 2012
                        {
                            // ProSeries years go through the cached integration and its prompting
                            // client list; see ProSeriesGetClients.
                            iPTClients = ProSeriesGetClients(Core.ProductType.ProSeries2013);
                        }
                        break;

                    case PTProductType.ProSeriesBasic2013://2013 Tax Year Basic , form year 2012
                        {
                            iPTClients = ProSeriesGetClients(Core.ProductType.ProSeriesBasic2013);
                        }
                        break;

                    case PTProductType.ProSeries2014: //2014 Tax Year, Form year 2013
                        {
                            iPTClients = ProSeriesGetClients(Core.ProductType.ProSeries2014);
                        }
                        break;

                    case PTProductType.ProSeries2015: //2015 Tax Year, Form year 2014
                        {
                            iPTClients = ProSeriesGetClients(Core.ProductType.ProSeries2015);
                        }
                        break;

                    case PTProductType.ProSeries2016: //2016 Tax Year, Form year 2015
                        {
                            iPTClients = ProSeriesGetClients(Core.ProductType.ProSeries2016);
                        }
                        break;

                    case PTProductType.ProSeries2017: //2017 Tax Year, Form year 2016
                        {
                            iPTClients = ProSeriesGetClients(Core.ProductType.ProSeries2017);
                        }
                        break;

                    case PTProductType.Lacerte2014:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            var ltClients = ltApi.GetClients(); // may throw exception so do not use a nested IF 
                            iPTClients = new PTClients(ltClients);
                        }
                        break;

                    case PTProductType.Lacerte2015:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            var ltClients = ltApi.GetClients(); // may throw exception so do not use a nested IF 
                            iPTClients = new PTClients(ltClients);
                        }
                        break;

                    case PTProductType.Lacerte2016:
                        {
                            Integrations.Lacerte2016.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte2016.PTDesktopLacerteAPI();
                            var ltClients = ltApi.GetClients(); // may throw exception so do not use a nested IF 
                            iPTClients = new PTClients(ltClients);
                        }
                        break;

                    case PTProductType.Lacerte2017:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            var ltClients = ltApi.GetClients(); // may throw exception so do not use a nested IF 
                            iPTClients = new PTClients(ltClients);
                        }
                        break;
                    default:
                        {
                            // Thrown inside the try, so the general catch turns it into an empty
                            // PTClients; for example Undefined gives the caller an empty
                            // collection and a logged message, not an error.
                            throw new ArgumentOutOfRangeException("Invalid Product Type: " + requestToAppName);
                        }
                }
            }
            catch (COMException comexc)
            {
                if (comexc.ErrorCode == HResult_NOTLOGGEDIN)
                {
                    //Not being able to rethrow exception across managed/unmanaged
                    //code boundaries, throwing a new exception
                    throw new COMException("NOT_LOGGED_INTO_LACERTE", HResult_NOTLOGGEDIN);
                }

                //The GetClients method should never panic out to the calling programs.
                //Return an empty object
                iPTClients = new PTClients(null);
                // Apart from the not-logged-in case, a COM failure reaches the caller only as an
                // empty collection; the message goes to the log.
                _Logger.Error(comexc.Message);
            }
            catch (Exception exc)
            {
                //The GetClients method should never panic out to the calling programs.
                //Return an empty object
                iPTClients = new PTClients(null);
                _Logger.Error(exc.Message);
            }

            // Not null on any normal return: either the integration's clients wrapped in PTClients
            // or an empty wrapper.
            return iPTClients;
        }

        /// <summary>
        /// See declarations.cs
        /// </summary>
        /// <param name="requestToAppName"></param>
        /// <param name="appId"></param>
        /// <param name="appDisplayName"></param>
        /// <returns></returns>
        IPTClientDataAccess IPTDesktopAPI.RequestClientAccess(PTProductType requestToAppName, string appId, string appDisplayName)
        {
            _Logger.Info("RequestClientAccess: " + requestToAppName.ToString() + ", " + appId + ", " + appDisplayName);

            // Only activation is checked, not an existing grant, since this is the call through
            // which access is requested.
            ValidateActivation();
            PTClientDataAccess ptClientAccess = new PTClientDataAccess();

            // IsProgramInstalled rethrows its own errors, so a failing install check propagates; a
            // product that is not installed is denied without showing any prompt.
            if (!IsProgramInstalled(requestToAppName))
            {
                ptClientAccess.ClientAccessGranted = false;
                return ptClientAccess;
            }

            AppInfoController controller = new AppInfoController();

            // Shows the confirmation view with the caller's display name, the product converted to
            // Core's ProductType by TransformEntity, and the app ID; the AppInfo it returns
            // supplies the granted flag.
            AppInfo appInfo = Views.AccessConfirmation.ShowAccessConfirmation(controller, appDisplayName, TransformEntity(requestToAppName), appId);

            ptClientAccess.ClientAccessGranted = appInfo.ClientDataAccessAllowed;

            return ptClientAccess;
        }

        /// <summary>
        /// Called by RequestClientAccess and ValidateClientAccess; it throws rather than returning
        /// false, so COM callers receive a failure.
        /// </summary>
        private void ValidateActivation()
        {
            if (!_IsActivated)
            {
                throw new ApplicationException("The SDK has not been activated with a valid license key");
            }
        }

        /// <summary>
        /// Throws unless the SDK is activated and a stored AppInfo for this app ID and product
        /// exists and allows client data.
        /// </summary>
        private void ValidateClientAccess(PTProductType requestToAppName, string appId)
        {
            ValidateActivation();

            AppInfoController controller = new AppInfoController();

            AppInfo appInfo = controller.GetAppInfoByAppId(appId, TransformEntity(requestToAppName));
            // A missing record and a denied record give different messages: the first names the
            // app ID and product, the second the app's display name.
            if (appInfo == null)
            {
                throw new ApplicationException(appId + " has not been granted access to client data for " + requestToAppName.ToString());
            }

            if (!appInfo.ClientDataAccessAllowed)
            {
                throw new ApplicationException(appInfo.DisplayName + " has not been granted access to client data");
            }
        }

        /// <summary>
        /// See declarations.cs
        /// </summary>
        /// <param name="requestToAppName"></param>
        /// <param name="taxType"></param>
        /// <param name="clientID"></param>
        /// <returns></returns>
        IPTClient IPTDesktopAPI.GetClient(PTProductType requestToAppName, string appId, PTTaxType taxType, string clientID)
        {
            // clientID.ToString() throws NullReferenceException when clientID is null, before any
            // access check runs.
            _Logger.Info("GetClient: " + clientID.ToString());

            // Outside the try, so access failures reach the caller as ApplicationException rather
            // than a null client.
            ValidateClientAccess(requestToAppName, appId);

            try
            {
                switch (requestToAppName)
                {
                    case PTProductType.Lacerte2013:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            // The tax type is converted by integer value to Core's TaxType before
                            // the lookup; a null client from the integration becomes a null
                            // result.
                            var ltClient = ltApi.GetClient(TransformEntity(taxType), clientID); // may throw exception so do not use a nested IF 
                            return (ltClient == null) ? null : new PTClient(ltClient);
                        }

                    case PTProductType.Lacerte2014:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            var ltClient = ltApi.GetClient(TransformEntity(taxType), clientID); // may throw exception so do not use a nested IF 
                            return (ltClient == null) ? null : new PTClient(ltClient);
                        }

                    case PTProductType.Lacerte2015:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            var ltClient = ltApi.GetClient(TransformEntity(taxType), clientID); // may throw exception so do not use a nested IF 
                            return (ltClient == null) ? null : new PTClient(ltClient);
                        }

                    case PTProductType.Lacerte2016:
                        {
                            Integrations.Lacerte2016.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte2016.PTDesktopLacerteAPI();
                            var ltClient = ltApi.GetClient(TransformEntity(taxType), clientID); // may throw exception so do not use a nested IF 
                            return (ltClient == null) ? null : new PTClient(ltClient);
                        }

                    case PTProductType.Lacerte2017:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            var ltClient = ltApi.GetClient(TransformEntity(taxType), clientID); // may throw exception so do not use a nested IF 
                            return (ltClient == null) ? null : new PTClient(ltClient);
                        }

                    case PTProductType.ProSeries2013: //2013 Tax Year ,form year 2012
                        {
                            // ProSeries cases delegate to ProSeriesGetClient, which also returns
                            // null when no client is found.
                            return ProSeriesGetClient(Core.ProductType.ProSeries2013, taxType, clientID);
                        }
                    case PTProductType.ProSeriesBasic2013: //2013 Tax Year Basic ,form year 2012
                        {
                            return ProSeriesGetClient(Core.ProductType.ProSeriesBasic2013, taxType, clientID);
                        }
                    case PTProductType.ProSeries2014:
                        {
                            return ProSeriesGetClient(Core.ProductType.ProSeries2014, taxType, clientID);
                        }

                    case PTProductType.ProSeries2015:
                        {
                            return ProSeriesGetClient(Core.ProductType.ProSeries2015, taxType, clientID);
                        }

                    case PTProductType.ProSeries2016: //2016 Tax Year , form year 2015
                        {
                            return ProSeriesGetClient(Core.ProductType.ProSeries2016, taxType, clientID);
                        }

                    case PTProductType.ProSeries2017: //2017 Tax Year , Form year 2016
                        {
                            return ProSeriesGetClient(Core.ProductType.ProSeries2017, taxType, clientID);
                        }

                    // Undefined or an unlisted product returns null without error, while
                    // GetClients returns an empty collection for the same input.
                    default:
                        return null;
                }
            }
            catch (COMException comexc)
            {
                // Apart from the not-logged-in case, every failure is logged and returned as null,
                // so a caller cannot tell a missing client from an error.
                if (comexc.ErrorCode == HResult_NOTLOGGEDIN)
                {
                    //Not being able to rethrow exception across managed/unmanaged
                    //code boundaries, throwing a new exception
                    throw new COMException("NOT_LOGGED_INTO_LACERTE", HResult_NOTLOGGEDIN);
                }

                _Logger.Error(comexc.Message);
                return null;
            }
            catch (Exception exc)
            {
                _Logger.Error(exc.Message);
                return null;
            }
        }

        /// <summary>
        /// See declarations.cs
        /// </summary>
        /// <param name="requestToAppName"></param>
        /// <param name="processNameForWMCopyDataMsg"></param>
        /// <returns></returns>
        IPTPrintIntegration IPTDesktopAPI.ActivatePrintIntegration(PTProductType requestToAppName, string appId, string processNameForWMCopyDataMsg, string namedSystemEventName)
        {
            _Logger.Info("ActivatePrintIntegration: " + requestToAppName.ToString() + ", " + processNameForWMCopyDataMsg);

            // Access must already be granted; unlike RequestClientAccess, this call shows no
            // prompt.
            ValidateClientAccess(requestToAppName, appId);

            // No exceptions are caught in this method; controller failures propagate to the caller
            // unchanged.
            AppInfoController controller = new AppInfoController();

            // The controller takes the product, app ID, process name and event name and returns
            // the AppInfo whose print fields are copied into the result below.
            AppInfo appInfo = controller.ActivatePrintIntegration(TransformEntity(requestToAppName), appId, processNameForWMCopyDataMsg, namedSystemEventName);

            PTPrintIntegration ptPrintIntegration = new PTPrintIntegration();
            ptPrintIntegration.PrintIntegrationLocation = appInfo.PrintIntegrationLocation;
            ptPrintIntegration.PrintIntegrationMessage = appInfo.PrintIntegrationMessage;
            ptPrintIntegration.ProcessNameForWMCopyDataMsg = appInfo.ProcessName;
            ptPrintIntegration.PrintNamedEventDescription = appInfo.PrintNamedSystemEventName;

            return ptPrintIntegration;
        }

        /// <summary>
        /// See declarations.cs
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public bool IsProgramInstalled(PTProductType product)
        {
            // Needs neither activation nor granted access, so callers can probe installs first;
            // RequestClientAccess also relies on it.
            _Logger.Info("IsProgramInstalled: " + product);

            try
            {
                bool retValue = false;

                switch (product)
                {
                    case PTProductType.Lacerte2013:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            // The Lacerte integration is passed the converted product, which lets
                            // one integration answer for several tax years.
                            retValue = ltApi.IsProgramInstalled(TransformEntity(product)); // may throw exception so do not use a nested IF 
                        }
                        break;
                    case PTProductType.Lacerte2014:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            retValue = ltApi.IsProgramInstalled(TransformEntity(product)); // may throw exception so do not use a nested IF 
                        }
                        break;
                    case PTProductType.Lacerte2015:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            retValue = ltApi.IsProgramInstalled(TransformEntity(product)); // may throw exception so do not use a nested IF 
                        }
                        break;
                    case PTProductType.Lacerte2016:
                        {
                            Integrations.Lacerte2016.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte2016.PTDesktopLacerteAPI();
                            retValue = ltApi.IsProgramInstalled(TransformEntity(product)); // may throw exception so do not use a nested IF 
                        }
                        break;
                    case PTProductType.Lacerte2017:
                        {
                            Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                            retValue = ltApi.IsProgramInstalled(TransformEntity(product)); // may throw exception so do not use a nested IF 
                        }
                        break;
                    case PTProductType.ProSeries2013:
                    case PTProductType.ProSeriesBasic2013:
                    case PTProductType.ProSeries2014:
                    case PTProductType.ProSeries2015:
                    case PTProductType.ProSeries2016:
                    case PTProductType.ProSeries2017:
                        {
                            // All ProSeries products share this branch; the cached integration is
                            // already bound to its product, so its IsProgramInstalled takes no
                            // argument.
                            IPTDesktopProSeriesAPI iProSeriesAPI = GetPTDesktopProSeriesAPI(TransformEntity(product));
                            retValue = iProSeriesAPI.IsProgramInstalled();
                        }
                        break;
                    default:
                        {
                            // Caught below, logged and rethrown, so Undefined reaches the caller
                            // as ArgumentOutOfRangeException rather than false.
                            throw new ArgumentOutOfRangeException("Invalid product type: " + product);
                        }
                }

                _Logger.Info("IsProgramInstalled returns " + retValue);
                return retValue;
            }
            catch (Exception exc)
            {
                _Logger.ErrorException("IsProgramInstalled had thrown exception.", exc);
                throw;
            }
        }

        #region Transform Methods


        /// <summary>
        /// Converts by numeric value, so it depends on TaxType using the same numbers as PTTaxType;
        /// for example PTTaxType.SCorporate (3) becomes (TaxType)3. A number with no matching
        /// member still casts without error.
        /// </summary>
        public static TaxType TransformEntity(PTTaxType taxType)
        {
            int nVal = (int)taxType;
            return (TaxType)nVal;
        }

        /// <summary>
        /// Same integer cast for products: PTProductType.ProSeries2015 (6) becomes (ProductType)6,
        /// so every PTProductType number, including Lacerte2017 = 10 and ProSeries2017 = 11, must
        /// mean the same product in ProductType.
        /// </summary>
        public static ProductType TransformEntity(PTProductType productType)
        {
            int nVal = (int)productType;
            return (ProductType)nVal;
        }

        #endregion Transform Methods

        #region private Methods

        /// <summary>
        /// Passes null to GetClientsWithPrompt and wraps the result; exceptions are left to the
        /// catch blocks in GetClients.
        /// </summary>
        private IPTClients ProSeriesGetClients(ProductType productType)
        {
            var proSeriesAPI = GetPTDesktopProSeriesAPI(productType);
            var clients = proSeriesAPI.GetClientsWithPrompt(null);
            return new PTClients(clients);
        }


        /// <summary>
        /// Converts the tax type, asks the cached integration for the client and wraps it,
        /// returning null when none is found; exceptions go to the catch blocks in GetClient.
        /// </summary>
        private IPTClient ProSeriesGetClient(
          ProductType productType,
          PTTaxType ptTaxType,
          string clientId)
        {
            var proSeriesAPI = GetPTDesktopProSeriesAPI(productType);
            var proSeriesClient = proSeriesAPI.GetClient(TransformEntity(ptTaxType), clientId);
            if (proSeriesClient != null)
            {
                return new PTClient(proSeriesClient);
            }

            return null;
        }

        /// <summary>
        /// Returns the cached integration for the product, creating and storing one on the first
        /// request; later calls for the same product get that object.
        /// </summary>
        private IPTDesktopProSeriesAPI GetPTDesktopProSeriesAPI(ProductType productType)
        {
            IPTDesktopProSeriesAPI temp = null;
            if (!_PTDesktopProSeriesAPICollection.TryGetValue(productType, out temp))
            {
                // Each ProSeries integration is constructed bound to a single product type, which
                // is why the cache is keyed by it.
                var proAPI = new Integrations.ProSeries.PTDesktopProSeriesAPI(productType);
                _PTDesktopProSeriesAPICollection.Add(productType, proAPI);
                return proAPI;
            }
            return temp;
        }

        /// <summary>
        /// Adds or replaces the cached entry, so later ProSeries calls for that product use the
        /// supplied object instead of constructing one; being internal, it is not part of the COM
        /// interface.
        /// </summary>
        internal void SetPTDesktopProSeriesAPI(ProductType productType, IPTDesktopProSeriesAPI ptDesktopProSeriesAPI)
        {
            _PTDesktopProSeriesAPICollection[productType] = ptDesktopProSeriesAPI;
        }

        #endregion private Methods

        /// <summary>
        /// See declarations.cs
        /// </summary>
        public IPTFirm GetFirmInfo(PTProductType requestToAppName, string secretAppToken)
        {
            _Logger.Info("GetFirmInfo: " + requestToAppName.ToString());
            // The token is used as the app ID for the access check. With no try here, integration
            // errors, including not-logged-in COMExceptions, reach the caller unchanged.
            ValidateClientAccess(requestToAppName, secretAppToken);

            switch (requestToAppName)
            {
                case PTProductType.Lacerte2013:
                    {
                        Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                        var tmpFirmInfo = ltApi.GetFirmInfo(); // may throw exception so do not use a nested IF 
                        return new PTFirm(tmpFirmInfo);
                    }
                case PTProductType.Lacerte2014:
                    {
                        Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                        var tmpFirmInfo = ltApi.GetFirmInfo(); // may throw exception so do not use a nested IF 
                        return new PTFirm(tmpFirmInfo);
                    }
                case PTProductType.Lacerte2015:
                    {
                        Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                        var tmpFirmInfo = ltApi.GetFirmInfo(); // may throw exception so do not use a nested IF 
                        return new PTFirm(tmpFirmInfo);
                    }
                case PTProductType.Lacerte2016:
                    {
                        Integrations.Lacerte2016.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte2016.PTDesktopLacerteAPI();
                        var tmpFirmInfo = ltApi.GetFirmInfo(); // may throw exception so do not use a nested IF 
                        return new PTFirm(tmpFirmInfo);
                    }
                case PTProductType.Lacerte2017:
                    {
                        Integrations.Lacerte.Interface.IPTDesktopLacerteAPI ltApi = new Integrations.Lacerte.PTDesktopLacerteAPI();
                        var tmpFirmInfo = ltApi.GetFirmInfo(); // may throw exception so do not use a nested IF 
                        return new PTFirm(tmpFirmInfo);
                    }

                case PTProductType.ProSeries2013:
                case PTProductType.ProSeriesBasic2013:
                case PTProductType.ProSeries2014:
                case PTProductType.ProSeries2015:
                case PTProductType.ProSeries2016:
                case PTProductType.ProSeries2017:
                    {
                        IPTDesktopProSeriesAPI iProSeriesAPI = GetPTDesktopProSeriesAPI(TransformEntity(requestToAppName));
                        // ProSeries firm details come from the cached integration's FirmInfo
                        // property, read once for the test and again for the wrapper; null gives a
                        // null result.
                        if (iProSeriesAPI.FirmInfo != null)
                            return new PTFirm(iProSeriesAPI.FirmInfo);
                        else
                            return null;
                    }
                // Undefined or an unlisted product returns null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Checks only the stored grant, skipping activation, and passes an empty string as the
        /// controller's second argument.
        /// </summary>
        bool IPTDesktopAPI.HaveClientAccess(PTProductType requestToAppName, string appId)
        {
            AppInfoController controller = new AppInfoController();
            return controller.HaveClientDataAccess(appId, string.Empty, TransformEntity(requestToAppName));
        }

        public IPTSupportedProducts GetInstalledProducts()
        {
            _Logger.Info("GetSupportedProducts");
            try
            {
                // Passes this instance to the helper; any exception is logged and rethrown to the
                // caller.
                PTSupportedProducts result = PTSupportedProducts.GetInstalledProducts(this);
                _Logger.Info("GetSupportedProducts returns " + result);
                return result;
            }
            catch (Exception exc)
            {
                _Logger.ErrorException("GetSupportedProducts had thrown an exception.", exc);
                throw;
            }
        }

        public IPTSupportedProducts GetSupportedProducts()
        {
            _Logger.Info("GetSupportedProducts");
            try
            {
                // Unlike GetInstalledProducts, the list comes from the static helper without using
                // this instance.
                var result = PTSupportedProducts.GetSupportedProducts();
                _Logger.Info("GetSupportedProducts returns " + result);
                return result;
            }
            catch (Exception exc)
            {
                _Logger.ErrorException("GetSupportedProducts had thrown an exception.", exc);
                throw;
            }
        }

        /// <summary>
        /// Purpose: To load those licensed products.
        /// </summary>
        public bool ActivateSDK(string LicenseKey)
        {
            _Logger.Info("ActivateSDK: ");

            // Checked before the activation shortcut, so a null or empty key throws even on an
            // already activated instance.
            if (string.IsNullOrEmpty(LicenseKey))
            {
                throw new ArgumentException("LicenseKey is invalid");
            }  

            // Once activated, later calls return true without checking the key again, even if it
            // differs.
            if (this._IsActivated)
            {
                return true;
            }
            // Reads the license list from the resources of the assembly that defines PTTaxType.
            Assembly coreAssembly = typeof(PTTaxType).Assembly;
            ResourceManager rm = new ResourceManager("Intuit.Applications.PTDesktopSDK.Properties.Resources", coreAssembly);
            string licenseKeys = (string)rm.GetString("licenseKeys");

            // The decrypted text is treated as a comma-separated list of accepted keys.
            string decryption = PEncryptionManager.DecryptStringAES("AES_KEY_PLACEHOLDER", "AES_IV_PLACEHOLDER", licenseKeys);   
       
            // Both the entry and the given key are trimmed, then compared with case-sensitive
            // ordinal equality; for decrypted text "AB12, CD34" the key " CD34" matches the second
            // entry and activates the instance.
            foreach (string product in decryption.Split(new[] { ',' }))
            {
                if (LicenseKey.Trim().Equals(product.Trim()))
                {
                    this._IsActivated = true;
                    break;
                }       
            }
            // Returns false when no entry matches, leaving the instance unactivated so
            // access-checked calls keep throwing.
            return _IsActivated;
        }
    }
}
