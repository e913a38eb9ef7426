/*
 * Collects upload-complete notifications from the event broker and replays them in batches on the
 * owner's thread through ISynchronizeInvoke. OnUploadComplete queues each event under a lock on
 * _events and starts a Send dispatch when none is running. Send drains the queue, raises
 * UploadCompleted with the whole batch and reschedules itself if more events arrived meanwhile. A
 * pause from PauseMessages sets _lockEvents, which blocks new dispatches; disposing that pause
 * drops whatever was queued during it.
 */
using System.Collections.Generic;
using BelnoRen;
using BelnoRen.Core;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;
using System;
using System.ComponentModel;
using System.Threading;

namespace PelvaVio.Client.DataModel.Controllers
{
	public class UploadMonitor : IDisposable
	{
		public delegate void UploadCompleteEventHandler(object sender, UploadCompleteEventArgs[] args);
		
		private readonly ISynchronizeInvoke _owner;
		private readonly List<UploadCompleteEventArgs> _events;
		private IAsyncResult _dispatch;
		private object _lockEvents;

		public UploadMonitor(ISynchronizeInvoke owner)
		{
			_owner = owner;
			_events = new List<UploadCompleteEventArgs>();

			try
			{
				ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
			}
			catch {}
		}

		public void Dispose()
		{
			try
			{
				ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
			}
			catch { }
		}
		
		public event UploadCompleteEventHandler UploadCompleted;

		[EventSubscription("event://PelvaVio/UploadComplete")]
		protected void OnUploadComplete(object sender, UploadCompleteEventArgs args)
		{
			try
			{
				lock (_events)
				{
					_events.Add(args);

					// A dispatch starts only when no pause holds _lockEvents, the previous
					// BeginInvoke has completed and the call came from another thread. Events
					// raised on the owner's own thread stay queued until a later dispatch drains
					// them.
					if (_lockEvents == null && (_dispatch == null || _dispatch.IsCompleted) && _owner.InvokeRequired)
						_dispatch = _owner.BeginInvoke(new ThreadStart(Send), new object[0]);
				}
			}
			catch
			{
				_dispatch = null;
			}
		}

		private void Send()
		{
			try
			{
				UploadCompleteEventArgs[] args;
				lock (_events)
				{
					// Copying and clearing under the lock sends each queued event in exactly one
					// batch, even if more arrive while the handlers run.
					args = _events.ToArray();
					_events.Clear();
				}

				if (this.UploadCompleted != null)
					this.UploadCompleted(_owner, args);

				lock (_events)
				{
					if (_lockEvents == null && _events.Count > 0)
						_dispatch = _owner.BeginInvoke(new ThreadStart(Send), new object[0]);
				}
			}
			catch { }
		}

		public void Clear()
		{
			lock (_events)
				_events.Clear();
		}

		class MessagePause : IDisposable
		{
			private readonly UploadMonitor _uploadMonitor;

			public MessagePause(UploadMonitor uploadMonitor)
			{
				_uploadMonitor = uploadMonitor;

				// Only the first pause takes ownership. If _lockEvents is already set, this
				// instance leaves it unchanged, so disposing it neither resumes dispatch nor
				// clears the queue.
				lock (_uploadMonitor._events)
					Interlocked.CompareExchange(ref _uploadMonitor._lockEvents, this, null);
			}

			public void Dispose()
			{
				object original;
				lock (_uploadMonitor._events)
				{
					original = Interlocked.CompareExchange(ref _uploadMonitor._lockEvents, null, this);
					if (ReferenceEquals(original, this) && _uploadMonitor._events.Count > 0)
						_uploadMonitor._events.Clear();
				}
			}
		}

		public IDisposable PauseMessages()
		{
			return new MessagePause(this);
		}
	}
}
