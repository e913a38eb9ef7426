/*
 * Starts the Trackerbird usage tracker for the client and stops it on dispose; the public tracking
 * and heartbeat methods have empty bodies. The singleton service creates a TrackerBirdTracking
 * when it is built. That object reads three configuration properties once, works out an edition
 * and a local data folder, and calls App.Start only when all three properties are set. Dispose
 * calls App.Stop only if start succeeded, and errors along the way are caught and dropped.
 */
using System;
using PelvaVio.Shared.FeatureTracking;
using System.IO;
using PelvaVio.Client.BusinessObjects;
using Trackerbird.Tracker;

namespace PelvaVio.Client.FeatureTracking
{
    [ServiceImplementationAttribute(ServiceLocation.Client, ServiceConfiguration.Singleton, typeof(IFeatureTracking))]
    internal class FeatureTracking : IFeatureTracking, IDisposable
    {
        /// <summary>
        /// The field initializer runs during construction, so building the singleton already
        /// attempts to start tracking.
        /// </summary>
        TrackerBirdTracking _trackerbird = new TrackerBirdTracking();

        private FeatureTracking()
        {

        }
        #region IFeatureTracking Members

        public void Track(object dispatchOn, TrackingDetails details)
        {
        }

        public void TrackSession(object dispatchOn)
        {
        }

        public void TrackSession(object dispatchOn, string module)
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // A second Dispose call returns here because the field was nulled by the first one.
            if (_trackerbird == null)
                return;
            try
            {
                _trackerbird.Dispose();
                _trackerbird = null;
            }
            catch (Exception)
            {
                // The field is cleared even when the inner dispose throws, so a failed dispose is
                // not retried.
                _trackerbird = null;
            }
        }

        #endregion

        public void Heartbeat(object dispatchOn, string module)
        {
        }
        public void Heartbeat(object dispatchOn)
        {
        }
    }


    class TrackerBirdTracking : IDisposable
    {
        string _edition = null;
        string _appName;
        string _callHomeUrl;
        string _productId;
        bool _hasVariables = false;
        bool _trackingOn = false;

        /// <summary>
        /// Opens HKLM\Software\key and reads the value as an int. If the key is missing, dflt is
        /// returned. Any exception, including a failed cast when the stored value is not a DWORD,
        /// is caught and also yields dflt.
        /// </summary>
        static int GetValue(string key, string value, int dflt)
        {
            int ret = dflt;
            try
            {
                using (Microsoft.Win32.RegistryKey software = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software"))
                {
                    try
                    {
                        using (var regKey = software.OpenSubKey(key))
                        {
                            if (regKey != null)
                                ret = (int)regKey.GetValue(value, dflt);
                        }
                    }
                    catch { }
                }                
            }
            catch { }
            return ret;
        }
        bool IsTrackingAllowed
        {
            get
            {
                GetVariables();
                // Reading this property loads the configuration on first use. All three values
                // must be non-empty, so one missing property disables tracking.
                return !string.IsNullOrEmpty(_callHomeUrl) && !string.IsNullOrEmpty(_productId) && !string.IsNullOrEmpty(_appName);
            }
        }
        string GetEdition()
        {

            // The result is cached after the first call. The checks run in order, so the version
            // match wins over the registry flag, and the registry flag wins over the update
            // policy.
            if (_edition == null)
            {
                CurrentVersion ver = new CurrentVersion();
                _edition = "Normal";
                if (ver.ToString() == "8888.0.0.0")
                {
                    _edition = "Development";
                }
                else if (GetValue("BelnoRen-Eng", "Testing", 0) == 1)
                {
                    _edition = "Testing";
                }
                else if (!ClientConstants.AllowUpdates())
                {
                    _edition = "Hosted";
                }
            }
            return _edition;
        }
        public void TurnOffTracking()
        {
            try
            {
                // App.Stop is only called when a previous App.Start returned without throwing.
                if (_trackingOn)
                {
                    App.Stop();
                    _trackingOn = false;
                }
            }
            catch { }
        }
        public TrackerBirdTracking()
        {
            TurnOnTracking();
        }
        void TurnOnTracking()
        {
            try
            {
                if (IsTrackingAllowed)
                {
                    CurrentVersion ver = new CurrentVersion();
                    TBConfig tbconfig = new TBConfig(_callHomeUrl, _productId, ver.ToString(), String.Empty, false);

                    tbconfig.SetProductEdition(GetEdition());

                    string trackerPath = GetTrackerPath();
                    if (!string.IsNullOrEmpty(trackerPath))
                        tbconfig.SetFilePath(trackerPath);

                    App.Start(tbconfig);
                    // This is set only after App.Start returns. If Start throws, the flag stays
                    // false and Dispose skips App.Stop.
                    _trackingOn = true;
                }
            }
            catch {}
        }
        void GetVariables()
        {
            // The flag is set even when the lookup throws, so a failed read is not retried. The
            // fields then stay null and tracking stays off for this instance.
            if (!_hasVariables)
            {
                try
                {
                    _callHomeUrl = ServiceManager.Instance.Get<PelvaVio.Core.Configuration.IConfigurationManagerEx>().GetAppProperty("TrackerBirdCallhomeUrl");
                    _productId = ServiceManager.Instance.Get<PelvaVio.Core.Configuration.IConfigurationManagerEx>().GetAppProperty("TrackerBirdProductID");
                    _appName = ServiceManager.Instance.Get<PelvaVio.Core.Configuration.IConfigurationManagerEx>().GetAppProperty("TrackerBirdDir");
                }
                catch { }
                _hasVariables = true;
            }
        }

        /// <summary>
        /// Builds &lt;AppData&gt;\BelnoRen\TrackerBird\&lt;appName&gt;. If AppData resolves to
        /// empty, the unchanged empty string is returned and the caller keeps the tracker's default
        /// path.
        /// </summary>
        string  GetTrackerPath()
        {
            string editor = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!string.IsNullOrEmpty(editor))
            {
                editor = Path.Combine(editor, string.Format(@"BelnoRen\TrackerBird\{0}", _appName ));
            }
            try
            {
                // When AppData is empty, the path is empty too. The directory call then throws,
                // the exception is caught here, and the empty string is returned.
                if (!Directory.Exists(editor))
                    Directory.CreateDirectory(editor);
            }
            catch { }
            return editor;
        }

        #region IDisposable Members

        /// <summary>
        /// Disposing only stops tracking.
        /// </summary>
        public void Dispose() { TurnOffTracking(); }

        #endregion
    }

}
