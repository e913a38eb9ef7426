/*
 * Runs the SDK's queue operations at once on the calling thread, since the SDK keeps no queue of
 * its own. Upload and Download each build a task delegate through the matching Create method and
 * invoke it straight away with the caller's status object, which receives the completion report.
 * Moves, edits and deletes are saved directly through the business objects. Note and queue-content
 * queries throw NotSupportedException, and clearing or committing a queue does nothing. The nested
 * TransferStatus registers a transfer status service that lists no transfers and ignores updates,
 * and the shutdown state always reads as not shutting down.
 */
using System;
using System.IO;
using System.Threading;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Log;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using BelnoRen.Shared;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Client.SDK.Implementation.Communications;
using PelvaVio.Client.SDK.Implementation.ObjectModel;

namespace PelvaVio.Client.SDK.Implementation.Communications
{
    [ServiceImplementation(ServiceLocation.Global, ServiceConfiguration.Unique, typeof(IQueueManager))]
    internal class QueueManager : IQueueManager, IShutdownState
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Handed out as the shutdown signal; nothing in this class ever sets it, which matches
        /// ShutdownState always returning false.
        /// </summary>
        private readonly AutoResetEvent _ignored = new AutoResetEvent(false);
        /// <summary>
        /// Used for handling status, this transfer manager is not needed (SDK has no queue)
        /// </summary>
        [ServiceImplementation(ServiceLocation.Global, ServiceConfiguration.Unique, typeof(ITransferStatus))]
        private class TransferStatus : ITransferStatus
        {
            ///<summary>
            /// Get the list of current transfers
            ///</summary>
            TransferDetails[] ITransferStatus.CurrentTransfers { get { return new TransferDetails[0]; } }
            /// <summary>
            /// Publish status of a transfer
            /// </summary>
            /// <param name="transferInfo"></param>
            void ITransferStatus.UpdateStatus(ITransferInfo transferInfo) { }
        }

        #region IQueueManager Members

