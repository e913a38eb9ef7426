/*
 * Keeps the current user's credentials in step with connection-change events from the broker, and
 * raises ConnectionChanged when they change. The constructor seeds the credentials from the
 * connection manager and falls back to UserCredentials.None if that lookup throws. Dispose
 * unsubscribes and resets the credentials to None.
 */
using BelnoRen;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;
using System;
using System.Threading;

namespace PelvaVio.Client.DataModel
{
	public sealed class CurrentLogonUser : IDisposable
	{
		private UserCredentials _credentials;

		public CurrentLogonUser()
		{
			_credentials = UserCredentials.None;

			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);

			try { _credentials = _credentials.ChangeConnection(ServiceManager.Get<PelvaVio.Client.Common.Interfaces.IConnectionManager>().ConnectionDetails); }
			catch { _credentials = UserCredentials.None; }
		}

		public event EventHandler ConnectionChanged;

		public void Dispose()
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
			_credentials = UserCredentials.None;
		}

		public UserCredentials GetCredentials()
		{
			// A CompareExchange with null for both values never changes the field; it only reads
			// the current reference with a full memory fence.
			return Interlocked.CompareExchange(ref _credentials, null, null);
		}

		[EventSubscription("event://PelvaVio/ConnectionChanged")]
		public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
		{
			try
			{
				var sensed = _credentials;
				var newCreds = sensed.ChangeConnection(args.Data);
				// The event fires only when ChangeConnection returned a new object and no other
				// thread replaced _credentials after it was read. The new credentials are passed
				// as the sender.
				if (!ReferenceEquals(sensed, newCreds) && ReferenceEquals(sensed, Interlocked.CompareExchange(ref _credentials, newCreds, sensed)))
				{
					var ev = ConnectionChanged;
					if (ev != null)
						ev(newCreds, EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				PelvaVio.Core.Log.LogManager.GetLogger(this.GetType()).Warn(ex);
			}
		}
	}
}
