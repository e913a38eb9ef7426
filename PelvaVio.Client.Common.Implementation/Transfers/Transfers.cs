/*
 * Runs queued file transfers on two worker threads, one for uploads and one for everything else,
 * and handles pause, cancel and resume requests that arrive as broker events. Jobs enter through
 * Enqueue/EnqueueTask into the shared _running list, and a per-type ready event wakes the matching
 * thread, which takes the first job of its type and calls Process on it. A job whose Process
 * returns false goes back to the tail of the list, so long jobs share their thread in turn. Pause
 * and cancel requests are recorded in _pending and applied at once if the job is waiting in
 * _running; otherwise the worker applies them the next time it picks the job up. Resume work runs
 * separately through _resumeQueue. Dispose sets _cancel, waits for both threads to finish and then
 * disposes the resume queue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Threading.Implementation;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    using Core.Queues;
    using Core.Log;
    using Util;
    using BusinessObjects;
    using Interfaces;
    using Interfaces.Events;
    using Commands;
    using Core.Services;
    using Core.EventBroker;

    class Transfers : IDisposable, IShutdownState, ITransferQueue
    {
        static private ILog Logger = LogManager.GetLogger();

        private Thread _threadUpload;
        private Thread _threadDownload;
        /// <summary>
        /// Carries resume commands, which look up the server's upload info and then feed jobs back
        /// into this object through Enqueue.
        /// </summary>
        private ResumeQueue _resumeQueue = new ResumeQueue();
        /// <summary>
        /// Jobs waiting for a worker, in FIFO order. A job being processed has been taken out of
        /// this list, so searches here miss it until it is re-queued.
        /// </summary>
        private LinkedList<ActiveTransfer> _running = new LinkedList<ActiveTransfer>();
        /// <summary>
        /// Guards _running and makes checking and resetting the ready events one atomic step with
        /// adding a job and setting them.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// Both ready events are manual-reset: they stay signalled until GetNextJob finds no job of
        /// their type and resets them.
        /// </summary>
        private ManualResetEvent _eventUploadReady = new ManualResetEvent(false);
        private ManualResetEvent _eventDownloadReady = new ManualResetEvent(false);
        /// <summary>
        /// Signals shutdown. It is set once by Dispose, then nulled after both threads have been
        /// joined.
        /// </summary>
        private ManualResetEvent _cancel = new ManualResetEvent(false);
        /// <summary>
        /// Maps a transfer id to a requested Paused or Cancelled state that has not yet been
        /// applied to a job.
        /// </summary>
        private Dictionary<string,TransferStatusStates> _pending = new Dictionary<string,TransferStatusStates>();

        #region Constructor

        public Transfers()
        {
            // The thread's start argument passes the TransferType to Execute, which uses it to
            // choose that thread's ready event and job filter.
            _threadUpload = new Thread(this.Execute);
            _threadUpload.Name = "Transfers.Upload";
            _threadUpload.Priority = ThreadPriority.BelowNormal;
            _threadUpload.Start(TransferType.Upload);

            _threadDownload = new Thread(this.Execute);
            _threadDownload.Name = "Transfers.Download";
            _threadDownload.Priority = ThreadPriority.Normal;
            _threadDownload.Start(TransferType.Download);

            // The threads start before this registration, so they can already receive jobs from
            // Enqueue before any broker event comes in.
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Updates the state of teh list of pending transfers
        /// </summary>
        /// <param name="info"></param>
        /// <param name="state"></param>
        private void AddPending(ITransferInfo info, TransferStatusStates state)
        {
            String transferId = info.TransferId;
            ActiveTransfer target = null;
            lock (_pending)
            {
                // A Cancelled entry stays as it is, so a later pause for the same id cannot undo a
                // cancel that has not yet been applied.
                if (!_pending.ContainsKey(transferId))
                    _pending.Add(transferId, state);
                else if (_pending[transferId] != TransferStatusStates.Cancelled)     // once a transfer has been cancelled, we don't want to over-ride it
                {
                    _pending[transferId] = state;
                }
            }

            lock (_lock)
            {
                target = null;
                // Finds the job only if it is waiting in _running. A job that a worker is running
                // right now is not in the list, and its request is applied by CheckPending once it
                // is re-queued.
                foreach (ActiveTransfer transfer in _running)
                {
                    if (transfer.TransferInfo.TransferId == transferId)
                    {
                        target = transfer;
                        break;
                    }
                }
                if (target != null)
                {
                    if (state == TransferStatusStates.Paused)
                    {
                        target.Pause();
                    }
                    else if (state == TransferStatusStates.Cancelled)
                    {
                        target.Cancel();
                    }
                    else
                    {
                        // Only OnPause and OnCancel call this method, and they pass only Paused or
                        // Cancelled.
                        throw new InvalidOperationException();
                    }
                    _running.Remove(target);

                    lock (_pending)
                    {
                        // The request has been applied here, so it is removed to keep the worker
                        // from applying it a second time.
                        _pending.Remove(info.TransferId);
                    }
                }
                else if (state == TransferStatusStates.Cancelled)
                {
                    // A cancelled transfer that is not in memory may still exist only as a paused
                    // or queued resume file; deleting that file stops it from being resumed later.
                    bool processed = false;
                    List <IManagedResumeFile> resumables = new List<IManagedResumeFile>();
                    resumables.AddRange(ServiceManager.Instance.Get<IManagedTempFileService>().GetResumables(FileStatus.Paused));
                    resumables.AddRange(ServiceManager.Instance.Get<IManagedTempFileService>().GetResumables(FileStatus.Queued));
                    foreach (IManagedResumeFile resumeFile in resumables)
                    {
                        if (resumeFile.Id == info.TransferId)
                        {
                            resumeFile.Delete();

                            // Inform the GUI that a transfer has been cancelled
                            ServiceManager.Instance.Get<ITransferStatus>().UpdateStatus(new TransferDetails(info, TransferStatusStates.Cancelled));

                            processed = true;
                            break;
                        }
                    }
                    // If no running job and no resume file matches, the cancel entry stays in
                    // _pending for the worker to apply when the job appears.
                    if (processed)
                    {
                        lock (_pending)
                        {
                            _pending.Remove(info.TransferId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the pending request for the transfer and removes it, so each request is applied
        /// once. The result is NotFound when nothing is pending.
        /// </summary>
        private TransferStatusStates CheckPending(ITransferInfo info)
        {
            String transferId = info.TransferId;
            TransferStatusStates target;
            lock (_pending)
            {
                target = TransferStatusStates.NotFound;
                if (_pending.TryGetValue(transferId, out target))
                { 
                    _pending.Remove(transferId);
                    return target;
                }
                else
                {
                    return TransferStatusStates.NotFound;
                }
            }
        }

        /// <summary>
        /// Does not change the files' state, unlike the event handlers, which move queued files to
        /// Active before enqueueing them.
        /// </summary>
        public void Resume(ManagedResumeFileList files)
        {
            _resumeQueue.Enqueue(new NullStatus(), new ResumeUploadCommand(files, this));
        }

        /// <summary>
        /// An event subscriber method that subscribes to ConnectionChanged 
        /// events. It filters for when a signInStatus of Confirmed as cases
        /// where resumption should be attempted. 
        /// </summary>
        /// <param name="sender">The object that raised the event</param>
        /// <param name="args">The event arguments holding the connection details</param>
        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        private void OnNetworkChange(object sender, ConnectionChangedEventArgs args)
        {
            // Resumption runs only when the user is signed in and the network is connected. Other
            // combinations, such as connected but not yet confirmed, do nothing.
            if (args.Data.SignInStatus == SignInStatus.Confirmed && args.Data.NetworkStatus == NetworkStatus.Connected)
            {
                ManagedResumeFileList queued;
                ManagedResumeFileList paused;
                
                lock (_lock)
                {
                    try
                    {
                        //Get all transfers that are queued or paused.
                        queued = ServiceManager.Instance.Get<IManagedTempFileService>().GetResumables(FileStatus.Queued);
                        paused = ServiceManager.Instance.Get<IManagedTempFileService>().GetResumables(FileStatus.Paused);

                        string userId = UserInfo.Get().Id;

                        // Filter the list to transfers specific to the logged in user and to those with the same type
                        paused = paused.FilterToUser(userId);
                        paused = paused.FilterToType(ResumeType.Upload);

                        queued = queued.FilterToUser(userId);
                        queued = queued.FilterToType(ResumeType.Upload);

                        //Check first that there are uploads to resume.
                        if (queued.Count != 0)
                        {
                            // Marks the files Active before the resume command runs. If that
                            // command fails, its OnError moves them back to Queued.
                            queued.MoveToState(FileStatus.Active);
                            _resumeQueue.Enqueue(new NullStatus(), new ResumeUploadCommand(queued, this));
                        }

                        //Check for paused uploads.
                        if (paused.Count != 0)
                        {
                            // Paused uploads are not restarted here; their state stays Paused and
                            // they go to AddPausedItemsCommand.
                            _resumeQueue.Enqueue(new NullStatus(), new AddPausedItemsCommand(paused));
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure is logged and dropped, so a bad resume attempt never reaches
                        // the event broker.
                        Logger.DebugFormat("Download resume error: {0}", e);
                    }
                }
            }
        }

        [EventSubscription("event://PelvaVio/RequestResume")]
        private void OnResume(object sender, RequestResumeTransferStatusEventArgs requestResume)
        {
            lock (_lock)
            {
                // The first entry's ResumeType picks the command for the whole list. An empty
                // list, or a type other than Upload or DocUpdate, does nothing.
                ManagedResumeFileList filteredTransfers = ServiceManager.Instance.Get<IManagedTempFileService>().GetPausedResumeFile(requestResume.Data.CurrentPath);
                if (filteredTransfers.Count != 0 && filteredTransfers[0].ResumeType == ResumeType.Upload)
                {
                    filteredTransfers.MoveToState(FileStatus.Active);
                    _resumeQueue.Enqueue(new NullStatus(), new ResumeUploadCommand(filteredTransfers, this));
                }
                else if (filteredTransfers.Count != 0 && filteredTransfers[0].ResumeType == ResumeType.DocUpdate)
                {
                    filteredTransfers.MoveToState(FileStatus.Active);
                    // Unlike the upload branch, the filtered list is not passed to this command.
                    _resumeQueue.Enqueue(new NullStatus(), new ResumeUpdateCommand());
                }
            }
        }

        [EventSubscription("event://PelvaVio/RequestPause")]
        private void OnPause(object sender, RequestPauseTransferStatusEventArgs args)
        {
            AddPending(args.Data, TransferStatusStates.Paused);
        }

        /// <summary>
        /// Adds the transfer to the pending set as a cancelled one.
        /// </summary>
        /// <param name="sender">The object that raised the event</param>
        /// <param name="args">The event arguments holding the transfer details</param>
        [EventSubscription("event://PelvaVio/RequestCancelTransfer")]
        private void OnCancel(object sender, RequestCancelTransferStatusEventArgs args)
        {
            AddPending(args.Data, TransferStatusStates.Cancelled);
        }

        /// <summary>
        /// Extract the first job in the matching list that is on the required thread.
        /// Note that this routine also resets these threads events to non-signalled state 
        /// if they are left empty.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="jobReady"></param>
        /// <param name="transfer"></param>
        /// <returns></returns>
        private bool GetNextJob(TransferType type, ManualResetEvent jobReady, out ActiveTransfer transfer)
        {
            transfer = null;

            lock (_lock)
            {
                foreach (ActiveTransfer match in _running)
                {
                    // The upload thread takes only Upload jobs, and the other thread takes every
                    // other type. For example, with [Download A, Upload B] the upload thread gets
                    // B and the download thread gets A.
                    if ((type == TransferType.Upload && match.TransferInfo.TransferType == TransferType.Upload) ||
                        (type != TransferType.Upload && match.TransferInfo.TransferType != TransferType.Upload))
                        return _running.Remove(transfer = match);                    
            }

                // The reset happens under _lock, so it cannot slip in between an EnqueueTask
                // adding a job and setting the event, which would leave a job with no wake-up.
                jobReady.Reset();
                return false;
            }
        }

        private void Execute (object typeArg)
        {
            TransferType type = (TransferType)typeArg;
            ManualResetEvent ready = (type == TransferType.Upload) ? _eventUploadReady : _eventDownloadReady;
            WaitHandle[] wait = new WaitHandle[] { ready, _cancel };

            // WaitAny returns the lowest signalled index. While a ready event is still set, the
            // thread keeps taking jobs even after _cancel is set, and it leaves the loop only once
            // its queue is empty and the event has been reset.
            while (WaitHandle.WaitAny(wait) == 0)
            {
                ActiveTransfer process = null;

                // Returning false means the list had no job of this type and the event has been
                // reset, so the thread goes back to waiting.
                if (!GetNextJob(type, ready, out process) || process == null)
                    continue;

                try
                {
                    // A pause or cancel that arrived while the job was being processed, or while
                    // it waited, is applied now instead of processing it further.
                    TransferStatusStates state = CheckPending(process.TransferInfo);
                    if (state == TransferStatusStates.Cancelled)
                    {
                        process.Cancel();
                    }
                    else if (state == TransferStatusStates.Paused)
                    {
                        process.Pause();
                    }
                    else if (!process.Process())
                    {
                        lock (_lock)
                        {
                            _running.AddLast(process);
                            // The event is set again because GetNextJob may have reset it while
                            // this job was out of the list.
                            ready.Set();
                        }
                    }
                }
                catch (Exception error)
                {
                    // The job that threw is not re-queued, so it is dropped, and the thread keeps
                    // serving the remaining jobs.
                    Logger.Error("Error in transfer", error);
                }
            }
        }

        #endregion

        #region Shutdown

        public void Shutdown()
        {
            this.Dispose();
        }
        #endregion

        #region IDispsoable Members

        public void Dispose()
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);

            // The null check makes a second Dispose or Shutdown call skip the join. Join blocks
            // until each thread has drained its own queue, as described for Execute.
            if (_cancel != null)
            {
                _cancel.Set();
                _threadUpload.Join();
                _threadUpload = null;
                _threadDownload.Join();
                _threadDownload = null;
                _cancel = null;
            }

            if (_resumeQueue != null)
            {
                _resumeQueue.Dispose();
                _resumeQueue = null;
            }
        }
        #endregion

        #region IShutdownState Members

        public WaitHandle ShutdownSignal
        {
            // Returns null after Dispose has finished.
            get { return _cancel; }
        }

        public bool ShutdownState
        {
            get
            {
                // Reads the field once, so a Dispose that nulls _cancel in the meantime cannot
                // cause a null dereference between the check and WaitOne.
                ManualResetEvent cancel = _cancel;
                return cancel == null || cancel.WaitOne(0, false);
            }
        }

        #endregion

        #region ITransferQueue Members

        public void EnqueueTask(TransferCommandBase command, IStatusComplete status)
        {
            lock (_lock)
            {
                // The job receives this object as well as its command and status, and it is queued
                // at the tail of _running.
                ActiveTransfer process = new ActiveTransfer(command, status, this);
                _running.AddLast(process);
                // Only the event for the job's own type is set, so the other thread is not woken
                // for nothing.
                if (process.TransferInfo.TransferType == TransferType.Upload)
                    _eventUploadReady.Set();
                else
                    _eventDownloadReady.Set();
            }
        }

        /// <summary>
        /// Takes the same arguments in the opposite order and passes them to EnqueueTask.
        /// </summary>
        public void Enqueue(IStatusComplete status, TransferCommandBase command)
        {
            this.EnqueueTask(command, status);
        }

        #endregion
    }
}
