/*
 * Registers itself with the event broker when constructed and unregisters in Dispose. Each event
 * on the subscribed topic creates a new dialog task context and calls Spawn on it. The sender and
 * args are not used.
 */
using System;
using PelvaVio.Client.CanonJobAutomation.UI;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.CanonJobAutomation.UI
{
    /// <summary>
    /// Used to handle OpenCanonIntegration
    /// </summary>
    [ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Both, typeof(RequestCanonIntegrationHandler))]
    internal class RequestCanonIntegrationHandler : IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RequestCanonIntegrationHandler()
        {
            // Registration passes this instance, so its attributed handler is active from
            // construction until Dispose.
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
        }

        #region IDisposable Members

        public void Dispose()
        {
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        #endregion IDisposable Members

        /// <summary>
        /// Canon Integration ShowDialog handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PelvaVio.Client.Common.Interfaces.Events.RequestCanonIntegrationEventArgs"/> instance containing the event data.</param>
        [EventSubscription("event://PelvaVio/CanonIntegration")]
        public void OnCanonIntegration(object sender, RequestCanonIntegrationEventArgs args)
    {
            // A new context is built for every event, so no state carries over between requests.
            CanonJobAutomationDlg.Context context = new CanonJobAutomationDlg.Context();
            context.Spawn();
        }
    }
}
