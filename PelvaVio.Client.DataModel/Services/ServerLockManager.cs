/*
 * Exposes server document locking through a per-connection UserLockManager that exists only while
 * the credentials can connect. Registration for connection events and the first OpenUser are
 * deferred until the loader reports load complete. After that, each connection change rebuilds or
 * clears the lock manager when the credentials instance changes. Every lock operation reads the
 * field once into a local and throws UnauthorizedAccessException when no manager is present.
 */
using System;
using BelnoRen.Proto;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.DataModel.Services
{
	[ServiceImplementation(typeof (IServerLockManager), ServiceLocation.Local, Priority = ServiceLoadPriority.High)]
	class ServerLockManager : IServerLockManager, IDisposable
	{
		static readonly ILog Logger = LogManager.GetLogger();

		UserCredentials _credentials;
		UserLockManager _lockManager;

		ServerLockManager()
		{
			_credentials = UserCredentials.None;
			_lockManager = null;
			// Until LoadComplete fires, _lockManager stays null and every lock operation throws
			// UnauthorizedAccessException.
			PelvaVio.Core.Loader.Instance.LoadComplete += delegate
			{
					ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);  
					OpenUser(ServiceManager.Get<IConnectionManager>().ConnectionDetails);
			};
		}

		public void Dispose()
		{
			// Only unsubscribes from events; the current lock manager is left in place.
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
		}

		[EventSubscription("event://PelvaVio/ConnectionChanged")]
		protected void OnNetworkChange(object sender, ConnectionChangedEventArgs args)
		{
			try
			{
				OpenUser(args.Data);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		void OpenUser(ConnectionDetails details)
		{
			// A same-instance result means the connection change did not alter the credentials, so
			// the existing manager is kept.
			UserCredentials curcred = _credentials.ChangeConnection(details);
			if (ReferenceEquals(curcred, _credentials))
			{
				return;
			}
			_credentials = curcred;
			// Credentials that cannot connect leave no manager, which is what makes the operations
			// below throw. A replaced manager is simply dropped here, without disposal.
			_lockManager = curcred.CanConnect ? new UserLockManager(curcred) : null;
		}

		#region IServerLockManager implementation
		public NodeResponse.Types.Message Lock(NodeResponse.Types.Message document, string versionId = null)
		{
			// Copying the field to a local means a concurrent OpenUser cannot turn it null between
			// the check and the call.
			UserLockManager man = _lockManager;
			if (man == null)
			{
				throw new UnauthorizedAccessException();
			}

			return man.Lock(document, versionId);
		}

		public bool DocumentInUse(NodeResponse.Types.Message document)
		{
			UserLockManager man = _lockManager;
			if (man == null)
			{
				throw new UnauthorizedAccessException();
			}

			return man.DocumentInUse(document);
		}

		public NodeResponse.Types.Message RequestUnlock(NodeResponse.Types.Message document)
		{
			UserLockManager man = _lockManager;
			if (man == null)
			{
				throw new UnauthorizedAccessException();
			}

			return man.RequestUnlock(document);
		}

        /// <summary>
        /// Same as the overload above, but the bypassVeto flag is passed through to the manager.
        /// </summary>
        public NodeResponse.Types.Message RequestUnlock(NodeResponse.Types.Message document, bool bypassVeto)
        {
            UserLockManager man = _lockManager;
            if (man == null)
            {
                throw new UnauthorizedAccessException();
            }

            return man.RequestUnlock(document, bypassVeto);
        }

		public NodeResponse.Types.Message ForceUnlock(NodeResponse.Types.Message document)
		{
			UserLockManager man = _lockManager;
			if (man == null)
			{
				throw new UnauthorizedAccessException();
			}

			return man.ForceUnlock(document);
		}

		public void RestoreLockData()
		{
			// As with the calls above, when offline this throws UnauthorizedAccessException.
			UserLockManager man = _lockManager;
			if (man == null)
			{
				throw new UnauthorizedAccessException();
			}
            man.RestoreLockData();
		}

		public void RemoveLockFromCache(NodeResponse.Types.Message document)
		{
			UserLockManager man = _lockManager;
			if (man == null)
			{
				throw new UnauthorizedAccessException();
			}
			man.RemoveLockFromCache(document);
		}
		#endregion
	}
}
