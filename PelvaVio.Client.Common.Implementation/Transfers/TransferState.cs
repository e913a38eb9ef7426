/*
 * Keeps upload transfers for the one user currently signed in and discards work meant for anyone
 * else. A TransferStateForUser holds that user's active transfers in a dictionary by id, plus a
 * threaded queue that repeatedly calls DoWork until each task stops running. OnUserSignIn swaps in
 * a new per-user state whenever the user id changes, disposing the old one. Every swap and every
 * enqueue happens under _userSync. The broker's unlock request is vetoed while a transfer for that
 * document is still unfinished. EnqueueUploads locks each document on the server while building
 * tasks, gathers the per-file failures, and throws one exception that lists them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BelnoRen.Client;
using BelnoRen.Exceptions;
using BelnoRen.Proto;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading.Interfaces;
using System.Threading;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    internal class TransferState : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        //// ReSharper disable InconsistentNaming
        private readonly object _userSync;
        /// <summary>
        /// A signed-out user, used as the starting state and by Dispose to tear down whichever
        /// user's state is current.
        /// </summary>
        private readonly CurrentUserInfo _logoff;
        private TransferStateForUser _user;
        //// ReSharper restore InconsistentNaming

        public TransferState()
        {
            _userSync = new object();
            _logoff = new CurrentUserInfo(new ConnectionDetails(NetworkStatus.ConnectionToServer, SignInStatus.NotSignedIn, ""));
            _user = new TransferStateForUser(_logoff);
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }

        public void Dispose()
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
            // Passing _logoff through OnUserSignIn disposes the current user's state if its id
            // differs, and leaves a state that is not signed in.
            OnUserSignIn(_logoff);
        }

        public void OnUserSignIn(CurrentUserInfo user)
        {
            lock (_userSync)
            {
                // State is replaced only when the user id changes, so the same user signing in
                // again keeps the existing queue and transfers. SignIn, which recovers leftover
                // uploads, runs only for a signed-in user.
                if (user.UserId != _user.UserId)
                {
                    _user.Dispose();
                    _user = new TransferStateForUser(user);
                    if (user.SignedIn)
                        _user.SignIn();
                }
            }
        }

        [EventSubscription("event://PelvaVio/UnlockRequested")]
        protected void OnUnlockRequested(object sender, UnlockRequestedEventArgs args)
        {
            // Cancels the unlock while any unfinalized transfer still targets this document.
            if (_user != null && !_user.CanReleaseLock(args.DocumentUUID))
            {
                args.Cancel();
            }
        }

        public void Enqueue(TransferProcess task)
        {
            lock (_userSync)
            {
                // A task whose user is no longer current, for example one created before a user
                // switch, is disposed instead of queued.
                if (task.User.UserId == _user.UserId)
                    _user.Enqueue(task);
                else
                    task.Dispose();
            }
        }

        public void EnqueueUploads(CurrentUserInfo user, IEnumerable<FileUploadData> uploads)
        {
            List<String> errors = null;
            // The list is created on the first failure, so a null list after the loop means every
            // upload produced a task.
            Action<KeyValuePair<FileUploadData, Exception>> onError =
                (kv) =>
                {
                    errors = errors ?? new List<string>();
                    var fileName = Path.GetFileName(kv.Key.LocalFile);
                    Logger.Error("Unable to upload file: " + fileName, kv.Value);
                    errors.Add(String.Format("{0}: {1}", fileName, kv.Value.Message));
                };
            lock (_userSync)
            {
                if (user.UserId == _user.UserId)
                {
                    // CreateTasks is lazy. Its server lock calls and onError callbacks actually
                    // run here, inside the lock, when EnqueueAll copies the sequence or when the
                    // foreach below walks it.
                    _user.EnqueueAll(CreateTasks(user, uploads, onError));
                }
                else
                    foreach (var upload in CreateTasks(user, uploads, onError))
                        upload.Dispose();
            }
            // Thrown only after the lock is released and every upload has been tried. Each line
            // reads "file name: message" for one failed file, while the uploads that succeeded
            // stay queued.
            if (errors != null && errors.Count > 0)
            {
                throw new CreateUploadFailedException(String.Format("Unable to upload one or more files for the following reason(s):\r\n{0}", String.Join(Environment.NewLine, errors.ToArray())));
            }
        }

        private IEnumerable<TransferProcess> CreateTasks(CurrentUserInfo user, IEnumerable<FileUploadData> uploads, Action<KeyValuePair<FileUploadData, Exception>> onError)
        {
            foreach (var upload in uploads)
            {
                TransferProcess task;
                try
                {
                    // A failure here, either locking the document on the server or building the
                    // task, goes to onError and skips only this upload.
                    var serverDoc = ServiceManager.Get<IServerLockManager>().Lock(upload.DocUpload, upload.DocUpload.VersionExProperties.Version.ToString());
                    // When the server returns the document under a different name, the task is
                    // built with the server's document in DocUpload.
                    if (serverDoc.Name != upload.DocUpload.Name)
                    {
                        var fud = upload;
                        fud.DocUpload = serverDoc;
                        task = new TransferProcess(user, fud);
                    }
                    else
                        task = new TransferProcess(user, upload);
                }
                catch (Exception exception)
                {
                    onError(new KeyValuePair<FileUploadData, Exception>(upload, exception));
                    continue;
                }
                task.BeforeUpload = upload.BeforeUpload;
                yield return task;
            }
        }

        public TransferProcess EnqueueUpload(CurrentUserInfo user, IStatusComplete status, NodeResponse.Types.Message document, NodeResponse.Types.Message uploadNode, string filePath, bool silent)
        {
            // if we fail here we throw an exception and die
            // if we succeed - then we have the server document
            ServiceManager.Get<IServerLockManager>().Lock(document, null);
            TransferProcess task = new TransferProcess(user, document, uploadNode, filePath, silent) { ReportStatus = status };
            Enqueue(task);
            return task;
        }

        public TransferProcess[] GetTransfers(CurrentUserInfo user)
        {
            lock (_userSync)
            {
                if (_user.UserId == user.UserId)
                    return _user.GetTransfers();
            }
            // Returns an empty array when the asked-for user is not the current one.
            return new TransferProcess[0];
        }

        internal class TransferStateForUser
        {
            private readonly CurrentUserInfo _user;
            private readonly Dictionary<String, TransferProcess> _active;
            private readonly ThreadedQueue<TransferProcess> _worker;

            public TransferStateForUser(CurrentUserInfo user)
            {
                _user = user;
                _active = new Dictionary<String, TransferProcess>();
                // DoWork and OnError are the callbacks given to this queue.
                _worker = new ThreadedQueue<TransferProcess>(DoWork, OnError, "upload_", 10);
            }

            public void Dispose()
            {
                // Disposes the queue first, then disposes and clears every tracked transfer under
                // the _active lock.
                _worker.Dispose();
                lock (_active)
                {
                    foreach (var transfer in _active.Values)
                        transfer.Dispose();
                    _active.Clear();
                }
            }

            public String UserId { get { return _user.UserId; } }

            public TransferProcess[] GetTransfers()
            {
                // Returns a snapshot, so callers can iterate without holding the lock.
                lock (_active)
                    return new List<TransferProcess>(_active.Values).ToArray();
            }

            public void SignIn()
            {
                //// kickoff failed uploads from last time they signed in
                foreach (var mauFile in Directory.GetFiles(_user.WorkingDirectory, "*.upload", SearchOption.TopDirectoryOnly))
                {
                    try
                    {
                        // Rebuilds one transfer from each top-level *.upload file in the working
                        // directory. A file that fails is logged and the rest are still recovered.
                        Enqueue(new TransferProcess(_user, mauFile));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error recovering upload for: " + mauFile, ex);
                    }
                }
                try
                {
                    // Any error while moving legacy folders is swallowed so that sign-in still
                    // completes.
                    MoveLegacyFailures();
                }
                catch
                {
                }
            }

            private void MoveLegacyFailures()
            {
                // we shouldn't ever get to this line because we clean these folders
                // out when the app gets closed.  Keeping the code for safety in case things
                // go awry
                bool move = true;
                string cancelledPath = Path.Combine(_user.WorkingDirectory, "Cancelled");
                if (Directory.Exists(cancelledPath))
                {
                    foreach (string cancelledFile in Directory.GetFiles(cancelledPath))
                    {
                        // The call comes before && so every file is attempted even after a
                        // failure. With files a, b and c where only b fails, all three are tried,
                        // move ends false, and the folder is kept.
                        move = UploadToBelnoRen.MoveToCanceledFolder(cancelledFile) && move;
                    }
                    try
                    {
                        if (move)
                        {
                            // Directory.Delete here is not recursive, so a folder that still holds
                            // files throws, and that is caught below.
                            Directory.Delete(cancelledPath);
                        }
                    }
                    catch (Exception)
                    {
                        // nothing we can do here if we can't delete them
                    }
                }
                // Reset so that the Failed folder is judged only on its own files.
                move = true;
                string failedPath = Path.Combine(_user.WorkingDirectory, "Failed");
                if (Directory.Exists(failedPath))
                {
                    foreach (var failedFile in Directory.GetFiles(failedPath))
                    {
                        move = UploadToBelnoRen.MoveToFailedFolder(failedFile) && move;
                    }
                    try
                    {
                        if (move)
                        {
                            Directory.Delete(failedPath);
                        }
                    }
                    catch (Exception)
                    {
                        // nothing we can do here if we can't delete them
                    }
                }
            }

            internal void EnqueueAll(IEnumerable<TransferProcess> allTasks)
            {
                // Enumerates the sequence once, so the same task instances go into both _active
                // and the queue.
                var taskList = new List<TransferProcess>(allTasks);
                lock (_active)
                {
                    // The indexer overwrites an existing entry, so a task with a duplicate id
                    // replaces the earlier one.
                    foreach (var task in taskList)
                        _active[task.Id] = task; // it will have to exist eventually
                }
                _worker.Enqueue(taskList, true);
            }

            internal void Enqueue(TransferProcess task)
            {
                lock (_active)
                    _active[task.Id] = task; // it will have to exist eventually
                _worker.Enqueue(task, true);
            }

            private void DoWork(TransferProcess task)
            {
                // Each call advances the task one step. A task that is still running is queued
                // again for its next step, a finalized one is dropped from _active, and one that
                // is neither stays tracked but is not queued.
                task.Step();
                if (task.IsRunning)
                    _worker.Enqueue(task, true);
                else if (task.IsFinalized)
                {
                    lock (_active)
                        _active.Remove(task.Id);
                }
            }

            private void OnError(TransferProcess task, Exception exception)
            {
                ExceptionHandling.Instance.OnError(String.Format("Failed to upload {0}\r\nReason: {1}", task.Name, exception.Message), exception);
            }

            public bool CanReleaseLock(string documentUuid)
            {
                List<TransferProcess> active;
                lock (_active)
                {
                    // Takes a snapshot under the lock and checks it outside, so the lock is not
                    // held during the comparison.
                    active = new List<TransferProcess>(_active.Values);
                }
                foreach (var transfer in active)
                {
                    if (!transfer.IsFinalized && transfer.DocumentId == documentUuid)
                        return false;
                }
                return true;
            }
        }
    }
}
