/*
 * Holds uploads and moves in memory, with an optional note, until the queue is committed. Moves
 * are keyed by document id and uploads by a fresh unique id. The nested tasks change or read
 * entries while holding the queue object's monitor, the same object the queue manager locks around
 * its calls. Commit passes the entries and note to a fix-up callback, sends the uploads as one
 * batch, pushes each move through the immediate queue, and saves a note that has content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Implementation.Transfers.Tasks;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Utils;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.Implementation.Queue
{
	internal class PendingQueue : IPendingQueue
	{
		private NoteInfo _note;
		/// <summary>
		/// The queue owns its documents: removing an entry or disposing the queue disposes the
		/// document.
		/// </summary>
		private Dictionary<string, IDocument> _items = new Dictionary<string, IDocument>();
		
		private ITransferManager TfMgr
		{
			get { return ServiceManager.Get<ITransferManager>(); }
		}

		#region IWorkQueue Members

		public void AddDocument(IDocument upload)
		{
			// A move can be marked only once; a repeat shows a message and changes nothing. Each
			// upload gets a new unique key, so duplicate uploads are all kept. Other document
			// types are ignored.
			if (upload is MoveDocument)
			{
				if (_items.ContainsKey(upload.Id))
				{
					MessageBox.Show(Resources.DocumentAlreadyMarkedToMove(upload.Name));
				}
				else
				{
					_items.Add(upload.Id, upload);
				}
			}
			else if (upload is DocUpload)
			{
				_items.Add(UniqueId.New(), upload);
			}
		}

		public void Commit(FixUpOnCommitDelegate fixUp)
		{
			List<IDocument> list = new List<IDocument>(_items.Values);
			// The fix-up gets a copy of the values, so it may add, remove or reorder entries in
			// the list without touching the dictionary.
			fixUp(list, _note);

			List<DocUpload> saveUploads = new List<DocUpload>();
			foreach (IDocument doc in list)
			{
				if (doc is DocUpload)
				{
					saveUploads.Add((DocUpload)doc);
				}
				else if (doc is MoveDocument)
				{
					ServiceManager.Instance.Get<IQueueManager>().Move(
						new NullStatus(),
						new PelvaVio.Client.Common.Interfaces.ImmediateQueue(),
						(MoveDocument)doc);
				}
			}
			if (saveUploads.Count > 0)
			{
				// All uploads go out as one non-silent batch, run at once on this thread with a
				// NullStatus.
				ServiceManager.Get<ITransferManager>().CreateUploadTask(saveUploads.ToArray(), false)(
					new NullStatus());
			}
			if (_note != null && !string.IsNullOrEmpty(_note.Content))
			{
				_note.ApplyEdit();
				_note.Save();
			}
		}

		public NoteInfo Note
		{
			get
			{
				// Created on first read, so GetNote on a pending queue returns a note even if none
				// was saved.
				if (_note == null)
				{
					_note = NoteInfo.New();
				}
				return _note;
			}
		}
		public void SaveNote(NoteInfo note)
		{
			_note = note;
		}

		public void UpdateDocument(DocInfo document)
		{
			// The indexer throws KeyNotFoundException when the id is not queued, unlike
			// DeleteDocument, which ignores unknown ids.
			IDocument doc = _items[document.Id];
			doc.Name = document.Name;
			doc.Description = document.Description;
		}

		public void DeleteDocument(DocInfo document)
		{
			IDocument doc;
			if (_items.TryGetValue(document.Id, out doc))
			{
				_items.Remove(document.Id);
				doc.Dispose();
			}
		}

		public void DeleteDocument(DocInfoInfo[] documents)
		{
			IDocument doc;
			foreach (DocInfoInfo document in documents)
			{
				if (_items.TryGetValue(document.Id, out doc))
				{
					_items.Remove(document.Id);
					doc.Dispose();
				}
			}
		}

		public void Download(DocInfoInfo info, IManagedTempFile file)
		{
			string id = info.Id;
			DocAttachment att = _items[id].DocAttachments[0];
			att.File.CopyTo(file);
		}

		public DocInfoList Contents
		{
			get
			{
				DocInfoList list = new DocInfoList(_items);
				return list;
			}
		}

		public ExecuteTaskDelegate CreateUploadTask(DocUpload document)
		{
			UploadTask task = new UploadTask(this, document);
			return task.Execute;
		}

		public ExecuteTaskDelegate CreateMoveTask(MoveDocument document)
		{
			MoveTask task = new MoveTask(this, document);
			return task.Execute;
		}

		private class UploadTask
		{
			private PendingQueue _queue;
			private DocUpload _document;

			internal UploadTask(PendingQueue queue, DocUpload document)
			{
				_document = document;
				_queue = queue;
			}

			public void Execute(IStatusComplete status)
			{
				try
				{
					lock (_queue)
					{
						List<string> errors = new List<string>();
						// One upload may be split into several pieces. If any error is reported,
						// every piece is disposed and the first error is thrown; the catch below
						// turns that into a failed completion, so nothing is queued.
						IList<DocUpload> split = UploadDocumentTask.SplitUploads(
							new DocUpload[] { _document }, errors);

						if (errors.Count > 0)
						{
							foreach (DocUpload doc in split)
							{
								doc.Dispose();
							}
							throw new ApplicationException(errors[0]);
						}
						foreach (DocUpload upload in split)
						{
							_queue.AddDocument(upload);
						}
					}
					status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
				}
				catch (Exception ex)
				{
					status.ReportComplete(new CompleteDetail(ex));
				}
			}
		}

		private class DownloadTask
		{
			private PendingQueue _queue;
			private DocInfoInfo _document;
			private IManagedTempFile _file; 

			internal DownloadTask(PendingQueue queue, DocInfoInfo document, IManagedTempFile file)
			{
				_queue = queue;
				_document = document;
				_file = file;
			}

			public void Execute(IStatusComplete status)
			{
				try
				{
					lock (_queue)
					{
						_queue.Download(_document, _file);
					}
					status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
				}
				catch (Exception ex)
				{
					status.ReportComplete(new CompleteDetail(ex));
				}
			}
		}

		private class MoveTask
		{
			private MoveDocument _document;
			private PendingQueue _queue;

			internal MoveTask(PendingQueue queue, MoveDocument document)
			{
				_document = document;
				_queue = queue;
			}

			public void Execute(IStatusComplete status)
			{
				try
				{
					lock (_queue)
					{
						_queue.AddDocument(_document);
					}
					status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
				}
				catch (Exception ex)
				{
					status.ReportComplete(new CompleteDetail(ex));
				}
			}
		}

		public ExecuteTaskDelegate CreateDownloadTask(DocInfoInfo document, IManagedTempFile file)
		{
			string id = document.Id;

			// Moves are downloaded silently through the transfer manager, while queued uploads are
			// served from their local attachment by DownloadTask; an unknown id makes the indexer
			// throw.
			if (_items[id] is MoveDocument)
			{
				return TfMgr.CreateDownloadTask(document, file, true);
			}
			else
			{
				DownloadTask task = new DownloadTask(this, document, file);
				return task.Execute;
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			foreach (IDocument doc in _items.Values)
			{
				doc.Dispose();
			}
			_items.Clear();
		}

		#endregion

	}
}
