/*
 * Central service that maps queue names to work queues and routes each document operation to the
 * matching queue. Two immediate queues, normal and silent, exist from the start, and any other
 * name gets a new pending queue on first use. Each call looks up the queue under the table lock,
 * then runs the operation under the queue's own lock and, for most edits, publishes a
 * queue-updated event. Upload and move tasks are wrapped in StatusMonitor, so a completion is
 * reported even when the task returns without one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BelnoRen.Client;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Implementation.Queue;
using PelvaVio.Client.Common.Implementation.Transfers;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Log;
using System.Windows.Forms;
using PelvaVio.Core.Constants;

namespace PelvaVio.Client.Common.Implementation.Queue
{
	[ServiceImplementation(
		ServiceLocation.Local,
		ServiceConfiguration.SingleGlobalInstance, typeof(IQueueManager))]
	internal class QueueManager : IQueueManager
	{
		private static ILog Logger = LogManager.GetLogger();

		private Dictionary<QueueName, IWorkQueue> _queues;

		/// <summary>
		/// Wraps a task's status object. Every report is forwarded to the caller's status, and a
		/// completion also marks the monitor done and publishes a queue-updated event.
		/// </summary>
		private class StatusMonitor : IStatusComplete
		{
			#region IStatusComplete Members

			WaitHandle IStatusComplete.CancelHandle
			{
				get { return _inform.CancelHandle; }
			}

			CancelReason IStatusComplete.CancelReason
			{
				get { return _inform.CancelReason; }
			}

			#endregion

			private readonly QueueName _queue;
			private readonly ExecuteTaskDelegate _task;
			private IStatusComplete _inform;
			private bool _completed;

			public static ExecuteTaskDelegate CreateTask(QueueName queue, ExecuteTaskDelegate task)
			{
				StatusMonitor monitor = new StatusMonitor(queue, task);
				return monitor.Execute;
			}

			private StatusMonitor(QueueName queue, ExecuteTaskDelegate task)
			{
				_completed = false;
			    _inform = null;
				_queue = queue;
				_task = task;
			}

			private void Execute(IStatusComplete status)
			{
				_inform = status;
				// From here on the task reports to this monitor, so its own ReportComplete call
				// sets _completed and the fallbacks below are skipped. For example, the pending
				// UploadTask reports success or failure itself, so no second completion is sent.
				status = this;
				try
				{
					_completed = false;
					_task(status);
					if (!_completed)
					{
						// A task that returns without reporting is treated as a success.
						status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
					}
				}
				catch (OperationCanceledException)
				{
					if (!_completed)
					{
						// Cancellation is reported as Canceled and not rethrown, while other
						// exceptions are reported and then rethrown to the caller.
						status.ReportComplete(new CompleteDetail(CompleteStatus.Canceled));
					}
				}
				catch (System.Exception ex)
				{
					if (!_completed)
					{
						status.ReportComplete(new CompleteDetail(ex));
					}
					throw;
				}
			}

			#region IStatusComplete Members

			void IStatusComplete.ReportComplete(CompleteDetail details)
			{
				_completed = true;
				_inform.ReportComplete(details);
				DataQueueUpdatedEventArgs.Publish(_queue, null);
			}

			#endregion

			#region IStatus Members

			void IStatus.ClearStatus()
			{
				_inform.ClearStatus();
			}

			void IStatus.ReportData(object data)
			{
				_inform.ReportData(data);
			}

			void IStatus.ReportError(ErrorDetail error)
			{
				_inform.ReportError(error);
			}

			void IStatus.ReportProgress(ProgressDetail progress)
			{
				_inform.ReportProgress(progress);
			}

			void IStatus.ReportStatus(StatusDetail status)
			{
				_inform.ReportStatus(status);
			}

			#endregion
		}

		public QueueManager()
		{
			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
			_queues = new Dictionary<QueueName, IWorkQueue>();
			QueueName normal = new PelvaVio.Client.Common.Interfaces.ImmediateQueue();
			_queues.Add(normal, new ImmediateQueue(normal));
			// The silent variant is a second, separate entry with its own ImmediateQueue instance.
			normal = normal.MakeSilent();
			_queues.Add(normal, new ImmediateQueue(normal));
		}

		private IWorkQueue GetQueue(QueueName name)
		{
			IWorkQueue queue;
			// Creation is enabled here, so an unknown name yields a new empty pending queue
			// instead of an error.
			QueueNotFoundException.Assert(TryGetQueue(name, true, out queue), name);
			return queue; 
		}

		private bool TryGetQueue(QueueName name, bool canCreate, out IWorkQueue queue)
		{
			queue = null;
			lock (_queues)
			{
				if (!_queues.TryGetValue(name, out queue))
				{
					if (canCreate)
					{
						// The new pending queue is stored and returned in one step inside the
						// table lock, so two threads asking for the same new name share one queue.
						_queues.Add(name, queue=new PendingQueue());
					}
				}
			}
			return queue != null;
		}

		#region IQueueManager Members

		public void CommitQueue(QueueName name, FixUpOnCommitDelegate fixUp)
		{
			IWorkQueue queue = null;
			IPendingQueue pending;
			lock (_queues)
			{
				if (!_queues.TryGetValue(name, out queue))
				{
					// Committing a name that was never used does nothing.
					return;
				}
				pending = queue as IPendingQueue;
				// Committing an immediate queue throws, and leaves it in the table.
				NonCommitQueueException.Assert(pending != null, name);

				// The queue is removed before committing, so the name starts over with a fresh
				// pending queue on its next use. The table lock stays held while Commit runs, so
				// other threads' lookups wait until it finishes.
				_queues.Remove(name);

				lock (pending)
				{
					pending.Commit(fixUp);
				}
			}
		}

		public void UpdateDocument(QueueName name, DocInfo document)
		{
			IWorkQueue queue = GetQueue(name);
			lock (queue)
			{
				queue.UpdateDocument(document);
			}

			DataQueueUpdatedEventArgs.Publish(name, null);
		}

		public void DeleteDocument(QueueName name, DocInfo document)
		{
			IWorkQueue queue = GetQueue(name);
			lock (queue)
			{
				queue.DeleteDocument(document);
			}

			DataQueueUpdatedEventArgs.Publish(name, null);
		}

		public void DeleteDocument(QueueName name, params DocInfoInfo[] document)
		{
			IWorkQueue queue = GetQueue(name);
			lock (queue)
			{
				queue.DeleteDocument(document);
			}

			DataQueueUpdatedEventArgs.Publish(name, null);
		}

		public void Download(IStatusComplete status, QueueName queue, DocInfoInfo document, IManagedTempFile file)
		{
			// Unlike upload and move, the download task is not wrapped in StatusMonitor, so no
			// queue-updated event follows it.
			ExecuteTaskDelegate task = CreateDownloadTask(queue, document, file);
			task(status);
		}

		public ExecuteTaskDelegate CreateDownloadTask(QueueName queue, DocInfoInfo document, IManagedTempFile file)
		{
			ExecuteTaskDelegate task;
			IWorkQueue wq = GetQueue(queue);
			// Locks the work queue, as the other members do.
			lock (wq)
			{
				task = wq.CreateDownloadTask(document, file);
			}
			return task;
		}

		public ExecuteTaskDelegate CreateUploadTask(QueueName queue, DocUpload document)
		{
			ExecuteTaskDelegate task;
			IWorkQueue wq = GetQueue(queue);
			lock (wq)
			{
				task = StatusMonitor.CreateTask(queue, wq.CreateUploadTask(document));
			}
			return task;
		}

		public ExecuteTaskDelegate CreateMoveTask(QueueName queue, MoveDocument document)
		{
			ExecuteTaskDelegate task;
			IWorkQueue wq = GetQueue(queue);
			lock (wq)
			{
				task = StatusMonitor.CreateTask(queue, wq.CreateMoveTask(document));
			}
			return task;
		}

		public void Upload(IStatusComplete status, QueueName queue, DocUpload document)
		{
			// Runs the task on the calling thread.
			ExecuteTaskDelegate task = CreateUploadTask(queue, document);
			task(status);
		}

		public void Move(IStatusComplete status, QueueName queue, MoveDocument document)
		{
			ExecuteTaskDelegate task = CreateMoveTask(queue, document);
			task(status);
		}

		public void SaveNote(QueueName name, NoteInfo note)
		{
			IWorkQueue queue;
			QueueNotFoundException.Assert(TryGetQueue(name, true, out queue), name);

			lock (queue)
			{
				queue.SaveNote(note);
			}
			DataQueueUpdatedEventArgs.Publish(name, null);
		}

		public NoteInfo GetNote(QueueName name)
		{
			IWorkQueue queue;
			QueueNotFoundException.Assert(TryGetQueue(name, true, out queue), name);

			NoteInfo note;
			lock (queue)
			{
				note = queue.Note;
			}
			return note;
		}

		public void ClearQueue(QueueName queue)
		{
			lock (_queues)
			{
				// Drops the queue from the table; a later lookup by this name builds a new empty
				// pending queue.
				_queues.Remove(queue);
			}
			DataQueueUpdatedEventArgs.Publish(queue, null);
		}

		public DocInfoList GetQueueContents(QueueName name)
		{
			IWorkQueue queue;
			if (!TryGetQueue(name, false, out queue))
			{
				// Reading an unknown name does not create a queue; it returns an empty list.
				return new DocInfoList(new Dictionary<string, IDocument>());
			}

			DocInfoList list;
			lock (queue)
			{
				list = queue.Contents;
			}
			return list;
		}

		#endregion
		#region IDisposable Members

		public void Dispose()
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
			lock (_queues)
			{
				try
				{
					// Each queue is disposed in its own try, so a failure is logged and the
					// remaining queues are still disposed.
					foreach (IWorkQueue queue in _queues.Values)
					{
						try
						{
							queue.Dispose();
						}
						catch (System.Exception ex)
						{
							Logger.Error(ex);
						}
					}
				}
				catch (System.Exception ex)
				{
					Logger.Error(ex);
				}
				_queues.Clear();
				// With the table set to null, any later call that locks it throws.
				_queues = null;
			}
		}

		#endregion
	}
}
