/*
 * Downloads one stored document chunk by chunk into a managed temp file and announces it once the
 * assembled file checks out. The constructor fixes the chunk layout from the refreshed document
 * and builds a FileAssembler over the temp file. Each ProcessInternal call fetches the next chunk
 * in order, adds it to the assembler and updates the progress count. CheckComplete verifies the
 * finished file against the document's MD5, and NotifyComplete publishes a download-complete event
 * with the document and original path; pause and resume are not supported.
 */
using System;
using System.IO;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Core.Utils;
using BelnoRen.Shared;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	public class DownloadCommand : TransferCommandBase
	{
		private DocInfoInfo _document = null;
        private FileAssembler _assembler = null;

        private int _nextChunk = 0;

		private string _originalPath = string.Empty;
		private string _currentPath = string.Empty;

        private int _totalChunks = 0;
        /// <summary>
        /// A fresh id for each instance, so two downloads of the same document are separate
        /// transfers.
        /// </summary>
        private string _id = UniqueId.New();

		private long _amtTransfered = 0;
        private string _user;

		public override string TransferId
		{
			get { return _id; }
		}

		public override bool CanPauseResume
		{
			get { return false; }
		}

        public DownloadCommand(DocInfoInfo document, IManagedTempFile file, bool silent)
            : base(silent)
		{
            // The document is refreshed before its lengths, chunk count and chunk size are read,
            // so the layout matches the stored file.
            document.Refresh();
            State = TransferStatusStates.Queued;
			_amtTransfered = 0;

			// The user is captured once at construction and reported as UserId for the whole
			// transfer.
			_user = UserInfo.Get().Id;

			_originalPath = file.OriginalPath;
			_currentPath = file.Path;

			_document = document;
            var chunkinfo = new FileChunkInformation(
					document.OriginalLength, 
					document.Length,
					document.Chunks,
					document.Compressed,
					document.ChunkSize);

	        _totalChunks = chunkinfo.Chunks;

            _assembler = new FileAssembler(file, chunkinfo);
		}

        protected override bool CheckComplete
        {
            get
            {
                // Until every chunk is in, the transfer is not complete and no file check runs.
                if (!_assembler.Complete)
                    return false;

                // Once assembled, the file at the original path must exist and hash to the
                // document's MD5; this check goes through FileCorruptException.Assert before true
                // can be returned.
                FileCorruptException.Assert(
                    File.Exists(_originalPath) &&
                    _document.MD5CheckSum == Hash.ComputeMD5(_originalPath));

                return true;
            }
        }

        protected override void ProcessInternal()
        {
            // Chunks are requested strictly in index order starting at 0, one per call.
            using (var chunk = new DocChunk(_document.Id, _nextChunk))
            {
                DocUpload.Download(chunk);

                _assembler.Add(chunk.FileChunk);
                _nextChunk++;

                // The long cast keeps the product from overflowing int, and the clamp covers a
                // short last chunk: with ChunkSize 1000 and Length 2500, after 3 chunks the
                // product 3000 is reported as 2500.
                _amtTransfered = Math.Min(_nextChunk * (long)_document.ChunkSize, Length);
            }
        }

        protected override bool PerformDisposeOnComplete(bool success)
        {
            // Asks for disposal only when the transfer did not succeed.
            return !success;
        }

        protected override void Dispose(bool disposing)
        {
            Clear();
        }

        protected override void Clear()
        {
            // The null check and reset make a second Clear or Dispose a no-op.
            if (_assembler != null)
            {
                _assembler.Dispose();
                _assembler = null;
            }
        }

        protected override void NotifyComplete()
        {
            DownloadCompleteEventArgs.Publish(this, new DownloadDetails(_document, _originalPath));
        }

		public override string Name
		{
			get { return _document.Name; }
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
			get { return _user; }
		}

		public override long AmountTransfered
		{
			get { return _amtTransfered; }
		}

		public override long Length
		{
			get { return _document.Length; }
		}

		public override string Description
		{
			get { return _document.Description; }
		}

		public override TransferType TransferType
		{
			get { return TransferType.Download; }
		}

		public override void Pause()
		{
			throw new InvalidOperationException();
		}
	}
}
