/*
 * Uploads a document's file to the server one chunk at a time, and can pause and resume. One
 * constructor resumes from an existing resumable file and uses the stored chunk layout. The other
 * starts a new upload: it computes the file details, saves the document and creates the resume
 * file. Each ProcessInternal call sends the first queued chunk. CheckComplete reports done once
 * the queue is empty, and Pause, Cancel and OnError move the resume file to a matching state or
 * delete it.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Services;
using PelvaVio.Core.Utils;
using Math=System.Math;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	public class UploadCommand : TransferCommandBase
	{
		private readonly DocUpload _document;
		private FileSplitter _splitter;
		private string _originalPath;
		/// <summary>
		/// Estimated bytes sent, counted in whole chunks and capped at Length.
		/// </summary>
		private long _amtTransfered;
		/// <summary>
		/// Positions of chunks still to send, in send order. The head is sent next, and an empty
		/// list means the upload is complete.
		/// </summary>
		private LinkedList<int> _chunks;
		private string _currentPath;
		private string _user;

		public override string TransferId
		{
			get
			{
				return _document.Id;
			}
		}

		public override bool CanPauseResume
		{
			get
			{
				return true;
			}
		}

        /// <summary>
        /// The resume constructor starts the amount at ChunkSize times PartsReceivedCount; for
        /// example, 3 parts of 1000 bytes gives 3000. The splitter is rebuilt from the stored chunk
        /// details rather than a fresh configuration, so chunk positions match the saved record.
        /// </summary>
        public UploadCommand(DocUpload document, IManagedResumeFile file, bool silent) : base(silent)
		{
			State = TransferStatusStates.Transferring;
			IUploadComputedDetails details = document;
			_amtTransfered = details.ChunkSize*document.PartsReceivedCount;
			_currentPath = file.Path;
			_originalPath = file.OriginalPath;
			_user = file.UserId;
			_document = document;
			// Only the positions returned by PartsReceived.GetPositions(false) are queued for
			// sending.
			_chunks = new LinkedList<int>(_document.PartsReceived.GetPositions(false));

			 _splitter = new FileSplitter(file, new FileChunkInformation(details.OriginalLength, details.Length,
				details.Chunks, details.Compressed, details.ChunkSize));
		}

        public UploadCommand(DocUpload document, bool silent) : base(silent)
		{
			State = TransferStatusStates.Transferring;
			_amtTransfered = 0;
            IManagedTempFile file = document.DocAttachments[0].File;
            _originalPath = file.OriginalPath;

            _user = UserInfo.Get().Id;
			_document = document;
            ServerInfo server = ServerInfo.Get();
            IUploadComputedDetails details = document;
            details.MimeType = FileTypeInfo.GetMimeType(file.OriginalPath);
            // The checksum is computed over the temp file at file.Path, not over OriginalPath.
            details.MD5CheckSum = Hash.ComputeMD5(file.Path);

            _splitter = new FileSplitter(file,new FileSplitterConfiguration(server.CompressionThreshold,server.ChunkThreshold));

			details.Chunks = _splitter.FileChunkInformation.Chunks;
			_chunks = new LinkedList<int>();

			// The queue holds every position in ascending order; for example, Chunks = 4 queues 0,
			// 1, 2, 3.
			for (int x = 0; x < details.Chunks; x++)
			{
				_chunks.AddLast(x);
			}

			// Convert.ToInt32 throws OverflowException if the chunk size is outside the int range.
			details.ChunkSize = Convert.ToInt32(_splitter.FileChunkInformation.ChunkSize);
			details.Compressed = _splitter.FileChunkInformation.Compressed;
			details.ComputerId = ComputerId.LocalMachineId;
			details.Length = _splitter.FileChunkInformation.Length;
			details.OriginalLength = _splitter.FileChunkInformation.OriginalLength;
            // All details must be set before ApplyEdit and Save, so the saved record carries the
            // chunk layout that a later resume depends on.
            document.ApplyEdit();
			// Save returns a new object and its Id is used for the resume file; _document
			// holds the saved instance.
			_document = document.Save();
            _currentPath = _splitter.MakeResumable(UserInfo.Get().Id, _document.Id );
		}

        public override string Name
		{
			get { return _document.Name; }
		}

		public override string Path
		{
            get { return _originalPath; }
		}

		public override string UserId
		{
			get { return _user; }
		}

		public override string CurrentPath
		{
			get { return _currentPath; }
		}

		public override long AmountTransfered
		{
			get { return _amtTransfered; }
		}

		public override long Length
		{
			get { return _splitter.FileChunkInformation.Length; }
		}

		public override string Description
		{
			get { return _document.Description; }
		}

		public override TransferType TransferType
		{
			get { return TransferType.Upload; }
		}

		protected override bool FailOnSignout()
		{
			return false;
		}

		protected override void OnError(Exception error)
		{
			// Reading CheckComplete calls OnSuccess when no chunks remain. A queued upload's file
			// is deleted; otherwise the file is kept in the Error state.
			if (!CheckComplete)
			{
				if (State == TransferStatusStates.Queued)
				{
					_splitter.Delete();
				}
				else _splitter.MoveToState(FileStatus.Error);
			}
		}

		protected override bool CheckComplete
		{
			get
			{
				bool result = (_chunks.Count == 0);
				if (result)
				{
					_splitter.OnSuccess();
				}
				return result;
			}
		}

		protected override void ProcessInternal()
		{
			// Requires at least one remaining chunk: on an empty list, First is null and this line
			// throws.
			int position = _chunks.First.Value;

			using (FileChunk fc = _splitter[position])
			{
				DocChunk chunk = new DocChunk(_document.Id, fc);
				DocUpload.Upload(chunk);
				// The chunk is dequeued only after Upload returns, so if the upload throws, that
				// chunk stays at the head of the queue.
				_chunks.RemoveFirst();

				int total = ((IUploadComputedDetails)_document).Chunks;
				int sent = total - _chunks.Count;
				// Example: with 5 chunks of 1000 bytes and a Length of 4200, the last chunk gives
				// 5000, which is capped to 4200.
				_amtTransfered = Math.Min((Convert.ToInt64(sent) * ChunkSize), Length);
			}
		}

		private int ChunkSize
		{
			get { return Convert.ToInt32(_splitter.FileChunkInformation.ChunkSize); }
		}

		protected override void NotifyComplete()
		{
			UploadCompleteEventArgs.Publish(this, new UploadDetails(_document, _originalPath));
		}

		/// <summary>
		/// The document is disposed only when a splitter exists. Dispose(bool) routes here whatever
		/// the value of disposing.
		/// </summary>
		protected override void Clear()
		{
			if (_splitter != null)
			{
				_splitter.Dispose();
				_document.Dispose();
			}
		}

		protected override bool PerformDisposeOnComplete(bool success)
		{
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			Clear();
		}

		/// <summary>
		/// The chunk queue is left as it is, so processing continues from the same head position.
		/// </summary>
		public override void Pause()
		{
			_splitter.MoveToState(FileStatus.Ready);
			State = TransferStatusStates.Paused;
		}

		public override void Cancel()
		{
			// Exceptions from deleting the file are ignored, so Cancel returns normally after
			// base.Cancel.
			base.Cancel();

			if (_splitter != null)
				try
				{
					_splitter.Delete();
				}
				catch
				{
				}
		}
	}
}
