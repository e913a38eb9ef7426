/*
 * Exposes the integration to COM clients. A client creates the object, calls Authenticate to
 * obtain a session, and continues from the returned token; disposing the object disposes that
 * session. The static pair runs during COM registration and unregistration, writing or removing
 * keys under the local machine hive.
 */
using System;
using PelvaVio.Core.Log;
using System.Runtime.InteropServices;
using PelvaVio.Client.Integration.BusinessObjects;
using PelvaVio.Client.Web.Interfaces;
using System.Reflection;
using Interop.SVClientIntegration;
using Microsoft.Win32;

namespace PelvaVio.Client.Integration.QuickBooks.Implementation
{
    /// <summary>
    /// COM entry point with ProgId "BelnoRen.Integration". Constructing it loads services once per
    /// process.
    /// </summary>
    [Guid("604E0056-5D91-4EDD-AFFA-57ABA81C99FF")]
    [ProgId("BelnoRen.Integration"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class SVIntegrationClass : Interop.SVClientIntegration.ISVIntegrationInterface, IDisposable
    {
        private static ILog Logger = LogManager.GetLogger();
       private BelnoRenContext _svContext;
        public SVIntegrationClass()
        {
            if (!ServiceLoader.IsLoaded)
            {
                ServiceLoader.Load();
            }
        }

        /// <summary>
        /// Each call creates a new session and replaces the stored one. If the session constructor
        /// throws, the previous session stays in place.
        /// </summary>
        public ISVAuthenticationToken Authenticate(string userEmail, string userPassword)
        {
            _svContext = new BelnoRenContext(userEmail, userPassword);
            return _svContext;
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (_svContext != null)
            {
                ((IDisposable)_svContext).Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Unregistering first removes any existing IntegrationSDK tree, so the keys are rebuilt
        /// from scratch, and the 1.1 and 1.2 subkeys are created empty. Failures are only logged as
        /// warnings, so registration itself carries on.
        /// </summary>
        [ComRegisterFunction()]
        public static void RegisterFunction(Type t)
        {
            try
            {
                UnregisterFunction(t);
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey("Software\\BelnoRen"))
                {
                    using (RegistryKey verKey = key.CreateSubKey("IntegrationSDK"))
                    {
                        using (RegistryKey codeKey = verKey.CreateSubKey("1.1"))
                        {
                        }
                        using (RegistryKey codeKey = verKey.CreateSubKey("1.2"))
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WarnFormat("Failed to add  registry entry version/codebase for {0} - {1} ", t.Assembly.CodeBase, ex);
            }
        }

        [ComUnregisterFunction()]
        public static void UnregisterFunction(Type t)
        {
            try
            {
                // CreateSubKey opens the parent key, or creates it if absent. Deleting a tree that
                // is not there throws, and that exception ends up in the warning log below.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey("Software\\BelnoRen"))
                {
                    key.DeleteSubKeyTree("IntegrationSDK");
                }
            }
            catch (Exception ex)
            {
                Logger.WarnFormat("Failed to delete registry entry for {0} - {1} ", t.Assembly.CodeBase, ex);
            }
        }
    }
}
