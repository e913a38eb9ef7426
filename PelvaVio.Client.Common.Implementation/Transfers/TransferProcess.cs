/*
 * Drives one file upload to the server as a resumable, step-by-step process, with its progress
 * kept in a summary file next to a copy of the data. Construction either copies a local file in
 * and writes a fresh summary, or reloads a saved summary, restoring it from the ".save" copy when
 * the summary is unreadable. Each Step applies the requested state, creates the server-side upload
 * on the first run, re-reads the server's write offset when it is unknown, and then sends the next
 * chunk or writes an encrypted local copy. State and upload-node changes are written back through
 * SaveChanges. Once the state is Failed, Completed or Cancelled, finalization publishes the
 * result, backs up or deletes local files, deletes the server upload for failures and cancels, and
 * requests an unlock.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;

using Google.ProtocolBuffers;

using BelnoRen;
using BelnoRen.Client;
using BelnoRen.Core;
using BelnoRen.Net;
using BelnoRen.Net.Http;
using BelnoRen.Proto;
using BelnoRen.Rest;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Local;
using PelvaVio.Client.Common.Implementation.Local;

#endregion

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	internal class TransferProcess : ITransferProcessor, IDisposable
	{
		/// <summary>
		/// Non-local files shorter than this many bytes (64 KiB) are sent whole inside the creating
		/// PUT, with FinalizeWrite set.
		/// </summary>
		public const long OneShotSize = 65536L;
		/// <summary>
		/// A new random 32-hex-digit value, or the summary file's name without its extension when
		/// reloaded; the data and summary file names derive from it.
		/// </summary>
		private readonly string _id;
		private readonly CurrentUserInfo _user;
		private readonly string _filename;
		private readonly bool _isSilent;
		private readonly bool _cancelIfSameMd5;
		private readonly string _abortTestMd5;
		/// <summary>
		/// Holds one length-delimited protobuf message: the document node, with the upload node as
		/// its only child once that node can be built.
		/// </summary>
		private readonly FileStream _summaryStore;
		private NodeResponse.Types.Message _document;
		/// <summary>
		/// Null until BeginNewTransfer creates the server upload; Step uses null to tell that the
		/// transfer has not started.
		/// </summary>
		private NodeResponse.Types.Message _upload;
		/// <summary>
		/// Next byte offset the server expects; -1 means unknown, so Step calls FetchLatestStatus
		/// before sending data.
		/// </summary>
		private long _nextWriteOffset;
		private Stream _sourceStream;
		/// <summary>
		/// The previous failure; Step compares its message with the next general failure to decide
		/// whether to give up.
		/// </summary>
		private Exception _failure;
		private TransferStatusStates _state;
		/// <summary>
		/// What callers asked for; Step copies it into _state only for allowed transitions and
		/// otherwise resets it.
		/// </summary>
		private TransferStatusStates _requestedState;
		private TransferInfo _transferInfo;
		/// <summary>
		/// Consecutive transient errors; it sets the backoff delay in Step and is reset after a
		/// successful step.
		/// </summary>
		private int _backoffErrorCount;
		private static readonly ILog Logger = LogManager.GetLogger();

		/// <summary>
		/// One-shot callback that receives the data file path before the upload is created; Step
		/// takes it with Interlocked.Exchange so it runs at most once.
		/// </summary>
		public Action<string> BeforeUpload;

		/// <summary>
		/// Defaults shared by every constructor; the other constructors then overwrite the id, file
		/// name and options. For id "abc" the summary path is WorkingDirectory\abc.upload, and
		/// TransferFile is WorkingDirectory\abc.
		/// </summary>
		private TransferProcess(CurrentUserInfo user)
		{
			_user = user;
			_id = Guid.NewGuid().ToString("N");
			_filename = Path.Combine(user.WorkingDirectory, _id + ".upload");

			_summaryStore = null;
			_sourceStream = null;
			_state = _requestedState = TransferStatusStates.Running;
			_document = NodeResponse.Types.Message.DefaultInstance;
			_upload = null;
			_isSilent = false;
			_transferInfo = null;
			_nextWriteOffset = -1;
			_backoffErrorCount = 0;
			ReportStatus = new NullStatus();
		}

		public TransferProcess(CurrentUserInfo user, string filename) : this(user)
		{
			// The id comes from the summary name, so "abc.upload" yields "abc", and TransferFile
			// points at the data file saved beside it.
			_id = Path.GetFileNameWithoutExtension(filename);
			_filename = filename;
			_summaryStore = new FileStream(_filename, FileMode.Open, FileAccess.ReadWrite, FileShare.Read | FileShare.Delete);
			try
			{
				NodeResponse.Types.Message.Builder summary;
				try
				{
					// An interrupted save can leave the summary unreadable. The ".save" copy
					// written by SaveChanges is then restored and read instead; without that copy,
					// the read error reaches the outer catch.
					summary = new NodeResponse.Types.Message.Builder().MergeDelimitedFrom(_summaryStore);
				}
				catch
				{
					if (!File.Exists(_filename + ".save"))
						throw;
					_summaryStore.Dispose();

					File.Copy(_filename + ".save", _filename, true);
					File.Delete(_filename + ".save");
					_summaryStore = new FileStream(_filename, FileMode.Open, FileAccess.ReadWrite, FileShare.Read | FileShare.Delete);
					summary = new NodeResponse.Types.Message.Builder().MergeDelimitedFrom(_summaryStore);
				}
				// The persisted upload node is the first child; splitting it off keeps _document
				// free of children.
				_upload = summary.ChildrenList.Count > 0 ? summary.ChildrenList[0] : null;
				_document = summary.ClearChildren().Build();
				try
				{
					// Lock errors are ignored so that a saved transfer can still be loaded.
					ServiceManager.Get<IServerLockManager>().Lock(_document, null);
				}
				catch
				{
				}
				// The creating constructor stores these flags as "1"; a missing property or any
				// other value reads as false.
				_isSilent = StringComparer.Ordinal.Equals("1", GetProperty(_document.FileExProperties.PropertiesList, "silent"));
				_cancelIfSameMd5 = StringComparer.Ordinal.Equals("1", GetProperty(_document.FileExProperties.PropertiesList, "cancelIfSameMd5"));
				_abortTestMd5 = GetProperty(_document.FileExProperties.PropertiesList, "abortTestMd5");

				if (_upload != null && _upload.HasFileExProperties)
				{
					// Restores the state saved under the enum's type name. A missing entry resumes
					// as Running, and an unknown name makes Enum.Parse throw, which fails the
					// transfer.
					string status = GetProperty(_upload.FileExProperties.PropertiesList, typeof(TransferStatusStates).Name);
					_state = _requestedState = (status != null) ? (TransferStatusStates)Enum.Parse(typeof(TransferStatusStates), status) : TransferStatusStates.Running;
				}
			}
			catch (Exception e)
			{
				// A load failure does not throw. The transfer is left Failed, so its next Step
				// finalizes it and cleans up the files.
				_failure = e;
				_state = _requestedState = TransferStatusStates.Failed;
				Logger.Error(e);
			}
		}

		private TransferProcess(CurrentUserInfo user, NodeResponse.Types.Message document, NodeResponse.Types.Message uploadNode, string filePath, bool silent, bool cancelIfSameMd5, string abortTestMd5)
			: this(user)
		{
			_document = document;
			_upload = uploadNode;
			_isSilent = silent;
			_cancelIfSameMd5 = cancelIfSameMd5;
			_abortTestMd5 = abortTestMd5;

			// Compressed upload data is copied under the ".gz" name, which is where ContinueUpload
			// opens it.
			if (uploadNode != null && uploadNode.FileExProperties.UploadStatus.Compressed)
				File.Copy(filePath, TransferFile + ".gz");
			else
				File.Copy(filePath, TransferFile);
			// CreateNew throws if a summary with this name already exists.
			_summaryStore = new FileStream(_filename, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read | FileShare.Delete);

			var fileProperties = document.FileExProperties.ToBuilder();
			if (!document.HasFileExProperties)
			{
				fileProperties.SetPreviewAvailable(PreviewAvailable.PreviewUnavailable).SetThumbnailAvailable(PreviewAvailable.PreviewUnavailable);
			}
			// The options are stored as document properties so the loading constructor can restore
			// them after a restart.
			if (silent)
				fileProperties.AddProperties(new Property.Builder { Key = "silent", Value = "1" });
			if (cancelIfSameMd5)
				fileProperties.AddProperties(new Property.Builder { Key = "cancelIfSameMd5", Value = "1" });
			if (abortTestMd5 != null)
				fileProperties.AddProperties(new Property.Builder { Key = "abortTestMd5", Value = abortTestMd5 });
			_document = document.ToBuilder().ClearChildren().SetFileExProperties(fileProperties).Build();
			// Writes the first summary so the transfer can be reloaded from disk.
			SaveChanges();
		}

		public TransferProcess(CurrentUserInfo user, NodeResponse.Types.Message document, NodeResponse.Types.Message uploadNode, string filePath, bool silent)
			: this(user, document, uploadNode, filePath, silent, false, null)
		{
		}

		public TransferProcess(CurrentUserInfo user, FileUploadData upload)
			: this(user, upload.DocUpload, null, upload.LocalFile, upload.Silent, upload.CancelIfSameMd5, upload.AbortTestMd5)
		{
		}

		/// <inheritdoc />
		public void Dispose()
		{
			// Disposes both streams; a using block tolerates null, so neither stream has to be
			// open.
			using (_summaryStore)
			using (_sourceStream)
			{
			}
		}

		public string Id
		{
			get { return _id; }
		}

		public string DocumentId
		{
			get { return _document.VersionExProperties.Uuid; }
		}

		public string Name
		{
			get { return _document.Name; }
		}

		public CurrentUserInfo User
		{
			get { return _user; }
		}

		public IStatusComplete ReportStatus { get; set; }

		public string TransferFile
		{
			// Drops the last extension of the summary path, for example C:\work\abc.upload becomes
			// C:\work\abc.
			get { return Path.ChangeExtension(_filename, null); }
		}

		public TransferStatusStates Status
		{
			get { return _state; }
		}

		public TransferStatusStates RequestStatus
		{
			get
			{
				return _requestedState;
			}
			set
			{
				// This only records the request; Step decides under the same lock whether to apply
				// it.
				lock (this) _requestedState = value;
			}
		}

		public bool IsFinalized
		{
			get
			{
				return _state == TransferStatusStates.Failed || _state == TransferStatusStates.Completed || _state == TransferStatusStates.Cancelled;
			}
		}

		public bool IsRunning
		{
			get { return _state == TransferStatusStates.Running; }
		}

		private string InfoUri
		{
			// Text for log messages: the upload URI, else the document's upload URI, else the
			// document name.
			get
			{
				if (_upload != null && _upload.HasUri)
					return _upload.Uri;
				if (_document != null && _document.FileExProperties.HasUploadUri)
					return _document.FileExProperties.UploadUri;
				return Name;
			}
		}

		public ITransferInfo TransferInfo
		{
			get
			{
				// Before an upload exists, the status comes from an empty default node. The same
				// TransferInfo object is reused and refreshed on every read.
				var status = (_upload ?? NodeResponse.Types.Message.DefaultInstance).FileExProperties.UploadStatus;
				if (_transferInfo == null)
				{
					_transferInfo = new TransferInfo(_user, _id, _document, status);
				}
				_transferInfo.SetStatus(status);
				_transferInfo.State = _state;
				return _transferInfo;
			}
		}

		/// <summary>
		/// Persists the document together with the current upload node and state. New bytes go to a
		/// ".save" copy first, then the summary is truncated and rewritten, and the copy is deleted
		/// only after the flush. An interruption therefore leaves at least one readable version for
		/// the loading constructor.
		/// </summary>
		private void SaveChanges()
		{
			byte[] rawData;
			using (var mem = new MemoryStream(4096))
			{
				var update = _document.ToBuilder();
				if (_upload != null && _upload.HasFileExProperties)
				{
					var inner = _upload.ToBuilder();
					// If the upload isn't finished being prepared we can't write it below
					// which would cause Build to throw an exception
					if (inner.HasCreatedOn && inner.HasModifiedOn && inner.HasFileExProperties)
					{
						// Replaces existing entries instead of appending, so repeated saves keep
						// one status and one "persisted" entry.
						inner.FileExProperties = SetProperty(
							inner.FileExProperties.ToBuilder(),
							new Property.Builder { Key = typeof (TransferStatusStates).Name, Value = _state.ToString() },
							new Property.Builder { Key = "persisted", Value = "1" });
						update.ClearChildren().AddChildren(inner);
					}
				}
				try
				{
					// When required fields are missing, Build throws and the save is skipped,
					// leaving the previous summary on disk.
					update.Build().WriteDelimitedTo(mem);
				}
				catch (UninitializedMessageException)
				{
					return;
				}
				rawData = mem.GetBuffer();
			}

			lock (_summaryStore)
			{
				File.WriteAllBytes(_filename + ".save", rawData);

				_summaryStore.Position = 0;
				_summaryStore.SetLength(0);
				_summaryStore.Write(rawData, 0, rawData.Length);
				_summaryStore.Flush();

				File.Delete(_filename + ".save");
			}
		}

		/// <summary>
		/// Returns the value of the first property with the key, or null when none matches.
		/// </summary>
		private string GetProperty(IEnumerable<Property> properties, string key)
		{
			foreach (Property prop in properties)
				if (prop.Key == key)
					return prop.Value;
			return null;
		}

		private FileExtendedProperties SetProperty(FileExtendedProperties.Builder builder, params Property.Builder[] properties)
		{
			// For each new property, removes the first old entry with the same key and appends the
			// new one.
			foreach (Property.Builder prop in properties)
			{
				Property found = null;
				foreach (Property oldProp in builder.PropertiesList)
				{
					if (oldProp.Key == prop.Key)
					{
						found = oldProp;
						break;
					}
				}

				if (found != null)
					builder.PropertiesList.Remove(found);
				builder.AddProperties(prop);
			}
			return builder.Build();
		}

		public void OnReportStatus()
		{
			// Publishes a status event and forwards progress and status text to ReportStatus; any
			// exception is swallowed so reporting never breaks a step.
			try
			{
				var details = new TransferDetails(TransferInfo);
				TransferStatusEventArgs.Publish(this, details);
				ReportStatus.ReportProgress(details.Progress);
				ReportStatus.ReportStatus(new StatusDetail(details.StatusDescription));
			}
			catch
			{
			}
		}

		/// <inheritdoc />
		bool ITransferProcessor.Cancel()
		{
			// Only a running transfer can be cancelled. Step applies the request at once, and its
			// finally block finalizes the transfer.
			if (IsRunning)
			{
				RequestStatus = TransferStatusStates.Cancelled;
				Step();
			}
			return Status == TransferStatusStates.Cancelled;
		}

		/// <inheritdoc />
		bool ITransferProcessor.ProcessStep()
		{
			// Returns whether the caller should keep stepping.
			if (IsRunning)
			{
				Step();
			}
			return IsRunning;
		}

		public void Step()
		{
			try
			{
				// WaitOne(0) polls the cancel handle without blocking and turns a signal into a
				// cancel request.
				if (ReportStatus.CancelHandle.WaitOne(0))
					RequestStatus = TransferStatusStates.Cancelled;
				TransferStatusStates requested;
				lock (this)
				{
					requested = _requestedState;
					// A disallowed request is reset to the current state; for example, asking for
					// Completed while Running leaves both values at Running.
					if (_state != requested)
					{
						// Only cancelling and switching between paused and running are allowed
						if (requested == TransferStatusStates.Cancelled ||
							(requested == TransferStatusStates.Paused && _state == TransferStatusStates.Running) ||
							(requested == TransferStatusStates.Running && _state == TransferStatusStates.Paused))
							_state = requested;
						else
							_requestedState = _state;
					}
				}
				// A transfer that is not running only reports and persists its state. A Cancelled
				// or Failed state is then finalized in the finally block.
				if (_state != TransferStatusStates.Running)
				{
					OnReportStatus();
					SaveChanges();
					return;
				}
				OnReportStatus();

				lock (this)
				{
					if (_upload == null)
					{
						// When the callback ran, the step ends after creating the upload, and data
						// is sent on a later step.
						var bsAction = Interlocked.Exchange(ref BeforeUpload, null);
						if (bsAction != null && TransferFile != null && File.Exists(TransferFile))
							bsAction(TransferFile);
						BeginNewTransfer();
						if (bsAction != null)
							return;
					}
					// The offset is unknown after a reload or after a general failure, so the
					// server's value is read first.
					if (_nextWriteOffset < 0 && _upload != null)
					{
						FetchLatestStatus();
					}
					try
					{
						if (IsRunning && _upload != null)
						{
							ContinueUpload();
						}
						_backoffErrorCount = 0;
						_failure = null;
					}
					catch (SV_GeneralFailure e)
					{
						// A repeat of the same general-failure message is rethrown and fails the
						// transfer. A first or different failure is kept, and the offset is reset
						// so the next step re-reads the server status.
						if (_failure != null && _failure.Message == e.Message)
							throw;
						if (_upload != null && _upload.HasUri)
							Logger.Warn(InfoUri, e);
						_failure = e;
						_nextWriteOffset = -1;
					}
				}
			}
			catch (SV_AccessDenied)
			{
				Logger.WarnFormat("Upload of {0} paused due to Access Denied.", InfoUri);
				// Access denied pauses the transfer instead of failing it, and the pause is
				// persisted.
				_state = _requestedState = TransferStatusStates.Paused;
				SaveChanges();
			}
			catch (SV_ObjectNotFound)
			{
				Logger.WarnFormat("Upload of {0} cancelled due to ObjectNotFound exception.", InfoUri);
				// A missing server object cancels the transfer, and the finally block finalizes
				// it.
				_state = _requestedState = TransferStatusStates.Cancelled;
				SaveChanges();
			}
			catch (Exception e)
			{

				// Certain special exceptions are transient such as maintenance, to avoid flooding
				// the REST servers managed upload transfers will continuously retry with a delay
				if (e is SV_MaintenanceException ||
					e is AccessDenied ||
					e is NetworkUnavailableException
					)
				{
					// Backoff example: on the third consecutive error maxDelay is 3000, so the
					// sleep lasts 3000 to 5999 ms. From the sixtieth error on, the delay is capped
					// at 60000 to 119999 ms.
					_nextWriteOffset = -1;
					_backoffErrorCount++;
					int maxDelay = Math.Min(60000, _backoffErrorCount * 1000);
					System.Threading.Thread.Sleep(new Random().Next(maxDelay, maxDelay * 2));
					return;
				}

				// Any other error fails the transfer; it is rethrown after the finally block has
				// finalized it.
				_failure = e;
				Logger.Error(InfoUri, e);
				_state = _requestedState = TransferStatusStates.Failed;
				throw;
			}
			finally
			{
				// Runs on every exit, including early returns and rethrows, so a finished state is
				// always finalized here.
				OnReportStatus();
				if (IsFinalized)
					FinalizeTransfer();
			}
		}

		private void FinalizeTransfer()
		{
			// Only a completed upload with size and version data updates the document: the
			// upload's properties are merged in, and then the document is re-read from the server.
			// If the document URI is not found, the upload's DAV URI is tried, and any error there
			// is ignored.
			if (_state == TransferStatusStates.Completed && _upload != null && _upload.HasSize && _upload.HasVersionExProperties)
			{
				// Cleared so TransferInfo builds a new object from the updated document.
				_transferInfo = null;

				_document = _document.ToBuilder().SetVersionExProperties(_upload.VersionExProperties).SetFileExProperties(_upload.FileExProperties).Build();
				try
				{
					var options = new NodeOptions { IncludeVersionProperties = true, IncludeExtendedProperties = true };
					NodeResponse reply = null;
					try
					{
						reply = DoWithRetry(HttpMethods.GET, new AbsolutePath(_document.DavUri), options, null);
						_document = reply.Message;
					}
					catch (SV_ObjectNotFound)
					{
						if (_upload != null && _upload.DavUri != _document.DavUri)
						{
							reply = DoWithRetry(HttpMethods.GET, new AbsolutePath(_upload.DavUri), options, null);
							_document = reply.Message;
						}
					}
				}
				catch
				{
				}
			}
			try
			{
				if (!_isSilent)
					UploadCompleteEventArgs.Publish(this, new UploadDetails(TransferInfo));
			}
			catch
			{
			}
			try
			{
				CompleteDetail details;
				if (_state == TransferStatusStates.Cancelled)
					details = new CompleteDetail(CompleteStatus.Cancel);
				else if (_state == TransferStatusStates.Completed)
					details = new CompleteDetail(CompleteStatus.Success);
				else
					details = new CompleteDetail(_failure ?? new Exception());
				ReportStatus.ReportComplete(details);
			}
			catch
			{
			}
			// A data file that did not complete is moved to the cancelled or failed folder under
			// the document name.
			if (_state != TransferStatusStates.Completed && File.Exists(TransferFile))
			{
				try
				{
					string filename = _document != null && !String.IsNullOrEmpty(_document.Name) ? _document.Name : null;
					// Closes the source stream so the file can be moved.
					using (_sourceStream)
					{
					}
					if (_state == TransferStatusStates.Cancelled)
						UploadToBelnoRen.MoveToCanceledFolder(TransferFile, filename);
					else if (_state == TransferStatusStates.Failed)
						UploadToBelnoRen.MoveToFailedFolder(TransferFile, filename);
				}
				catch (Exception e)
				{
					Logger.WarnFormat("Failed to backup transfer file: {0}", e);
				}
			}
			// Closes the summary stream before its file is deleted.
			Dispose();
			ServiceManager.Get<IManagedTempFileService>().OpenExisting(_filename).SafeDelete();
			ServiceManager.Get<IManagedTempFileService>().OpenExisting(TransferFile).SafeDelete();
			if (File.Exists(TransferFile + ".gz"))
				ServiceManager.Get<IManagedTempFileService>().OpenExisting(TransferFile + ".gz").SafeDelete();

			// Removes the server-side upload of a cancelled or failed transfer; errors here are
			// only logged.
			if ((_state == TransferStatusStates.Cancelled || _state == TransferStatusStates.Failed) && _upload != null)
			{
				var path = _upload != null ? _upload.Uri : null;
				if (!String.IsNullOrEmpty(path))
				{
					try
					{
						DoWithRetry(HttpMethods.DELETE, new AbsolutePath(path), new NodeOptions(), null);
					}
					catch (Exception e)
					{
						Logger.Warn(InfoUri, e);
					}
				}
			}
			try
			{
				ServiceManager.Get<IServerLockManager>().RequestUnlock(_document);
			}
			catch (SV_ObjectNotFound)
			{
			}
		}

		private byte[] FromHex(string hex)
		{
			List<byte> bytes = new List<byte>();
			// Reads two hex digits per byte and drops an odd trailing digit, so "0a1" gives the
			// single byte 0x0A; a non-hex pair throws.
			for (int ix = 0; ix < hex.Length - 1; ix += 2)
				bytes.Add(Convert.ToByte(hex.Substring(ix, 2), 16));
			return bytes.ToArray();
		}

		private bool AbortForMd5Test(string uploadMd5)
		{
			// Returns true to skip the upload: when the upload MD5 equals the test value, or when
			// cancelIfSameMd5 is set and the MD5 matches an available document. The document's
			// 32-digit hex MD5 is first turned into 16 bytes and then into base64, the format the
			// uploaded checksum is compared in.
			if (StringComparer.Ordinal.Equals(uploadMd5, _abortTestMd5))
				return true;
			if (_cancelIfSameMd5 &&
				_document != null &&
				_document.FileExProperties.DocumentState == DocumentState.Available &&
				_document.VersionExProperties.Md5.Length == 32)
			{
				string remoteMd5 = Convert.ToBase64String(FromHex(_document.VersionExProperties.Md5));
				if (StringComparer.Ordinal.Equals(uploadMd5, remoteMd5))
					return true;
			}
			return false;
		}

		private void BeginNewTransfer()
		{
			// When FileTransferDetails reports a different file path, that file is copied to the
			// ".gz" name, which later steps read when the status says Compressed.
			var transfer = new FileTransferDetails(TransferFile, 4096, 10485760 /*10MB*/, AbortForMd5Test);
			if (transfer.FilePath != TransferFile)
				File.Copy(transfer.FilePath, TransferFile + ".gz", true);

			var uploadStatus = new UploadVersionData.Builder
			{
				Compressed = transfer.Compressed,
				Length = transfer.Length,
				OriginalLength = transfer.OriginalLength,
				Md5Checksum = transfer.MD5CheckSum
			};
			// Marks the offset as known, so Step does not fetch the status for a new upload.
			_nextWriteOffset = 0;
			if (transfer.AbortUpload)
			{
				// Skipped by the MD5 test: the state becomes Completed without contacting the
				// server, and _upload stays null, so finalization neither refreshes nor deletes
				// anything on the server.
				_state = _requestedState = TransferStatusStates.Completed;
				SaveChanges();
				return;
			}

			// For small files that are not stored locally write the data immediately
			if (_document.FileExProperties.StorageLocation != FileExtendedProperties.Types.StorageLocation.Local && uploadStatus.Length < OneShotSize)
			{
				// Example: a 40000-byte non-local file sends all its bytes now, and
				// _nextWriteOffset becomes 40000.
				string filename = uploadStatus.Compressed ? (TransferFile + ".gz") : TransferFile;
				uploadStatus.WriteOffset = 0;
				uploadStatus.WriteBytes = ByteString.CopyFrom(File.ReadAllBytes(filename));
				uploadStatus.FinalizeWrite = true;
				_nextWriteOffset = uploadStatus.Length;
			}

			var options = new NodeOptions { IncludeExtendedProperties = true, IncludeVersionProperties = true };
			var reply = DoWithRetry(HttpMethods.PUT, new AbsolutePath(_document.Uri), options, uploadStatus);
			// Replaces the node's Uri with its upload URI, the address later GETs and PUTs use.
			_upload = reply.Message.ToBuilder().SetUri(reply.Message.FileExProperties.UploadUri).Build();
			if (_upload.FileExProperties.DocumentState == DocumentState.Available)
				_state = _requestedState = TransferStatusStates.Completed;
			SaveChanges();
		}

		private void FetchLatestStatus()
		{
			// Reloads the upload node and adopts the server's write offset. A reply without upload
			// status throws FileTransferException, and an available document completes the
			// transfer.
			var options = new NodeOptions { IncludeExtendedProperties = true, IncludeVersionProperties = true };
			var reply = DoWithRetry(HttpMethods.GET, new AbsolutePath(_upload.Uri), options, null);
			_upload = reply.Message;
			if (_upload == null || !_upload.HasFileExProperties || !_upload.FileExProperties.HasUploadStatus)
			{
				throw new FileTransferException("Failed to get file status.");
			}
			_nextWriteOffset = _upload.FileExProperties.UploadStatus.WriteOffset;
			if (_upload.FileExProperties.DocumentState == DocumentState.Available)
			{
				_state = _requestedState = TransferStatusStates.Completed;
				SaveChanges();
			}
		}

		private void ContinueUpload()
		{
			var accountName = ServiceManager.Instance.Get<ILocalAccountContext>().GetAccountName(_document);
			if (_sourceStream == null)
			{
				// Opened once and reused across steps; the ".gz" name is used when the upload is
				// compressed.
				string filename = _upload.FileExProperties.UploadStatus.Compressed ? (TransferFile + ".gz") : TransferFile;
				_sourceStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete);
			}

			// At the beginning of the upload for a file in the local location apply encryption and move into proper folder
			if (_upload.FileExProperties.StorageLocation == FileExtendedProperties.Types.StorageLocation.Local)
			{
				try
				{
					// On failure, reports the error, asks for the account properties to be shown,
					// and validates once more; a second failure propagates.
					ServiceManager.Instance.Get<ILocalMetadata>().ValidateLocalPath(accountName, true);
				}
				catch (InvalidOperationException ex)
				{
					ExceptionHandling.Instance.OnError(ex.Message, ex);
					ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler>(
						"event://PelvaVio/ShowAccountProperties", accountName, new EventArgs());
					ServiceManager.Instance.Get<ILocalMetadata>().ValidateLocalPath(accountName, true);
				}

				var destination = ExtractUploadPath(_upload);
				// When no local destination resolves, the method falls through to the remote
				// chunked upload.
				if (destination != null)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(destination));
					var gzext = _upload.FileExProperties.UploadStatus.Compressed ? ".gz" : "";
					var localKey = ServiceManager.Instance.Get<ILocalEncryption>();
					localKey.GetLocalEncryptionKey(accountName);
					// Writes an encrypted copy of the data file, under its compressed name when
					// compressed, to the local destination.
					using (var source = File.OpenRead(TransferFile + gzext))
					using (var target = new FileStream(destination, FileMode.Create))
					using (var encTarget = localKey.EncryptDataStream(target))
						LocalEncryption.CopyStream(source, encTarget);

					// One finalizing PUT declares the whole source length as written, with the
					// base64 MD5 of the source stream.
					var uploadStatus = new UploadVersionData.Builder
					{
						Compressed = _upload.FileExProperties.UploadStatus.Compressed,
						WriteOffset = _sourceStream.Length,
						FinalizeWrite = true
					};
					using (var md5 = MD5.Create())
						uploadStatus.Md5Checksum = Convert.ToBase64String(md5.ComputeHash(_sourceStream));
					NodeOptions nodeOptions = new NodeOptions { IncludeExtendedProperties = true, IncludeVersionProperties = true };
					var putReply = DoWithRetry(HttpMethods.PUT, new AbsolutePath(_upload.Uri), nodeOptions, uploadStatus);
					_upload = putReply.Message.ToBuilder().SetUri(putReply.Message.FileExProperties.UploadUri).Build();
					// The state is set to Completed without checking the returned document state.
					_state = _requestedState = TransferStatusStates.Completed;
					return;
				}
			}

			// Multipart upload to remote file server of the file, perform a maximum of 10MB in each PUT
			// Update transfer status and post-next/final PUT with the known next write offset
			long srcNextOffset = _upload.FileExProperties.UploadStatus.WriteOffset;
			// Example: at offset 20971520 of a 26214400-byte file, count is 5242880 and the range
			// header reads bytes 20971520-26214399/26214400.
			long count = Math.Min(10485760 /*10MB*/, _sourceStream.Length - srcNextOffset);
			// A negative count means the stored offset lies beyond the file. The transfer stops
			// only if the server still reports that same offset while it is running.
			if (count < 0)
			{
				// The write offset is past the end of the file
				// We'll go back and get the correct status
				FetchLatestStatus();
				if (_state == TransferStatusStates.Running && srcNextOffset == _upload.FileExProperties.UploadStatus.WriteOffset)
					throw new FileTransferException("Unable to continue upload, past end of file.");
				return;
			}

			var options = new NameValueCollection();
			options["Content-Type"] = MimeTypes.ApplicationBinary.ToString();
			options["Accept"] = MimeTypes.ApplicationProtobuf.ToString();
			options["Authorization"] = _user.BasicAuth;
			// A zero count means every byte was sent, so the request goes out without a
			// Content-Range header.
			if (count > 0)
			{
				options["Content-Range"] = String.Format("bytes {0}-{1}/{2}", srcNextOffset, (srcNextOffset + count - 1), _sourceStream.Length);
			}
			else
			{
				Logger.Debug("File is complete, but server is waiting for data?");
			}
			// The REST root the settings name (BelnoRenRestUri), as for every REST call, else the vault's.
			var uri = new Uri(new ServerCfgBase(new Uri("https://rest.vault.example")).RootUri, _upload.Uri + "?eprop=1&vprop=1");
			// Positions the stream so the request body starts at the server's next write offset.
			_sourceStream.Position = srcNextOffset;
			NodeResponse reply;
			try
			{
				uri = DomainManager.ProcessUri(uri);
				reply = HttpRaw.Send("PUT", uri, options, _sourceStream, count, response =>
				{
					using (var stream = response.GetResponseStream())
						return ReadNodeResponse(new MediaType(response.ContentType), stream);
				});
			}
			catch (IOException ex)
			{
				// I/O failures while sending or reading are wrapped as an SVException with the
				// code noted beside it.
				throw SVException.CreateFromHResult(-520093687 /*90021 REST Provider did not return valid content*/, ex.Message);
			}
			catch (WebException ex)
			{
				PelvaVio.Client.BusinessObjects.DomainManager.RequestSubdomainSuffixRotation(uri); // force a failover on next request
				var response = ex.Response as HttpWebResponse;
				// A protobuf error body is thrown as its own exception, so the server's specific
				// error reaches Step's handlers.
				if (response != null && new MediaType(response.ContentType).Type.IsProtobuf && response.ContentLength > 0)
				{
					using (var stream = response.GetResponseStream())
					{
						var replymsg = new NodeResponse.Builder().MergeFrom(stream).Build();
						throw replymsg.Error.AsException();
					}
				}
				throw SVException.CreateFromHResult(-520093687 /*90021 REST Provider did not return valid content*/, ex.Message);
			}
			// The reply becomes the new upload node, and its write offset drives the next chunk.
			_upload = reply.Message;
			if (_upload.FileExProperties.DocumentState == DocumentState.Available)
			{
				_state = _requestedState = TransferStatusStates.Completed;
			}
			SaveChanges();
			return;
		}

		private string ExtractUploadPath(NodeResponse.Types.Message upload)
		{
			// Resolves the local file path from the last segment of the upload URI, within the
			// document's account.
			var accountName = ServiceManager.Instance.Get<ILocalAccountContext>().GetAccountName(_document);
			return ServiceManager.Instance.Get<ILocalMetadata>().GetAbsoluteFilePath(new AbsolutePath(upload.Uri).Last, accountName);
		}

		private NodeResponse DoWithRetry(HttpMethods action, AbsolutePath absolutePath, NodeOptions options, IBuilder tmp)
		{
			return DoWithRetry(_user, action, absolutePath, options, tmp);
		}

		internal static NodeResponse DoWithRetry(CurrentUserInfo user, HttpMethods action, AbsolutePath absolutePath, NodeOptions options, IBuilder tmp = null)
		{
			// Makes up to three attempts; maintenance and general failures are retried after a
			// pause of 100 to 999 ms. Web and I/O errors are wrapped before that check, so they
			// are retried only if the wrapped exception is of a retried kind.
			int retry = 0;
			while (true)
			{
				try
				{
					NodeResponse reply = null;
					try
					{
						user.CreateDelegatedProtocol().DoVerb(action, absolutePath, options, tmp == null ? null : tmp.WeakBuild(), response =>
						{
							reply = ReadNodeResponse(response.Descriptor.Type, response.Stream);
						});
					}
					catch (WebException e)
					{
						throw SVException.CreateFromHResult(-520093687 /*90021 REST Provider did not return valid content*/, e.Message);
					}
					catch (IOException e)
					{
						throw SVException.CreateFromHResult(-520093687 /*90021 REST Provider did not return valid content*/, e.Message);
					}
					// reply stays null if the response callback never ran.
					return reply;
				}
				catch (Exception e)
				{
					// We'll assume temporary maintenance and a general failure as transient; all others are in error
					if (++retry < 3 && (e is SV_MaintenanceException || e is SV_GeneralFailure))
					{
						Logger.Warn(absolutePath.ToString(), e);
						System.Threading.Thread.Sleep(new Random().Next(100, 1000));
						continue;
					}
					throw;
				}
			}
		}

		private static NodeResponse ReadNodeResponse(MediaType type, Stream stream)
		{
			var node = NodeResponse.CreateBuilder();
			// Non-protobuf content is an error, and HTML bodies are logged at debug level first.
			if (!type.Type.IsProtobuf)
			{
				if (type.Type.IsHtml)
				{
					string text = new StreamReader(stream).ReadToEnd();
					Logger.DebugFormat("Unexpected text/html content:\r\n{0}\r\n{1}\r\n{0}", new string('=', 80), text);
				}
				throw SVException.CreateFromHResult(-520093687 /*90021 REST Provider did not return valid content*/, "Unexpected content type: " + type);
			}
			new ProtoSerializerNet { MimeTypes = type.Type, Encoding = System.Text.Encoding.UTF8 }.Merge(node, stream);
			// BuildPartial tolerates missing required fields; the Error field is then checked
			// explicitly.
			var reply = node.BuildPartial();

			// BelnoRen.Proto.ProtoSerializer will not check the error, provide a throw here
			if ((null != reply) && (!reply.Error.Success))
			{
				throw reply.Error.AsException();
			}
			return reply;
		}
	}
}
