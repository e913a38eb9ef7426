/*
 * Downloads one document into the temp file's original path through ChunkedDownloadTask. Each
 * chunk is either fetched from the server or, for locally stored accounts, produced by decrypting
 * the file under the account's local data folder. The constructor asks the server for the document
 * node to learn its storage location and version id.
 */
using System;
using System.IO;
using BelnoRen;
using BelnoRen.Core;
using BelnoRen.Net.Http;
using BelnoRen.Proto;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Implementation.Local;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Local;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Common.Implementation.Transfers.Tasks
{
	public class DownloadDocumentTask : ChunkedDownloadTask
	{
		private readonly DocInfoInfo _document;
		private readonly bool _silent;
		private readonly bool _local;
		private readonly string _accountName;
		private readonly string _docVersionId;

		public DownloadDocumentTask(DocInfoInfo document, IManagedTempFile file, bool silent)
			: base(file, file.OriginalPath)
		{
			_document = document;
			_silent = silent;
			// The constructor makes a blocking server request, using the document id with its
			// "Document:" prefix removed.
			var node = TransferProcess.DoWithRetry(new CurrentUserInfo(), HttpMethods.GET,
				new AbsolutePath("/nodes/id/DocInfo/" + _document.Id.Replace("Document:", "")),
				new BelnoRen.Rest.NodeOptions { IncludeExtendedProperties = true });
			// Only LOCAL storage sets _local and the account name. Every other location downloads
			// through DocUpload.
			if (node.Message.FileExProperties.StorageLocation == FileExtendedProperties.Types.StorageLocation.LOCAL)
			{
				_local = true;
				_accountName = ServiceManager.Instance.Get<ILocalAccountContext>().GetAccountName(node.Message);
			}
			_docVersionId = node.Message.FileExProperties.VersionId;
		}

		protected override string DownloadId => _document.Id;
		protected override int TotalChucks => _document.Chunks;
		protected override bool IsCompressed => _document.Compressed;
		protected override string MD5CheckSum => _document.MD5CheckSum;

		protected override void Download(DocChunk chunk)
		{
			if (_local)
			{
				try
				{
					// On failure, the account properties request is published and validation runs
					// once more. A second failure propagates and ends the task through the base
					// error handling.
					ServiceManager.Instance.Get<ILocalMetadata>().ValidateLocalPath(_accountName, true);
				}
				catch (InvalidOperationException ex)
				{
					Core.ExceptionHandling.Instance.OnError(ex.Message, ex);
					ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler>("event://PelvaVio/ShowAccountProperties", _accountName, new EventArgs());
					ServiceManager.Instance.Get<ILocalMetadata>().ValidateLocalPath(_accountName, true);
				}
				var encrypt = ServiceManager.Instance.Get<ILocalEncryption>();
				encrypt.GetLocalEncryptionKey(_accountName);
				var path = ServiceManager.Instance.Get<ILocalMetadata>().GetAbsoluteFilePath(_docVersionId, _accountName);

				// The decrypted bytes become the chunk data that the base class copies into the
				// temp file.
				using (var fileStream = File.Open(path, FileMode.Open))
				{
					chunk.FileChunk.File.Data = encrypt.DecryptDataToByteArray(fileStream);
				}
			}
			else
			{
				DocUpload.Download(chunk);
			}

		}

		protected override void Success()
		{
			if (!_silent)
				DownloadCompleteEventArgs.Publish(this, new DownloadDetails(_document, DestinationPath));
		}

		/// <summary>
		/// Runs PerformTask on the caller's thread and bypasses the base Download, so there are no
		/// status reports, no Success event and no Dispose. A null progress callback is replaced
		/// with a no-op.
		/// </summary>
		public void RunWithProgress(Action<int> progress)
		{
			PerformTask(progress ?? (i => { }));
		}
	}
}
