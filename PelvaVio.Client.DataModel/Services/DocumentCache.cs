/*
 * Keeps one UserCache for the current connection state and routes document reads, saves, opens and
 * removals to it. The constructor subscribes to connection-change events and opens a cache for the
 * present connection. Each change of credentials swaps in a new UserCache under the write lock and
 * disposes the old one, while every other call takes only the read lock. A timer forwards ticks to
 * the current cache whenever the credentials can connect. Dispose stops the timer and then
 * switches to an offline, signed-out connection.
 */
using System;
using System.IO;
using System.Threading;
using CSharpTest.Net.Synchronization;
using BelnoRen.Proto;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Utility;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.DataModel.Services
{
	[ServiceImplementation(typeof (IDocumentCache))]
	class DocumentCache : IDocumentCache, IDisposable
	{
		/// <summary>
		/// Guards OnTimer so that a tick arriving while the previous one still runs is skipped
		/// rather than run alongside it.
		/// </summary>
		readonly object _timerSync;
		/// <summary>
		/// The write lock is held only while OpenUser replaces the credentials and cache, and
		/// disposal happens inside it, so a cache is not disposed while a read-locked call into it
		/// is running.
		/// </summary>
		readonly ILockStrategy _lock;
		UserCredentials _credentials;
		UserCache _userCache;
		/// <summary>
		/// Time of the last long poll, which OnTimer compares with the current time.
		/// </summary>
		DateTime _lastTimerTick;
		Timer _timer;

		public DocumentCache()
		{
			_timerSync = new object();
			_lock = new ReaderWriterLocking();
			_credentials = UserCredentials.None;
			// This cache, built from None credentials, keeps User non-null until OpenUser installs
			// a cache for real credentials.
			_userCache = new UserCache(_credentials);

			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
			OpenUser(ServiceManager.Get<IConnectionManager>().ConnectionDetails);
			_lastTimerTick = DateTime.UtcNow;
			// The first tick comes after 10 s and then one every 5 s.
			_timer = new Timer(OnTimer, null, 10000, 5000);
		}

		public void Dispose()
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
			try
			{
				ManualResetEvent x = new ManualResetEvent(false);
				// Timer.Dispose signals x once any running callback has finished, so waiting here
				// keeps OnTimer from touching a cache that is disposed below.
				_timer.Dispose(x);
				if (!x.WaitOne(30000))
				{
					Logger.Warn("Unable to stop file scan timer.");
				}
			}
			catch
			{ }
			// The cache is replaced and disposed only if the offline, signed-out state yields a
			// different credentials instance.
			OpenUser(new ConnectionDetails(NetworkStatus.Offline, SignInStatus.SignedOut, ""));
		}

		[EventSubscription("event://PelvaVio/ConnectionChanged")]
		protected void OnNetworkChange(object sender, ConnectionChangedEventArgs args)
		{
			try
			{
				OpenUser(args.Data);
			}
			catch(Exception ex)
			{
				Logger.Error(ex);
			}
		}

		void OpenUser(ConnectionDetails details)
		{
			UserCache oldCache;
			UserCredentials curcred;
			using (_lock.Write())
			{
				// ChangeConnection hands back the same instance when nothing relevant changed, and
				// reference equality is the test for keeping the current cache.
				curcred = _credentials.ChangeConnection(details);
				if (!ReferenceEquals(curcred, _credentials))
				{
					_credentials = curcred;
					oldCache = _userCache;
					try
					{
						// The replacement is built before the old cache is disposed in the finally
						// block.
						_userCache = new UserCache(_credentials);
						GC.KeepAlive(oldCache);
					}
					finally
					{
						if(oldCache != null)
							oldCache.Dispose();
					}
				}
			}
		}

		static readonly ILog Logger = LogManager.GetLogger();

		UserCache User { get { return _userCache; } }

		public Stream ReadFromCache(FileNode doc)
		{
			using (_lock.Read())
			{
				return User.ReadFromCache(doc);
			}
		}

		public void SaveToFile(FileNode doc, string fileName, Action<int> progress)
		{
			using (_lock.Read())
			{
				User.SaveToFile(doc, fileName, progress);
			}
		}

		public bool OpenFromCache(FileNode doc, string verb, Action<int> progress, out Exception error)
		{
            using (_lock.Read())
            {
                return User.OpenFromCache(doc, verb, progress, out error);
            }
		}

        public bool OpenWith(FileNode doc, EventHandler<System.ComponentModel.DoWorkEventArgs> onExecute, Action<int> progress, out Exception error)
        {
            using (_lock.Read())
            {
                return User.OpenWith(doc, onExecute, progress, out error);
            }
        }

		public void RemoveCache(FileNode doc)
		{
			using (_lock.Read())
			{
				User.RemoveCache(doc);
			}
		}

		void OnTimer(object state)
		{
			bool lockTaken = false;
			try
			{
				// TryEnter does not wait, so an overlapping tick returns at once instead of
				// queuing.
				Monitor.TryEnter(_timerSync, ref lockTaken);
				if (!lockTaken)
				{
					return;
				}

				
				DateTime current;
				bool longPoll;
				// _lastTimerTick is written under the read lock, but _timerSync already keeps
				// ticks from running together.
				using (_lock.Read())
				{
					current = DateTime.UtcNow;
					// Ticks come about every 5 s, so a tick becomes a long poll only when it lands
					// just past 5 s after the last one. For example, a last long poll at 10.00 s
					// and a tick at 15.02 s give 5.02 > 5.
					longPoll = (current - _lastTimerTick).TotalSeconds > 5;
					if (longPoll)
						_lastTimerTick = current;

					if (_credentials.CanConnect)
						User.OnTimer(longPoll);
				}
			}
			catch (Exception ex)
			{
				LogManager.GetLogger().Error(ex);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(_timerSync);
				}
			}
		}
	}
}
