/*
 * Keeps a Pusher connection open for the signed-in accounts and republishes the server events it
 * receives. A SignedIn change runs Initialize, which builds a RestConnection, creates the client
 * from the first account's app key, hooks its events, subscribes one channel per account and
 * connects; SigningOut runs Uninitialize. Each activity-log-update batch is parsed, and every
 * non-read update is republished as a RestObjectChangedEventArgs. State changes go to
 * ReportStatus, which counts failures under a lock against a checkpoint that OnConnected resets.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

using Newtonsoft.Json.Linq;

using PusherClient;

using BelnoRen.Core;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.DataModel.Events;
using PelvaVio.Client.DataModel.Navigation;

using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.DataModel.Notification
{
    /// <summary>
    /// Binds to PusherClient instance to receive server sent events.
    /// </summary>
    [ServiceImplementation(
        ServiceLocation.InProcess,
            ServiceConfiguration.Singleton,
            typeof(INotificationBroker))]
    internal class NotificationBroker : INotificationBroker, IDisposable
    {
        /// <summary>
        /// Log.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger();

        private const string PusherProtocolSchemeConfig = "PusherProtocolScheme";

        /// <summary>
        /// Pusher error codes that OnPusherError lets through; every other code is only logged.
        /// </summary>
        private const int PusherOverCapacityCode = 4100;
        private const int PusherReconnectImmediatelyCode = 4200;
        private const int PusherPongNotReceivedCode = 4201;
        private const int PusherInactivityCode = 4202;

        /// <summary>
        /// Minimum gap, once a failure incident has started, between later passes of ReportStatus
        /// that reach its final step.
        /// </summary>
        private readonly uint _checkpointIntervalMinutes = 15;

        /// <summary>
        /// Guards the failure counter, the reported flag and the checkpoint that ReportStatus
        /// updates from Pusher state callbacks.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Created by Initialize and disposed by Uninitialize; Accounts reads it, so Accounts
        /// depends on Initialize having run.
        /// </summary>
        private RestConnection _conn;
        private Pusher _pusher;
        private bool _initialized;
        private DateTime _lastConnectivityCheckPoint;

        private bool _pusherConnectionFailureReportedOnce;
        private uint _countStatusDisconnected;

        private string _pusherProtocolSchemeConfig;

        /// <summary>
        /// Starts a new failure incident: the next three counted disconnects are ignored again, and
        /// the checkpoint moves to now.
        /// </summary>
        private void ResetStatusReportParameters()
        {
            _pusherConnectionFailureReportedOnce = false;
            _countStatusDisconnected = 0;
            _lastConnectivityCheckPoint = DateTime.UtcNow;
        }

        private IConfigurationManagerEx Config
        {
            get { return ServiceManager.Instance.Get<IConfigurationManagerEx>(); }
        }

        /// <summary>
        /// Caches the config value on first use; an empty value or a failing read caches "secure",
        /// so the config is read at most once.
        /// </summary>
        private string ProtocolScheme
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_pusherProtocolSchemeConfig))
                    {
                        _pusherProtocolSchemeConfig = Config.GetAppProperty(PusherProtocolSchemeConfig, "secure");
                        if (string.IsNullOrEmpty(_pusherProtocolSchemeConfig))
                        {
                            _pusherProtocolSchemeConfig = "secure";
                        }
                    }

                    return _pusherProtocolSchemeConfig;
                }
                catch (Exception)
                {
                    return _pusherProtocolSchemeConfig = "secure";
                }
            }
        }

        /// <summary>
        /// Only the exact, case-sensitive text "secure" turns encryption on; any other configured
        /// value gives an unencrypted client.
        /// </summary>
        private bool UseSecurePusherCommunication
        {
            get { return ProtocolScheme == "secure"; }
        }

        public NotificationBroker()
        {
            _initialized = false;
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            _lastConnectivityCheckPoint = DateTime.UtcNow;
        }

        public void Dispose()
        {
            Uninitialize();
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        [EventSubscription(ConnectionChangedEventArgs.EventTopic)]
        public void ConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            switch (args.Data.SignInStatus)
            {
                case SignInStatus.SignedIn:
                    Initialize();
                    break;
                case SignInStatus.SigningOut:
                    Uninitialize();
                    break;
            }
        }

        /// <summary>
        /// True when any account has auto refresh or files view and may also use auto refresh;
        /// without it SubscribeBindAndConnect does nothing.
        /// </summary>
        private bool IsThisFeatureAvailable
        {
            get
            {
                return Accounts.Any(x => ((x.IsFeatureAutoRefresh || x.IsFeatureFilesView) && x.CanUseFeatureAutoRefresh));
            }
        }

        private void Initialize()
        {
            try
            {
                // Falls back to a default RestConnection when the HTTP REST service cannot be
                // obtained.
                _conn = new RestConnection(ServiceManager.Get<IHttpRestService>());
            }
            catch
            {
                _conn = new RestConnection();
            }

            // Accounts runs a new query on every access; returning here or at the next check
            // leaves _initialized unchanged.
            if (Accounts.ToList().Count <= 0)
                return;

            if (_pusher != null && _pusher.State == ConnectionState.Connected)
                return;

            try
            {
                // When the first account has no app key, the connection cache is cleared before
                // Accounts is queried again for the key on the next line.
                if (!Accounts.First().Node.AccountExProperties.HasPusherAppKey)
                {
                    _conn.ClearCache();
                }

                string pusherAppKey = Accounts.First().Node.AccountExProperties.PusherAppKey;

                var options = new PusherOptions { Encrypted = UseSecurePusherCommunication };

                _pusher = new Pusher(pusherAppKey, options);

                // Handlers are hooked before SubscribeBindAndConnect calls Connect, so they are in
                // place for the first connection and state events.
                _pusher.Connected += OnConnected;
                _pusher.Error += OnPusherError;
                _pusher.ConnectionStateChanged += OnPusherConnectionStateChanged;

                // Subscribe to a channel 
                SubscribeBindAndConnect();
            }
            catch (Exception ex)
            {
                // A failure clears the client, so the handlers and Uninitialize skip it;
                // _initialized is still set below.
                _pusher = null;
                Logger.Error(ex);
            }
            _initialized = true;
        }

        /// <summary>
        /// Subscribes to the account channels, binds the activity log handler and connects
        /// (auto refresh needs to be available for at least one account).
        /// </summary>
        private void SubscribeBindAndConnect()
        {
            // Both checks return before Connect, so no connection is opened when the feature is
            // unavailable or the client was not built.
            if (!IsThisFeatureAvailable)
                return;

            if (_pusher == null)
                return;

            // Select is lazy: each Subscribe call happens as the loop below reaches that account,
            // one channel per account.
            var channels = Accounts.Select(account => _pusher.Subscribe(account.Node.AccountExProperties.EventChannelName));

            foreach (var channel in channels)
            {
                try
                {
                    channel.Bind("activity-log-update", OnActivityLogUpdate);
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("Failed to bind a channel {0}", channel.Name), ex);
                }
            }

            _pusher.Connect();
        }

        #region Pusher Events

        #region Pusher State Change Event Handlers

        /// <summary>
        /// Receives event that indicates changes to pusher connection status.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="state">Connection state value indicating current status.</param>
        private void OnPusherConnectionStateChanged(object sender, ConnectionState state)
        {
            ReportStatus(state);
        }

        /// <summary>
        /// Method that reports connection status change.
        /// </summary>
        /// <param name="state">Connection state value indicating current status.</param>
        private void ReportStatus(ConnectionState state)
        {
            // Counts failure states only while online and signed in. Counted calls one to three
            // return; the fourth starts an incident by setting the flag and, after a short wait,
            // the checkpoint. Later calls pass only more than 15 minutes after the checkpoint and
            // then move it: with the checkpoint at minute 0, a failure at minute 10 returns and
            // one at minute 16 moves it to 16.
            try
            {
                // Every return below still runs the finally block, which releases the lock.
                Monitor.Enter(_lock);

                // Make sure we invoke this logic only once per incident of connection failures.
                // We don't need to check it for few different states.
                if (state == ConnectionState.Connected
                    || state == ConnectionState.Connecting
                    || state == ConnectionState.WaitingToReconnect)
                    return;

                var connectionDetails = ServiceManager.Get<IConnectionManager>().ConnectionDetails;
                if (connectionDetails.NetworkStatus != NetworkStatus.Connected)
                    return;

                // Connections to Pusher that failed before login should be skipped (i.e state could have been Connecting
                // and state.NetworkStatus would reflect this "Not Connected" yet).
                if (connectionDetails.SignInStatus != SignInStatus.SignedIn)
                    return;

                // Counted since the last reset; OnConnected sets it back to zero through
                // ResetStatusReportParameters.
                _countStatusDisconnected++;

                if (_countStatusDisconnected < 4)
                    return;

                if (!_pusherConnectionFailureReportedOnce)
                {
                    _pusherConnectionFailureReportedOnce = true;

                    // Random.Next excludes its upper bound, so the wait is 50 to 149 milliseconds,
                    // taken while the lock is held.
                    Thread.Sleep(new Random().Next(50, 150));
                    _lastConnectivityCheckPoint = DateTime.UtcNow;
                    return;
                }

                DateTime currentTimeUtc = DateTime.UtcNow;
                DateTime preReportCheckPointUtc = _lastConnectivityCheckPoint.AddMinutes(_checkpointIntervalMinutes);

                if (currentTimeUtc <= preReportCheckPointUtc)
                    return;

                Thread.Sleep(new Random().Next(150, 200));
                _lastConnectivityCheckPoint = DateTime.UtcNow;
            }
            finally
            {
                Monitor.Exit(_lock);
            }
        }

        #endregion

        /// <summary>
        /// Every error is logged; only the four named codes go on, and of those only over-capacity
        /// causes a two-second wait on the calling thread.
        /// </summary>
        private void OnPusherError(object sender, PusherException error)
        {
            Logger.Error(error);
            if ((int)error.PusherCode != PusherPongNotReceivedCode &&
                (int)error.PusherCode != PusherInactivityCode &&
                (int)error.PusherCode != PusherOverCapacityCode &&
                (int)error.PusherCode != PusherReconnectImmediatelyCode)
                return;

            if (_pusher == null)
                return;

            try
            {
                if ((int)error.PusherCode == PusherOverCapacityCode)
                    Thread.Sleep(2000);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        private void Uninitialize()
        {
            // Does nothing unless Initialize has reached its end; _initialized is not cleared
            // here.
            if (!_initialized) return;
            if (_pusher != null)
            {
                _pusher.Disconnect();
                // The stored socket id is cleared whenever an existing socket is disconnected.
                SocketId = null;
            }
            _conn.Dispose();
        }

        /// <summary>
        /// Gets called when the connection to pusher was successfully established.
        /// </summary>
        /// <param name="sender"></param>
        private void OnConnected(object sender)
        {
            if (_pusher == null)
                return;

            SocketId = _pusher.SocketID;

            // A successful connection ends the current failure incident, so ReportStatus needs
            // four new counted failures before it acts again.
            ResetStatusReportParameters();

            Thread.Sleep(new Random().Next(250, 300));

            var message = new StatusMessageDetail(Resources.PusherConnected, false);
            DisplayStatusMessageEventArgs.Publish(this, message, true);
        }

        /// <summary>
        /// Triggered when the web client receives the 'activity-log-update' event.
        /// </summary>
        /// <param name="data">Contains data sent by the server.</param>
        private void OnActivityLogUpdate(object data)
        {
            // The payload is read as a JSON string; the as cast gives null for any other type.
            JToken activityLogUpdateData = JToken.Parse(data as string);
            if (activityLogUpdateData == null)
                return;

            var wrapper = activityLogUpdateData.ToObject<ActivityLogWrapper>();
            if (wrapper.Type != ActivityLogWrapper.ActivityType1)
                return;

            foreach (var update in wrapper.Updates)
            {
                // A read event is skipped; later updates in the same batch are still handled.
                if (update.EventCategory == ActivityLogEventCategory.CategoryRead)
                    continue;

                // Each update is published as its own event with a one-element change list, in
                // batch order.
                var changes = new List<Events.RestObjectChange> { new Events.RestObjectChange(update) };
                RestObjectChangedEventArgs.Publish(this, new RestObjectChangedEventArgs(changes));
            }
        }

        #endregion

        private IEnumerable<AccountNode> Accounts
        {
            get
            {
                // The result of GetAccounts(true) is used when it is empty or its first account
                // has the auto refresh key; otherwise the query is repeated with false.
                var accounts = _conn.PathRoot.GetAccounts(true).ToList();
                if (accounts.Count == 0 ||
                    accounts.First().IsFeatureAutoRefreshKeyAvailable)
                    return accounts;

                return _conn.PathRoot.GetAccounts(false);
            }
        }

        /// <summary>
        /// Kept in ConfigManager rather than a field: set on connect, cleared on disconnect, and
        /// readable through the public getter.
        /// </summary>
        public string SocketId
        {
            get { return ConfigManager.Instance.GetAppProperty("PusherSocketId"); }
            private set { ConfigManager.Instance.SetTransientAppProperty("PusherSocketId", value); }
        }
    }

}
