/*
 * Runs several documents as one batch upload. The constructor totals the byte size of every
 * attachment and names the batch by attachment count. The first ProcessInternal call splits the
 * documents into one-attachment uploads and enqueues a child UploadCommand for each. Every later
 * call sums the children's transferred bytes and marks the batch complete only when every child
 * is. On completion, the first original document is renamed to the batch name and published as the
 * upload result.
 */
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using BelnoRen.Client;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	internal class UploadMultiple : TransferCommandBase
	{
		private static readonly ILog Logger = LogManager.GetLogger();

		private readonly DocUpload[] _originals;
		private readonly ITransferQueue _queue;
		/// <summary>
		/// Holds the child commands. It stays empty until the first ProcessInternal call, and that
		/// emptiness is how the call knows to split and enqueue.
		/// </summary>
		private readonly List<UploadCommand> _uploads;
		private readonly string _name;
		private readonly string _id;
		private readonly string _user;

		private long _totalLen;
		private long _totalTransfered;
		private bool _isComplete;

		public UploadMultiple(ITransferQueue queue, DocUpload document, bool silent) : 
			this(queue, new[] { document }, silent) {}
		
		public UploadMultiple(ITransferQueue queue, DocUpload[] documents, bool silent) : base(silent)
		{
			State = TransferStatusStates.None;
			_id = System.Guid.NewGuid().ToString();
			_user = UserInfo.Get().Id;
			_queue = queue;
			_originals = documents;
			_uploads = new List<UploadCommand>();
			_isComplete = false;
			_totalLen = _totalTransfered = 0L;
			int count = 0;

			foreach (var upload in _originals)
			{
				count += upload.DocAttachments.Count;

				foreach (var attachment in upload.DocAttachments)
					_totalLen += new FileInfo(attachment.File.Path).Length;
			}

			_name = Resources.BatchUploadDesc(count);
		}

		public override bool CanPauseResume
		{
			get { return false; }
		}

		public override string CurrentPath
		{
			get { return Name; }
		}

		public override string Path
		{
			get { return Name; }
		}

		public override string TransferId
		{
			get { return _id; }
		}

		public override string Name
		{
			get { return _name; }
		}

		public override string UserId
		{
			get { return _user; }
		}

		public override long AmountTransfered
		{
			get { return _totalTransfered; }
		}

		public override long Length
		{
			get { return _totalLen; }
		}

		protected override bool CheckComplete
		{
			get { return _isComplete; }
		}

		public override string Description
		{
			get { return Name; }
		}

		public override TransferType TransferType
		{
			get { return TransferType.Upload; }
		}

		public static IList<DocUpload> SplitUploads(params DocUpload[] originals)
		{
			string[] errors;
			var result = SplitUploads(originals, out errors);
			// Asserts that no attachment failed, passing every collected message joined by
			// newlines.
			SomeFilesFailedException.Assert(errors.Length == 0, string.Join(System.Environment.NewLine, errors));
			return result;
		}

		private static IList<DocUpload> SplitUploads(DocUpload[] originals, out string[] errorsOut)
		{
			var result = new List<DocUpload>();
			var runtimeErrors = new List<string>();
			foreach (DocUpload d in originals)
			{
				// Documents with zero or one attachment pass through unchanged. The one exception
				// is an empty name, which is filled from the original file name unless the
				// document uses only auto names or the file came from a temp path.
				if (d.DocAttachments.Count <= 1)
				{
					if (d.IsNameEmpty)
					{
						foreach (DocAttachment a in d.DocAttachments)
						{
							if (!string.IsNullOrEmpty(a.File.OriginalPath))
								if (!d.UseOnlyAutoName)
									if (!ServiceManager.Get<IManagedTempFileService>().IsTempPath(a.File.OriginalPath))
										d.Name = System.IO.Path.GetFileName(a.File.OriginalPath);
						}
					}
					result.Add(d);
					continue;
				}

				for (int i = 0; i < d.DocAttachments.Count; i++)
				{
					DocAttachment a = d.DocAttachments[i];
					// Emptying the slot first means the original no longer holds this attachment
					// when it is disposed below. The clone is cleared and given the attachment as
					// its only one, so three attachments yield three documents.
					d.DocAttachments[i] = DocAttachment.New();
					try
					{
						DocUpload docUpload = d.Clone();
						docUpload.DocAttachments.Clear();
						docUpload.DocAttachments.Add(a);
						docUpload.Name = System.IO.Path.GetFileName(a.File.OriginalPath);
						result.Add(docUpload);
					}
					catch (System.Exception e)
					{
						string error = string.Format("Can not upload {0}: {1}", a.File.OriginalPath, e.Message);
						Logger.Error(error, e);
						runtimeErrors.Add(error);
					}
				}
				d.Dispose();
			}

			errorsOut = runtimeErrors.ToArray();
			return result;
		}

		protected override void ProcessInternal()
		{
			if (_uploads.Count > 0)
			{
				bool complete = true;
				long transferred = 0L;

				foreach (UploadCommand command in _uploads)
				{
					transferred += command.AmountTransfered;
					// A child counts as finished once it reports complete.
					complete &= command.Complete;
				}

				_totalTransfered = transferred;
				_isComplete = complete;
				return;
			}

			try
			{
				NullStatus status = new NullStatus();

				string[] errors;
				var documents = SplitUploads(_originals, out errors);

				foreach (DocUpload document in documents)
				{
					UploadCommand command = new UploadCommand(document, true);
					_queue.EnqueueTask(command, status);
					_uploads.Add(command);
				}

				// Raised only after every document that split cleanly is already queued, so those
				// uploads continue.
				SomeFilesFailedException.Assert(errors.Length == 0, string.Join(System.Environment.NewLine, errors));
			}
			catch (System.Exception e)
			{
				// The error is reported asynchronously and then rethrown to the caller.
				ExceptionHandling.Instance.OnErrorAsync(e);
				throw;
			}
		}

		protected override void NotifyComplete()
		{
			// Only the first original is published, and it carries the batch name in place of its
			// own.
			DocUpload upload = _originals[0];
			upload.Name = Name;
			UploadCompleteEventArgs.Publish(this, new UploadDetails(upload, Path));
		}

		protected override bool PerformDisposeOnComplete(bool success)
		{
			return true;
		}

		protected override void Dispose(bool disposing)
		{
		}

		protected override void Clear()
		{
		}

		public override void Pause()
		{
		}
	}
}
