/*
 * Manages queues of documents keyed by QueueName, such as QBNewQueueName, whose Equals compares
 * Name and Context. Some members act at once and report through IStatusComplete, while the
 * Create*Task members return delegates for the task system to run later. Each queue also holds one
 * note, saved and read with SaveNote and GetNote.
 */
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Status;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Common.Interfaces
{
	public interface IQueueManager
	{
		/// <summary>
		/// fixUp receives the queue's documents and note at commit time; its signature is
		/// FixUpOnCommitDelegate.
		/// </summary>
		void CommitQueue(QueueName queue, FixUpOnCommitDelegate fixUp);

		void DeleteDocument(QueueName queue, DocInfo doc);

		void DeleteDocument(QueueName queue, params DocInfoInfo[] doc);

		void UpdateDocument(QueueName queue, DocInfo doc);

		/// <summary>
		/// Runs the download now and reports through status; CreateDownloadTask builds the same
		/// work as a deferred task.
		/// </summary>
		void Download(IStatusComplete status, QueueName queue, DocInfoInfo document, IManagedTempFile file);

		ExecuteTaskDelegate CreateDownloadTask(QueueName queue, DocInfoInfo document, IManagedTempFile file);

		void Upload(IStatusComplete status, QueueName queue, DocUpload document);

		void Move(IStatusComplete status, QueueName queue, MoveDocument document);

		ExecuteTaskDelegate CreateUploadTask(QueueName queue, DocUpload document);

		void ClearQueue(QueueName queue);

		void SaveNote(QueueName queue, NoteInfo note);

		NoteInfo GetNote(QueueName queue);

		DocInfoList GetQueueContents(QueueName queue);
	}
}
