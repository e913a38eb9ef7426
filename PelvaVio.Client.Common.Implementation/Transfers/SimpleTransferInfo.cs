/*
 * Presents one upload's transfer state through the ITransferInfo members, with the state fixed
 * when the object is built. The document supplies the name, description, chunk size and
 * received-part count, and the resume file supplies the path, id and user. Progress and status
 * text are recomputed on every read, so they follow the document's counters while State stays as
 * given.
 */
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	internal class SimpleTransferInfo : ITransferInfo
	{
		readonly DocUpload _document;
		readonly IManagedResumeFile _file;
		readonly TransferType _type;
		readonly TransferStatusStates _state;
		readonly string _user;

		internal SimpleTransferInfo(DocUpload document, IManagedResumeFile file, TransferType type, TransferStatusStates state)
		{
			_document = document;
			_file = file;
			_type = type;
			_state = state;
			_user = _file.UserId;
		}

		public bool CanPauseResume
		{
			get { return true; }
		}

		IUploadComputedDetails Detail
		{
			get
			{
				return _document;
			}
		}

		public long AmountTransfered
		{
			// Counts whole chunks received; for example, a chunk size of 1,048,576 with 3 parts
			// received gives 3,145,728.
			get { return Detail.ChunkSize*_document.PartsReceivedCount; }
		}

		public string CurrentPath
		{
			get
			{
				return _file.Path;
			}
		}

		public string Description
		{
			get { return _document.Description; }
		}

		public string DisplayName
		{
			get
			{
				// For paths that the temp-file service reports as temp or resume paths, the
				// document name is shown instead of the path.
				if (ServiceManager.Get<IManagedTempFileService>().IsTempPath(Path)) return Name;
				else if (ServiceManager.Get<IManagedTempFileService>().IsResumePath(Path)) return Name;
				else return Path;
			}
		}

		public long Length
		{
			get { return Detail.Length; }
		}

		public string Name
		{
			get
			{
				return _document.Name;
			}
		}

		public string Path
		{
			get
			{
				return _file.Path;
			}
		}

		public string UserId
		{
			get
			{
				return _user;
			}
		}

		public ProgressDetail Progress
		{
			get
			{
				// A cancelled transfer reports a full 1-of-1 bar. Otherwise both values are in
				// KiB, so a Length of 5,242,880 gives 5120.
				if (State == TransferStatusStates.Cancelled)
					return new ProgressDetail(0, 1, 1);
				return new ProgressDetail(0, (int)(Length/1024L), (int)(AmountTransfered/1024L));
			}
		}

		public TransferStatusStates State
		{
			get { return _state; }
		}

		public string StatusDescription
		{
			get
			{
				// Checks run in order, so Cancelled and Paused win over byte counts. Sizes are
				// shown in decimal megabytes to one place, so 2,500,000 bytes shows as 2.5.
				if (State == TransferStatusStates.Cancelled)
					return Resources.TransferCancelled(TransferType);
				else if (State == TransferStatusStates.Paused)
					return Resources.PausedTransferChunckComplete(TransferType, (AmountTransfered/(1000.0*1000)).ToString("0.0"), (Length/(1000.0*1000)).ToString("0.0"));
				else if (AmountTransfered <= 0)
					return Resources.TransferStarted(TransferType);
				else if (AmountTransfered >= Length)
					return Resources.TransferComplete(TransferType);
				else return Resources.TransferChunckComplete(TransferType, (AmountTransfered/(1000.0*1000)).ToString("0.0"), (Length/(1000.0*1000)).ToString("0.0"));
			}
		}

		public string TransferId
		{
			get
			{
				return _file.Id;
			}
		}

		public TransferType TransferType
		{
			get
			{
				return _type;
			}
		}
	}
}
