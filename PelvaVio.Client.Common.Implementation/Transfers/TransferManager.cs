/*
 * Coordinates uploads, downloads, moves and update downloads for the signed-in user on top of a
 * shared transfer state. Once the loader finishes, it joins the event broker, where connection
 * changes swap the current user and pause, resume and cancel requests are recorded on the matching
 * transfer. Document uploads pass from an upload task that splits them to BeginDocUpload, which
 * computes file details and saves the record. BeginExistingDocUpload then reads the server's
 * upload node and queues the transfer. On each sign-in, uploads left in resume files are
 * restarted. Entry points copy _currentUser once, so a single operation keeps seeing the same
 * user.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BelnoRen;
using BelnoRen.Client;
using BelnoRen.Core;
using BelnoRen.Net.Http;
using BelnoRen.Proto;
using BelnoRen.Rest;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Implementation.Transfers.Tasks;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    [ServiceImplementation(ServiceLocation.Local, ServiceConfiguration.Operational, typeof(ITransferManager))]
    public class TransferManager : IDisposable, ITransferManager
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        readonly TransferState _state;
        CurrentUserInfo _currentUser;
        /// <summary>
        /// Holds the compression and chunk thresholds; it keeps the default until a signed-in
        /// connection update fetches the server's values.
        /// </summary>
        BusinessObjects.ServerInfo _serverInfo;

        public TransferManager()
        {
            _state = new TransferState();
            _currentUser = new CurrentUserInfo();
            _serverInfo = BusinessObjects.ServerInfo.Default;
            // Broker registration and the first connection update are deferred until the loader
            // reports completion.
            PelvaVio.Core.Loader.Instance.LoadComplete += Instance_LoadComplete;
        }

        public void Dispose()
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
            _state.Dispose();
        }

        void Instance_LoadComplete(object sender, EventArgs e)
        {
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            UpdateConnectionInfo();
        }

        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        void OnNetworkChange(object sender, ConnectionChangedEventArgs args)
        {
            // The user object is replaced rather than modified, so code holding an earlier copy
            // keeps a consistent user.
            Interlocked.Exchange(ref _currentUser, new CurrentUserInfo(args.Data));
            UpdateConnectionInfo();
        }

        [EventSubscription("event://PelvaVio/RequestResume")]
        void OnResume(object sender, RequestResumeTransferStatusEventArgs args)
        {
            AddPending(args.Data, TransferStatusStates.Inline);
        }

        [EventSubscription("event://PelvaVio/RequestPause")]
        void OnPause(object sender, RequestPauseTransferStatusEventArgs args)
        {
            AddPending(args.Data, TransferStatusStates.Paused);
        }

        [EventSubscription("event://PelvaVio/RequestCancelTransfer")]
        void OnCancel(object sender, RequestCancelTransferStatusEventArgs args)
        {
            AddPending(args.Data, TransferStatusStates.Cancelled);
        }

        void AddPending(ITransferInfo info, TransferStatusStates state)
        {
            if (info != null)
            {
                TransferProcess existing = null;
                // Only the current user's transfers are searched; a null info, an unknown id or a
                // finalized transfer leaves everything unchanged.
                foreach (var item in _state.GetTransfers(_currentUser))
                {
                    if (item.Id == info.TransferId)
                    {
                        existing = item;
                        break;
                    }
                }

                if (existing != null && !existing.IsFinalized)
                {
                    // The process is locked so that its status and requested status are read and
                    // changed together.
                    lock (existing)
                    {
                        if (existing.RequestStatus != state)
                        {
                            // Only a transfer that is currently Paused is queued again once a
                            // different request has been stored, so a resume or cancel gets
                            // processed.
                            var resume = existing.Status == TransferStatusStates.Paused;
                            existing.RequestStatus = state;
                            if (resume)
                                _state.Enqueue(existing);
                        }
                    }
                }
            }
        }

        internal ITransferInfo[] GetTransferDetails()
        {
            var details = new List<ITransferInfo>();
            foreach (var process in _state.GetTransfers(_currentUser))
            {
                details.Add(process.TransferInfo);
            }
            return details.ToArray();
        }

        void UpdateConnectionInfo()
        {
            try
            {
                // The state learns of every connection change, whether signed in or not; the
                // server info refresh and resuming happen only for a signed-in user, and failures
                // are logged as warnings.
                _state.OnUserSignIn(_currentUser);
                if (_currentUser.SignedIn)
                {
                    _serverInfo = BusinessObjects.ServerInfo.Get();

                    ResumeUploadsInProgress();
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e);
            }
        }

        /// <summary>
        /// Restarts uploads whose resume files are locked for this user; a resume file whose upload
        /// record the server no longer has is deleted so it is not retried forever.
        /// </summary>
        public void ResumeUploadsInProgress(Predicate<IManagedResumeFile> filter = null)
        {
            var fileUser = _currentUser;
            var tempFileService = ServiceManager.Instance.Get<IManagedTempFileService>();
            var files = new List<IManagedResumeFile>();
            // Both moving-locked and resumable-locked files are collected; they are filtered to
            // the user by the service and again inside the loop.
            files.AddRange(tempFileService.GetResumables(FileStatus.MovingLocked).FilterToUser(fileUser.UserId));
            files.AddRange(tempFileService.GetResumables(FileStatus.ResumableLocked).FilterToUser(fileUser.UserId));

            foreach (var file in files)
            {
                if (file.UserId == fileUser.UserId)
                {
                    if (filter == null || filter(file))
                    {
                        DocUpload originalUpload;
                        try
                        {
                            originalUpload = DocUpload.FetchById(file.Id);
                        }
                        catch (ObjectNotFound)
                        {
                            file.SafeDelete();
                            continue;
                        }
                        try
                        {
                            BeginExistingDocUpload(fileUser, originalUpload, new NullStatus(), file.Path, false);
                            // The resume file is deleted only after the upload was queued; on any
                            // other failure it is kept for the next sign-in.
                            file.SafeDelete();
                        }
                        catch (Exception e)
                        {
                            Logger.Warn(e);
                        }
                    }
                }
            }
        }

        public void ResumeUpload(string uploadId, bool silent)
        {
            // Resuming one upload reuses the full scan, limited to the file with that id; the
            // silent flag is not used.
            ResumeUploadsInProgress(f => f.Id == uploadId);
        }

        public ExecuteTaskDelegate CreateDownloadUpdateTask(BusinessObjects.Update update, IManagedTempFile file)
        {
            return new DownloadUpdateTask(update, file).Execute;
        }

        public ExecuteTaskDelegate CreateDownloadTask(DocInfoInfo document, IManagedTempFile file, bool silent)
        {
            return new DownloadDocumentTask(document, file, silent).Execute;
        }

        public void DownloadDocument(DocInfoInfo document, IManagedTempFile file, bool silent, Action<int> progress)
        {
            new DownloadDocumentTask(document, file, silent).RunWithProgress(progress);
        }

        public ExecuteTaskDelegate CreateMoveTask(MoveDocument document, bool silent)
        {
            return new MoveDocumentTask(document, silent).Execute;
        }

        public ExecuteTaskDelegate CreateUploadTask(DocUpload[] document, bool silent)
        {
            // Each document in the batch is split by the upload task and then started through
            // BeginDocUpload.
            return new UploadDocumentTask(BeginDocUpload, document, silent).Execute;
        }

        private void BeginDocUpload(BusinessObjects.DocUpload document, IStatusComplete status, bool silent)
        {
            // Anything but exactly one attachment is ignored, so uploads without attachments,
            // which SplitUploads passes on unchanged, end here.
            if (document.DocAttachments.Count != 1)
                return;

            var fileUser = _currentUser;

            // Without a signed-in user the upload is abandoned with OperationCanceledException.
            if (!fileUser.SignedIn)
                throw new OperationCanceledException();

            var attachedFile = document.DocAttachments[0].File;

            IUploadComputedDetails documentDetails = document;
            // The server's compression and chunk thresholds decide how the file is prepared; the
            // details object is disposed once the transfer has been queued.
            using (var details = new FileTransferDetails(attachedFile.Path,
                                                         _serverInfo.CompressionThreshold,
                                                        _serverInfo.ChunkThreshold))
            {
                documentDetails.MimeType = FileTypeInfo.GetMimeType(attachedFile.OriginalPath);
                // BeginExistingDocUpload also uses this checksum to find the matching upload
                // status on the server.
                documentDetails.MD5CheckSum = Hash.ComputeMD5(attachedFile.Path);
                documentDetails.Chunks = details.Chunks;
                documentDetails.ChunkSize = details.ChunkSize;
                documentDetails.Compressed = details.Compressed;
                documentDetails.ComputerId = details.ComputerId;
                documentDetails.Length = details.Length;
                documentDetails.OriginalLength = details.OriginalLength;

                document.ApplyEdit();
                // The object returned by Save is used from here on, since its Id names the upload
                // node.
                document = document.Save();

                BeginExistingDocUpload(fileUser, document, status, details.FilePath, silent);
            }
        }

        private void BeginExistingDocUpload(CurrentUserInfo user, BusinessObjects.DocUpload document, IStatusComplete status, string filePath, bool silent)
        {
            // Only the text after the last colon or semicolon is the node id; e.g. an Id of
            // "x:y;42" gives "42".
            var parts = document.Id.Split(new[] { ':', ';' });
            var id = parts[parts.Length - 1];
            var path = new AbsolutePath("/nodes/upload").Append(id);
            var response = TransferProcess.DoWithRetry(user, HttpMethods.GET, path, new NodeOptions
            {
                Children = 1,
                IncludeExtendedProperties = true,
                IncludeVersionProperties = true
            });

            NodeResponse.Types.Message status_message = null;
            // The first child whose upload status checksum matches the document's checksum is
            // taken as its status; with no match, null is passed on.
            foreach (var received in response.Message.ChildrenList)
            {
                if (received.FileExProperties.UploadStatus.Md5Checksum == document.MD5CheckSum)
                {
                    status_message = received;
                    break;
                }
            }

            _state.EnqueueUpload(user, status, response.Message, status_message, filePath, silent);
        }

        public void BeginUploads(IEnumerable<FileUploadData> uploads)
        {
            var user = _currentUser;
            // PrepareUpladData is lazy, so nodes are fetched only as EnqueueUploads enumerates
            // them.
            _state.EnqueueUploads(user, PrepareUpladData(user, uploads));
        }

        IEnumerable<FileUploadData> PrepareUpladData(CurrentUserInfo user, IEnumerable<FileUploadData> uploads)
        {
            foreach (var upload in uploads)
            {
                var doc = upload.DocUpload;

                if (doc != null)
                {
                    // A cached node is reused only if it has version properties, file properties
                    // and an upload URI; its URI is rewritten to the upload path when they differ.
                    if (!doc.HasVersionExProperties ||
                        !doc.HasFileExProperties ||
                        !doc.FileExProperties.HasUploadUri)
                    {
                        doc = null;
                    }
                    else if (doc.Uri != upload.UploadPath)
                    {
                        doc = doc.ToBuilder().SetUri(upload.UploadPath).Build();
                    }
                }

                if (doc == null)
                {
                    // Otherwise the node is fetched from the upload path, without its children.
                    var path = new AbsolutePath(upload.UploadPath);
                    var options = new NodeOptions
                    {
                        Children = 0,
                        IncludeExtendedProperties = true,
                        IncludeVersionProperties = true
                    };
                    doc = TransferProcess.DoWithRetry(user, HttpMethods.GET, path, options).Message;
                }

                var copy = upload;
                copy.DocUpload = doc;
                yield return copy;
            }
        }

        public ITransferProcessor CreateUploadProcessor(FileUploadData info)
        {
            var processInfo = _currentUser;
            foreach (var item in PrepareUpladData(processInfo, new[] { info }))
            {
                // The node is locked on the server before a process is created for it, and only
                // the first prepared item is used.
                ServiceManager.Get<IServerLockManager>().Lock(item.DocUpload);
                var process = new TransferProcess(processInfo, item);
                return process;
            }
            // Reached only if preparation yields nothing.
            throw new FileTransferException(string.Format("Unable to create transfer for {0}", info.LocalFile));
        }
    }
}
