/*
 * Downloads an update package chunk by chunk into a managed temp file that can be paused and later
 * resumed. The constructor registers the assembler as resumable under a fixed user and update id,
 * takes the path that returns and seeds progress from what is already assembled. ProcessInternal
 * always asks the assembler for its next chunk, so a resumed download continues where the stored
 * file stopped. On completion the assembler is finalized, the package is checked against the
 * update's MD5 and a download-update event is published; on error the partial file is deleted if
 * cancelled, or otherwise kept marked incomplete.
 */
using System;
using System.IO;
using System.Threading;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Shared.BusinessObjects;
using BelnoRen.Shared;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    internal class DownloadUpdateCommand : TransferCommandBase
    {
        /// <summary>
        /// Used both as the owner passed to MakeResumable and as the reported UserId.
        /// </summary>
        public static readonly string ANON_USER = "USER:A000000000000000000000";
        /// <summary>
        /// Constant transfer id, so every instance of this command refers to the same resumable
        /// download.
        /// </summary>
        private static string _updateId = "Update:UnOPM6tVx0Shh3sUf4qR6Q";

        private FileAssembler _assembler = null;

        private string _originalPath = string.Empty;

        private int _totalChunks = 0;
        private Update _updateInfo;
        private string _currentPath;

        private long _amt;

        public override string TransferId
        {
            get { return _updateId; }
        }

        public override bool CanPauseResume
        {
            get { return true; }
        }

        internal DownloadUpdateCommand(Update updateInfo, IManagedTempFile file)
            : base(false)
        {
            _updateInfo = updateInfo;
            State = TransferStatusStates.Queued;

            _currentPath = file.Path;
            _originalPath = file.OriginalPath;

            var chunkinfo = new FileChunkInformation(
                    _updateInfo.OriginalLength,
                    _updateInfo.Length,
                    _updateInfo.Chunks,
                    _updateInfo.Compressed,
                    _updateInfo.ChunkSize);

            _totalChunks = chunkinfo.Chunks;
            _assembler = new FileAssembler(file, chunkinfo);

            // The path returned here replaces the temp path taken from the file above, and
            // progress starts from the amount the assembler already holds.
            _currentPath = _assembler.MakeResumable(ANON_USER, _updateId, _originalPath, ResumeType.Pausable);
            _amt = _assembler.AmountAssembled;
        }

        protected override bool CheckComplete
        {
            get
            {
                // Every read that finds the file complete calls OnSuccess again, including the
                // read made inside OnError.
                bool complete = _assembler.Complete;

                if (complete)
                {
					_assembler.OnSuccess();
                }

                return complete;
            }
        }

        /// <summary>
        /// Returning false keeps a signout from counting as a failure for this download.
        /// </summary>
        protected override bool FailOnSignout()
        {
            return false;
        }

        protected override void ProcessInternal()
        {
            // An empty document id is passed, and the chunk index comes from the assembler rather
            // than a counter, which is what lets a resume skip chunks already present.
            using (var chunk = new DocChunk(string.Empty, _assembler.NextChunk))
            {
                _updateInfo.Download(chunk);

                _assembler.Add(chunk.FileChunk);
                _amt = _assembler.AmountAssembled;
                // Blocks this worker for two seconds after each chunk, so a package of 50 chunks
                // takes at least 100 seconds.
                Thread.Sleep(2000);
            }
        }

        protected override bool PerformDisposeOnComplete(bool success)
        {
            return !success;
        }

        protected override void OnError(Exception error)
        {
            // A file that turns out complete is left alone; otherwise a cancel discards the
            // partial file and any other error keeps it marked incomplete.
            if (!CheckComplete)
            {
                if (State == TransferStatusStates.Canceled)
                {
                    _assembler.Delete();
                }
                else
                    _assembler.MoveToState(FileStatus.Incomplete);
            }
        }

		protected override void Dispose(bool disposing)
		{
			Clear();
		}

		protected override void Clear()
		{
			if (_assembler != null)
			{
				_assembler.Dispose();
				_assembler = null;
			}
		}


        protected override void NotifyComplete()
        {
            // Verification happens here, after completion, rather than in CheckComplete as for
            // document downloads; the MD5 check runs through FileCorruptException.Assert before
            // the event is published.
            FileCorruptException.Assert(
                    File.Exists(_originalPath) &&
                    _updateInfo.MD5CheckSum == Hash.ComputeMD5(_originalPath));

            DownloadUpdateCompleteEventArgs.Publish(this, new DownloadUpdateDetails(_updateInfo, _originalPath));
        }

        protected override bool PauseAsCancel
        {
            get { return true; }
        }

        public override string Name
        {
            get { return _updateInfo.Name; }
        }

        public override string CurrentPath
        {
            get { return _currentPath; }
        }

        public override string Path
        {
            get { return _originalPath; }
        }

        public override string UserId
        {
            get { return ANON_USER; }
        }

        public override long AmountTransfered
        {
            // Clamped so reported progress never exceeds the update's length.
            get { return Math.Min(_amt, Length); }
        }

        public override long Length
        {
            get { return _updateInfo.Length; }
        }

        public override string Description
        {
            get { return _updateInfo.Description; }
        }

        public override TransferType TransferType
        {
            get { return TransferType.Download; }
        }

        public override void Pause()
        {
            // The partial file is moved to the resumable state before the transfer is marked
            // Paused, so the chunks already assembled are kept for a later resume.
            _assembler.MoveToState(FileStatus.Resumable);
            State = TransferStatusStates.Paused;
        }
    }
}
