/*
 * Work queue that carries out each operation at once instead of holding it. Edits and deletes are
 * applied and saved straight to the business objects. Upload, move and download tasks are handed
 * to the transfer manager along with the queue's silent flag.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Log;
using System.Windows.Forms;
using BelnoRen.Core;

namespace PelvaVio.Client.Common.Implementation.Queue
{
	// the immediate queue doesn't really implement the IPendingQueue interface
	// but I'm too lazy to add a bunch of EntityOperationNotApplicable
	internal class ImmediateQueue : IWorkQueue
	{
		private QueueName _queue;
		private bool _silent;
		private static ILog Logger = LogManager.GetLogger();

		internal ImmediateQueue(QueueName name)
		{
			_queue = name;
			// Read once here; every task created later passes this value to the transfer manager.
			_silent = _queue.IsSilent;
		}

		private ITransferManager TfMgr
		{
			// Resolved from the service locator on each access instead of being cached.
			get { return ServiceManager.Get<ITransferManager>(); }
		}

		#region IWorkQueue Members

		public NoteInfo Note
		{
			get { throw new NotImplementedException(); }
		}
		public DocInfoList Contents
		{
			get { throw new NotImplementedException(); }
		}
		public void SaveNote(NoteInfo note)
		{
			note.ApplyEdit();
			note.Save();
		}

		public void UpdateDocument(DocInfo document)
		{
			document.ApplyEdit();
			document.Save();
		}

		public void DeleteDocument(DocInfo document)
		{
			document.Delete();
			document.Save();
		}

		public void DeleteDocument(DocInfoInfo[] documents)
		{
			DocInfo.DeleteAll(documents);
		}

		public ExecuteTaskDelegate CreateUploadTask(DocUpload document)
		{
			// The single document is wrapped in a one-element array because the transfer manager
			// takes a batch of uploads.
			return TfMgr.CreateUploadTask(new DocUpload[] { document }, _silent);
		}

		public ExecuteTaskDelegate CreateMoveTask(MoveDocument document)
		{
			return TfMgr.CreateMoveTask(document, _silent);
		}

		public ExecuteTaskDelegate CreateDownloadTask(DocInfoInfo document, IManagedTempFile file)
		{
			return TfMgr.CreateDownloadTask(document, file, _silent);
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			//nothing to cleanup since we don't hold on to any documents 
		}

		#endregion

	}
}
