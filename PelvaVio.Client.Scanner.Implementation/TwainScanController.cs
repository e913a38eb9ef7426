/*
 * Lists TWAIN sources through VSTwain, creating a TwainScanner from each source index and product
 * name. The library is registered once per process before a device is started, tracked by a static
 * flag. Any failure while listing is logged and rethrown as ScanConnectFailureException.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using PelvaVio.Core;
using BelnoRen;
using BelnoRen.Client;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using Vintasoft.Twain;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Scanner.Implementation
{
    [ServiceImplementation(ServiceLocation.OutOfProc, ServiceConfiguration.Singleton, typeof(IScanController))]
    class TwainScanController : IScanController
    {
        private class Factory : IServiceFactory
        {
            object IServiceFactory.Make(Type t)
            {
                // Only builds a controller when asked for IScanController.
                ParameterChecker.IsEqual(typeof(IScanController), t);
                return new TwainScanController();
            }
        }

        const string REGISTERED_USER = "Jane Sample";
        const string REGISTERED_EMAIL = "licensing@registrant.example";
        const string REGISTRATION_CODE = "YOUR_REGISTRATION_CODE";
        private static ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// Set only after StartDevice succeeds, so a failed start repeats registration on the next
        /// call.
        /// </summary>
        public static bool __isRegistered = false;

        internal static VSTwain OpenTwain()
        {

            if (!__isRegistered)
            {
                var registration = new TwainGlobalSettings();
                registration.Register(REGISTERED_USER, REGISTERED_EMAIL, REGISTRATION_CODE);
            }  
            VSTwain twain = new VSTwain();
            twain.StartDevice();
            __isRegistered = true;
            return twain;
        }

        #region IScanController Members

        public IEnumerable<IScanSource> Devices
        {
            get
            {
                List<IScanSource> list = new List<IScanSource>();
                try
                {
                    // The session is disposed after listing; each TwainScanner keeps only its
                    // index and name, so an index matches the source order at the moment of
                    // enumeration.
                    using( VSTwain twain = OpenTwain() )
                        for (int i = 0; i < twain.SourcesCount; i++)
                            list.Add(new TwainScanner(i, twain.GetSourceProductName(i)));
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    throw new ScanConnectFailureException("Vintasoft.Twain", e);
                }

                return list;
            }
        }

        #endregion
    }
}