        /// <summary>
        /// Returns a delegate and does no work until it is invoked; the queue is used only for its
        /// IsSilent flag and for the update event.
        /// </summary>
        ExecuteTaskDelegate IQueueManager.CreateUploadTask(QueueName queue, DocUpload document)
        {
            return delegate(IStatusComplete status)
                {
                    // Any exception from the steps below is logged and reported as a failed
                    // completion, so invoking the delegate does not pass the error on to its
                    // caller.
                    try
                    {
                        // The order is: save the upload record, resume its transfer, announce the
                        // queue change, then report success, so listeners hear of the document
                        // only after the first two steps succeed.
                        UploadCommand.SaveOldUpload(document);

                        ConnectionManager.Instance.ResumeTransfer(document.Id, queue.IsSilent);

                        DataQueueUpdatedEventArgs.Publish(queue, document);

                        status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e);
                        status.ReportComplete(new CompleteDetail(e));
                    }
                };
        }

        /// <summary>
        /// Builds the upload task and runs it synchronously on the caller's thread with the same
        /// status object.
        /// </summary>
        void IQueueManager.Upload(IStatusComplete status, QueueName queue, DocUpload document)
        {
            ((IQueueManager)this).CreateUploadTask(queue, document)(status);
        }

        /// <summary>
        /// Commits pending edits with ApplyEdit before Save, then publishes the queue update so
        /// listeners see the moved document.
        /// </summary>
        void IQueueManager.Move(IStatusComplete status, QueueName queue, MoveDocument document)
        {
            document.ApplyEdit();
            document.Save();

            DataQueueUpdatedEventArgs.Publish(queue, document);
        }

        /// <summary>
        /// Downloads chunks 0, 1, 2 and so on into a temporary file until the assembler reports it
        /// complete, checks the MD5 checksum, and only then copies the result into fileOut.
        /// </summary>
        ExecuteTaskDelegate IQueueManager.CreateDownloadTask(QueueName queue, DocInfoInfo document, IManagedTempFile fileOut)
        {
            return delegate(IStatusComplete status)
                       {
                           try
                           {
                               var info = new FileChunkInformation(document.OriginalLength, document.Length, document.Chunks, document.Compressed, document.ChunkSize);

                               using (IManagedTempFile file = ServiceManager.Get<IManagedTempFileService>().Create())
                               {
                                   using (var assembler = new FileAssembler(file, info))
                                   {
                                       // Uses OriginalPath when it is set, otherwise Path; this is
                                       // the file whose checksum is checked after assembly.
                                       string path = file.OriginalPath ?? file.Path;
                                       int chunk = 0;
                                       while (!assembler.Complete )  
                                       {
                                           // WaitOne with a zero timeout polls without blocking,
                                           // so a cancel is noticed only between chunks; if it is
                                           // requested while chunk 3 is downloading, chunk 3 is
                                           // still added and the next pass throws.
                                           if (status.CancelHandle.WaitOne(0, false))
                                               throw new OperationCanceledException();

                                           using (var docChunk = new DocChunk(document.Id, chunk))
                                           {
                                               DocUpload.Download(docChunk);

                                               assembler.Add(docChunk.FileChunk);

                                               chunk++;
                                           }
                                       }

                                       // Asserts that the assembled file exists and that its MD5
                                       // equals the document's stored checksum before anything is
                                       // copied out.
                                       FileCorruptException.Assert(File.Exists(path) && document.MD5CheckSum == Hash.ComputeMD5(path));

                                       file.CopyTo(fileOut);
                                       status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
                                   }
                               }
                           }
                           catch (OperationCanceledException)
                           {
                               // Cancellation gets its own Cancelled status rather than being
                               // reported as an error.
                               status.ReportComplete(new CompleteDetail(CompleteStatus.Cancelled));
                           }
                           catch (Exception e)
                           {
                               status.ReportComplete(new CompleteDetail(e));
                           }
                       };
        }

        void IQueueManager.Download(IStatusComplete status, QueueName queue, DocInfoInfo document, IManagedTempFile file)
        {
            ((IQueueManager)this).CreateDownloadTask(queue, document, file)(status);
        }

        /// <summary>
        /// The queue argument is ignored; every listed document is deleted in one call.
        /// </summary>
        void IQueueManager.DeleteDocument(QueueName queue, params DocInfoInfo[] doc)
        {
            DocInfo.DeleteAll(doc);
        }

        void IQueueManager.DeleteDocument(QueueName queue, DocInfo doc)
        {
            doc.Delete();
            doc.Save();
        }

        /// <summary>
        /// No-op: with nothing queued there is nothing to clear or commit.
        /// </summary>
        void IQueueManager.ClearQueue(QueueName queue)
        {}

        void IQueueManager.CommitQueue(QueueName queue, FixUpOnCommitDelegate fixUp)
        {}

        /// <summary>
        /// Notes and queue contents cannot be read or saved through this manager; each such call
        /// throws NotSupportedException.
        /// </summary>
        NoteInfo IQueueManager.GetNote(QueueName queue)
        {
            throw new NotSupportedException();
        }

        DocInfoList IQueueManager.GetQueueContents(QueueName queue)
        {
            throw new NotSupportedException();
        }

        void IQueueManager.SaveNote(QueueName queue, NoteInfo note)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Same ApplyEdit-then-Save sequence as Move, but no queue update event is published.
        /// </summary>
        void IQueueManager.UpdateDocument(QueueName queue, DocInfo doc)
        {
            doc.ApplyEdit();
            doc.Save();
        }
        #endregion

        #region Implementation of IShutdownState

        WaitHandle IShutdownState.ShutdownSignal
        {
            get { return _ignored; }
        }

        /// <summary>
        /// Always false, so callers never see this manager as shutting down.
        /// </summary>
        bool IShutdownState.ShutdownState
        {
            get { return false; }
        }

        #endregion
    }
}
