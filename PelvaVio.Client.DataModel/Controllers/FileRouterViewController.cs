/*
 * Tracks which file-routing targets are currently available and exposes them to data-bound
 * listeners. On construction the controller registers itself with the event broker, whose
 * subscribed handlers below set the connected-desktop and scan-to-PDF flags on one shared
 * FileRouteOptions instance. Most handlers then re-assign that same instance through the property
 * setter so PropertyChanged fires.
 */
namespace PelvaVio.Client.DataModel.Controllers
{
    using System;
    using System.ComponentModel;
    using PelvaVio.Client.Common.Interfaces.Events;
    using PelvaVio.Client.DataModel.FileRouter;
    using PelvaVio.Core.EventBroker;

    public class FileRouterViewController : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Set from the payload of the desktop-selected event and raised through the
        /// SelectedClientInfo setter.
        /// </summary>
        private ConnectedDesktopSelectedClient _selectedClientInfo;


        public FileRouterViewController()
        {
            // Registers this instance with the broker taken from ServiceManager so the broker can
            // reach the EventSubscription-marked handlers below.
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }

        public FileRouteOptions FileRouteOptions
        {
            get
            {
                return _fileRouteOptions;
            }

            set
            {
                _fileRouteOptions = value;
                // Raised on every assignment, even when the same instance is assigned again,
                // because the setter does no equality check.
                OnPropertyChanged("FileRouteOptions");
            }
        }

        public ConnectedDesktopSelectedClient SelectedClientInfo
        {
            get
            {
                return _selectedClientInfo;
            }

            set
            {
                _selectedClientInfo = value;
                OnPropertyChanged("SelectedClientInfo");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts as a fresh FileRouteOptions whose flags the event handlers change in place, so
        /// the property always returns a non-null object unless a caller assigns null.
        /// </summary>
        private FileRouteOptions _fileRouteOptions = new FileRouteOptions();

        private void OnPropertyChanged(string propertyName)
        {
            try
            {
                // With no listeners attached there is nothing to notify, so the method returns.
                if (PropertyChanged == null)
                {
                    return;
                }

                // An exception thrown by any listener is caught and discarded, so the setter that
                // called this still completes.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            catch
            {
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The desktop client info changed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        [EventSubscription("event://PelvaVio/ConnectedDesktopSelectedClientEvent")]
        public void DesktopClientInfoChangedEvent(object sender, ConnectedDesktopSelectedClientEventArgs args)
        {
            // Changes the flag on the field directly; only the SelectedClientInfo change is
            // announced here, not FileRouteOptions.
            _fileRouteOptions.IsConnectedDesktopAvailable = true;
            SelectedClientInfo = args.Data;
        }

        /// <summary>
        /// The client desktop closed event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        [EventSubscription("event://PelvaVio/ConnectedDesktopClosedEvent")]
        public void ClientDesktopClosedEvent(object sender, ConnectedDesktopClosedEventArgs args)
        {
            _fileRouteOptions.IsConnectedDesktopAvailable = false;
            // Re-assigning the unchanged instance raises PropertyChanged for FileRouteOptions, so
            // bound listeners re-read the updated flag.
            FileRouteOptions = _fileRouteOptions;
        }

        /// <summary>
        /// The scan window launched.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        [EventSubscription("event://PelvaVio/ScanWindowOpenRequest")]
        public void ScanWindowLaunched(object sender, ScanWindowOpenRequestEventArgs args)
        {
            _fileRouteOptions.IsScanToPdfAvailable = true;
            FileRouteOptions = _fileRouteOptions;
        }

        /// <summary>
        /// The scan window closed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        [EventSubscription("event://PelvaVio/ScanWindowClosed")]
        public void ScanWindowClosed(object sender, ScanWindowClosedRequestEventArgs args)
        {
            _fileRouteOptions.IsScanToPdfAvailable = false;
            FileRouteOptions = _fileRouteOptions;
        }

        private static readonly PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();
    }
}
