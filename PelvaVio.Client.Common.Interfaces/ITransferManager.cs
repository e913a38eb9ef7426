using System;
using System.Collections.Generic;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Common.Interfaces
{
	public interface ITransferManager
	{
		/// <summary>
		/// Builds a deferred task that downloads an update into the managed temp file.
		/// </summary>
		ExecuteTaskDelegate CreateDownloadUpdateTask(Update update, IManagedTempFile file);

		/// <summary>
		/// Starts a batch of uploads.
		/// </summary>
		void BeginUploads(IEnumerable<FileUploadData> uploads);

		/// <summary>
		/// silent is passed through to the download command.
		/// </summary>
		ExecuteTaskDelegate CreateDownloadTask(DocInfoInfo document, IManagedTempFile file, bool silent);

		/// <summary>
		/// Downloads a document
		/// </summary>
		/// <param name="document">Document info structure</param>
		/// <param name="file">Local path to create the downloaded file</param>
		/// <param name="silent">The command silence</param>
		/// <param name="progress">Callback given download progress.  If null, nothing will be returned.</param>
		void DownloadDocument(DocInfoInfo document, IManagedTempFile file, bool silent, Action<int> progress);

		ExecuteTaskDelegate CreateUploadTask(DocUpload[] document, bool silent);

		ExecuteTaskDelegate CreateMoveTask(MoveDocument document, bool silent);

		/// <summary>
		/// Resumes an earlier upload by its id.
		/// </summary>
		void ResumeUpload(string uploadId, bool silent);

		/// <summary>
		/// Processors are driven one step at a time through ProcessStep.
		/// </summary>
		ITransferProcessor CreateUploadProcessor(FileUploadData info);
	}
}
