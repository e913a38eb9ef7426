using System;
using System.IO;
using System.IO.Compression;
using BelnoRen.Shared;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Services;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.Common.Implementation.Transfers.Tasks
{
	public abstract class ChunkedDownloadTask : BaseTransferTask
	{
		private readonly IManagedTempFile _file;
		private readonly string _destinationFile;
		protected abstract string DownloadId { get; }
		protected abstract int TotalChucks { get; }
		protected abstract bool IsCompressed { get; }
		protected abstract string MD5CheckSum { get; }

		protected abstract void Download(DocChunk chunk);

		protected ChunkedDownloadTask(IManagedTempFile tempFile, string destinationFile)
		{
			_file = tempFile;
			_destinationFile = destinationFile;
			// If the temp file is also the destination, downloads go to a fresh temp file so the
			// final move has distinct source and target.
			if (_destinationFile == _file.Path)
				//in case the source & destination overlap we may not be able to rename a file if where it wants to go is locked, etc (zero byte file tarps)
				//if they are local this doesn't affect anything but remote paths could
				//sooo we deal with it this way
				_file = ServiceManager.Get<IManagedTempFileService>().Create();
		}

		public override void Dispose()
		{
			_file.Dispose();
		}

		protected virtual string DestinationPath => _destinationFile;

		protected sealed override void PerformTask(Action<int> progress)
		{
			byte[] buffer = new byte[65536];
			using (var fs = new FileStream(_file.Path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
			{
				int totalChunks;
				for (totalChunks = 0; totalChunks < TotalChucks; ++totalChunks)
				{
					// Progress is the percentage of chunks started, e.g. chunk 3 of 4 reports 75.
					progress(totalChunks * 100 / TotalChucks);
					var chunk = new DocChunk(DownloadId, totalChunks);
					Download(chunk);
					// Disposes each chunk's file once it has been appended, so only the combined
					// temp file remains.
					using (chunk.FileChunk.File)
					using (var input = chunk.FileChunk.File.OpenRead())
					{
						StreamCopyTo(input, fs, buffer);
					}
				}
				fs.Flush();
				fs.Position = 0;
				// The checksum covers the content, so compressed downloaded bytes are hashed
				// decompressed.
				if (Hash.ComputeMD5(fs, IsCompressed) != MD5CheckSum)
				{
					throw new FileCorruptException(new InvalidDataException("Downloaded file checksum does not match."));
				}
				try
				{
					// A compressed download is gunzipped into the destination, and the temp file
					// is left for Dispose to remove.
					if (IsCompressed)
					{
						fs.Position = 0;
						using (var output = new FileStream(DestinationPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
						using (var decompression = new GZipStream(fs, CompressionMode.Decompress))
						{
							StreamCopyTo(decompression, output, buffer);
						}
						return;
					}
					if (File.Exists(DestinationPath))
					{
						File.Delete(DestinationPath);
					}
					// The stream must be closed before the temp file can be moved onto the
					// destination.
					fs.Dispose();
					File.Move(_file.Path, DestinationPath);
				}
				catch (Exception ex)
				{
					throw new FileCorruptException(ex);
				}
			}
		}

		private static void StreamCopyTo(Stream input, Stream output, byte[] buffer)
		{
			int nRead = 0;
			while ((nRead = input.Read(buffer, 0, buffer.Length)) != 0)
			{
				output.Write(buffer, 0, nRead);
			}
		}
	}
}
