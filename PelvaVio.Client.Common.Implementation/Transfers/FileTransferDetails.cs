using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using PelvaVio.Core.Services;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	/// <summary>
	/// Prepares a local file for upload: MD5, a sampled compression test, an optional gzip temp
	/// copy and the chunk count. Dispose removes the temp copy.
	/// </summary>
	internal class FileTransferDetails : IDisposable
	{
		private readonly IManagedTempFile _tempFile;

		public FileTransferDetails(string filename, long zipThreshold, long chunkThreshold, Predicate<string> abortTestMd5 = null)
		{
			FilePath = filename;
			_tempFile = null;

			var fi = new FileInfo(filename);
			if (!fi.Exists)
				throw new FileNotFoundException(new FileNotFoundException().Message, filename);

			try
			{
				MimeType = Core.Services.FileTypeInfo.GetMimeType(filename);
			}
			catch
			{
				MimeType = "application/binary";
			}

			Length = fi.Length;
			OriginalLength = fi.Length;
			Compressed = false;
			ChunkSize = (int)chunkThreshold;

			string md5;
			long originalLen;
			// Holds up to 64 KiB sampled from the middle of the file; it is trimmed for smaller
			// files.
			byte[] firstNBytes = new byte[65536];
			using (var md5provider = MD5.Create())
			using (var ufile = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				originalLen = ufile.Length;
				md5 = Convert.ToBase64String(md5provider.ComputeHash(ufile));
				// For a file under 64 KiB the start position clamps to 0, so the whole file is
				// sampled.
				ufile.Position = Math.Max(0, ufile.Length / 2 - firstNBytes.Length / 2); // we don't need beginning (or ending) of the file, because those bytes actually don't change very much
				var read = ufile.Read(firstNBytes, 0, firstNBytes.Length); // the middle of the file changes when you modify a file
				if (read < firstNBytes.Length)
					Array.Resize(ref firstNBytes, read);
			}

			// The caller can abort from the checksum alone, e.g. when the content is already on
			// the server; compression is then skipped.
			if (abortTestMd5 != null && abortTestMd5(md5))
				AbortUpload = true;

			if (!AbortUpload && originalLen > zipThreshold)
			{
				//some types are compressed already, it's pretty pointless to compress these things so lets try a quick compress on a sample from the middle of the file and see if we actually ended up with something smaller
				if (originalLen < DiskSpace.GB.NumBytes)
				{
					using (var zip = new MemoryStream(65536))
					{
						using (var zipper = new GZipStream(zip, CompressionMode.Compress, true))
						{
							zipper.Write(firstNBytes, 0, firstNBytes.Length);
							zipper.Flush();
							zipper.Dispose();
							// Compress only if the sample shrinks below 90%, e.g. a 65536-byte
							// sample must gzip to under 58982 bytes.
							Compressed = zip.Length < firstNBytes.Length * 0.9; // anything that's not at least 10% smaller shouldn't be compressed
						}
					}

					if (Compressed)
					{
						_tempFile = ServiceManager.Get<IManagedTempFileService>().Create();
						var tempPath = _tempFile.Path;
						using (var fszip = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
						{
							using (var zipper = new GZipStream(fszip, CompressionMode.Compress, false))
							{
								using (var ufile = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read, FileShare.None))
								{
									FileCopy.CopyTo(ufile, zipper, ufile.Length);
								}
								zipper.Flush();
							}
						}

						var fiuplzip = new FileInfo(tempPath);

						//check, did the file really get smaller... if not don't use it, compressed files can be slightly larger, it shouldn't happen with a good algorithm but it is possible
						if (fiuplzip.Length > fi.Length)
						{
							Compressed = false;
							File.Delete(tempPath);
						}
						else
						{
							FilePath = fiuplzip.FullName;
							Length = fiuplzip.Length;
						}
					}
				}
			}

			MD5CheckSum = md5;
			// Ceiling division on the final upload length, e.g. 10,000,001 bytes with
			// 5,000,000-byte chunks gives 3. A chunkThreshold of 0 throws here.
			Chunks = (int)((Length + (ChunkSize - 1)) / ChunkSize);
		}

		public bool AbortUpload { get; private set; }

		public string MD5CheckSum { get; private set; }

		public string MimeType { get; private set; }

		public string ComputerId => PelvaVio.Core.Utils.ComputerId.LocalMachineId;

		public bool Compressed { get; private set; }

		public long Length { get; private set; }

		public long OriginalLength { get; private set; }

		public int Chunks { get; private set; }

		public int ChunkSize { get; private set; }

		public string FilePath { get; private set; }

		public void Dispose()
		{
			if (_tempFile != null)
			{
				_tempFile.Dispose();
			}
		}
	}
}
