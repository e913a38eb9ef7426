/*
 * Shows or hides two account-dependent features whenever the client is signed in and online. It
 * registers with the event broker on construction. On each connection change it asks the REST
 * connection for the accounts and notes whether any of them has the mapped drive or the Outlook
 * plug-in feature. It then sets the WebDriveConnection's HideFeature and the taskpad button state
 * to match.
 */
using System;

using BelnoRen.Core;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.WebDrive.UI;
using PelvaVio.Client.Common.UI.Taskpad;

using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.DataModel.Objects
{
    [ServiceImplementation(
        ServiceLocation.InProcess,
            ServiceConfiguration.Singleton,
            typeof(AccountFeaturesTracker))]
    internal class AccountFeaturesTracker
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Subscribing here is what routes connection changes to OnConnectionChanged.
        /// </summary>
        public AccountFeaturesTracker()
        {
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
        }

        [EventSubscription(ConnectionChangedEventArgs.EventTopic)]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            try
            {
                // Other status combinations change nothing.
                if (args.Data.SignInStatus == SignInStatus.SignedIn && args.Data.NetworkStatus == NetworkStatus.Connected)
                {
                    var restConnection = new RestConnection(ServiceManager.Get<IHttpRestService>());
                    var accounts = restConnection.PathRoot.GetAccounts(true);
                    bool webDrive = false;
                    bool outlookPlugin = false;
                    // Each flag is true if any account has the feature; with no accounts both stay
                    // false, so the drive is hidden and the button disabled.
                    foreach (var account in accounts)
                    {
                        if (account.IsFeatureMappedDrive)
                        {
                            webDrive = true;
                        }
                        if (account.IsFeatureOutlookPlugin)
                        {
                            outlookPlugin = true;
                        }
                    }

                    var webdriveConnection = ServiceManager.Get<WebDriveConnection>();
                    if (!webDrive)
                    {
                        webdriveConnection.HideFeature = true;
                    }
                    else
                    {
                        webdriveConnection.HideFeature = false;
                    }

                    // The button is identified by its display text.
                    var disabledTaskButtons = ServiceManager.Instance.Get<DisabledTaskpadButtons>();
                    if (!outlookPlugin)
                    {
                        disabledTaskButtons.DisableTaskpadButton("Get Outlook Plug-in");
                    }
                    else
                    {
                        disabledTaskButtons.EnableTaskpadButton("Get Outlook Plug-in");
                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure, including a missing service, is logged and not rethrown.
                Logger.Error(ex);
            }
        }
    }
}
