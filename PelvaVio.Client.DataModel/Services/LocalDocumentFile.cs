/*
 * Stores one document version as an encrypted file in a user's cache folder and reads it back. The
 * file starts with a plaintext length-delimited SecureFileHeader holding a random 16-byte salt.
 * AES-CBC-encrypted data follows, made of a delimited SecureFileVersionInfo (document id and MD5)
 * and then the document bytes. WriteStream and ReadStream build and check this layout, and Write,
 * TryOpenRead and Read wrap them in file handling under a lock on the instance.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using PelvaVio.Client.DataModel.Protos;
using PelvaVio.Core.Services;
using BelnoRen.Client;

namespace PelvaVio.Client.DataModel.Services
{
	/// <summary>
	/// Provides storage, retrieval, and packaging of local cache documents
	/// </summary>
	class LocalDocumentFile
	{
		/// <summary>
		/// Cache root folder; both FullPath and DocumentDirectory are combined onto it.
		/// </summary>
		private readonly string _folder;
		private readonly DocumentMd5 _doc;

		public LocalDocumentFile(string folder, DocumentMd5 doc)
		{
			_folder = folder;
			_doc = doc;
		}

		public string DocumentDirectory { get { return Path.Combine(_folder, _doc.RelativeDir); } }
		public string FullPath { get { return Path.Combine(_folder, _doc + ".sve"); } }
		/// <summary>
		/// Returns 0 both when the file is missing and when reading its size throws, so a 0 does
		/// not tell those cases apart.
		/// </summary>
		public Int64 Length
		{
			get
			{
				try
				{
					FileInfo fi = new FileInfo(FullPath);
					return fi.Exists ? fi.Length : 0;
				}
				catch
				{
					return 0;
				}
			}
		}
		
		/// <summary>
		/// AES here needs a 128-bit key, so a 16-byte key is used as it is and a longer key is cut
		/// to its first 16 bytes; a key shorter than 16 bytes makes BlockCopy throw.
		/// </summary>
		static private byte[] ShapeKey(byte[] key)
		{
			if (key.Length == 16)
				return key;

			var newKey = new byte[16];
			Buffer.BlockCopy(key, 0, newKey, 0, 16);
			return newKey;
		}

		/// <summary>
		/// Writes the plaintext salt header to io, then returns an encrypting stream that already
		/// holds the version record; the caller writes the content and must dispose the stream so
		/// the final padded block is written.
		/// </summary>
		private CryptoStream WriteStream(Stream io, byte[] key)
		{
			byte[] salt;
			using(var rnd = new System.Security.Cryptography.RNGCryptoServiceProvider())
				rnd.GetBytes(salt = new byte[16]);

			PelvaVio.Client.DataModel.Protos.SecureFileHeader.CreateBuilder()
				.SetSalt(Google.ProtocolBuffers.ByteString.CopyFrom(salt))
				.Build().WriteDelimitedTo(io);

			// The salt also serves as the IV, so every write encrypts under a fresh IV that a
			// reader takes from the header.
			key = ShapeKey(key);
			var sp = new System.Security.Cryptography.AesManaged
			{
				KeySize = 128,
				BlockSize = 128,
				FeedbackSize = 128,
				Mode = System.Security.Cryptography.CipherMode.CBC,
				Padding = System.Security.Cryptography.PaddingMode.PKCS7,
				Key = key,
				IV = salt
			};

			CryptoStream stream = new CryptoStream(io, sp.CreateEncryptor(), CryptoStreamMode.Write);
			try
			{
				PelvaVio.Client.DataModel.Protos.SecureFileVersionInfo.CreateBuilder()
					.SetDocumentId(_doc.DocumentId)
					.SetMd5Checksum(_doc.Md5Hash).Build().WriteDelimitedTo(stream);

				return stream; // holds open stream
			}
			catch
			{
				((IDisposable)stream).Dispose();
				throw;
			}
		}
		/// <summary>
		/// Replaces the cached file with io's content, and CopyStreamAndVerify checks it against
		/// the document's MD5; on any failure the partial file is deleted and the exception is
		/// rethrown.
		/// </summary>
		public void Write(byte[] key, Stream io, Action<int> progress)
		{
			lock (this)
			{
				Directory.CreateDirectory(DocumentDirectory);

				Int64 length = 0;
				// A stream that cannot seek reports its length as 0 to CopyStreamAndVerify.
				if (io.CanSeek)
					length = io.Length;

				try
				{
					// The existing cache path is registered as a managed temp file and is detached
					// only after the verified copy finishes, so an interrupted write is not kept
					// as a finished file.
					var managedTempFile = ServiceManager.Get<IManagedTempFileService>().OpenExisting(FullPath);
					try
					{
						using (var fs = new FileStream(FullPath, FileMode.Create, FileAccess.Write, FileShare.None))
						using (var stream = WriteStream(fs, key))
						{
							_doc.CopyStreamAndVerify(io, stream, length, progress);
							managedTempFile.Detatch();
						}
					}
					finally
					{
						if (managedTempFile != null)
							managedTempFile.Dispose();
					}
				}
				catch
				{
					try
					{
						File.Delete(FullPath);
					}
					catch
					{ }

					throw;
				}		
			}
		}

		/// <summary>
		/// Reads the salt header, sets up AES with the stored salt as IV, then decrypts the version
		/// record before returning; the returned stream sits right at the content bytes.
		/// </summary>
		private CryptoStream ReadStream(Stream io, byte[] key)
		{
			PelvaVio.Client.DataModel.Protos.SecureFileHeader salt = PelvaVio.Client.DataModel.Protos.SecureFileHeader.ParseDelimitedFrom(io);
			key = ShapeKey(key);
			var sp = new System.Security.Cryptography.AesManaged
				{
					KeySize = 256,
					BlockSize = 128,
					FeedbackSize = 128,
					Mode = System.Security.Cryptography.CipherMode.CBC,
					Padding = System.Security.Cryptography.PaddingMode.PKCS7,
					Key = key,
					IV = salt.Salt.ToByteArray()
				};

			var stream = new CryptoStream(io, sp.CreateDecryptor(), CryptoStreamMode.Read);
			try
			{
				PelvaVio.Client.DataModel.Protos.SecureFileVersionInfo info = PelvaVio.Client.DataModel.Protos.SecureFileVersionInfo.ParseDelimitedFrom(stream);
				// A wrong key or a record for another document or checksum causes
				// FileCorruptedException instead of returning content.
				if (!_doc.Equals(new DocumentMd5(info.DocumentId, info.Md5Checksum)))
					throw new FileCorruptedException();

				return stream;
			}
			catch
			{
				stream.Dispose();
				throw;
			}
		}

		/// <summary>
		/// On success the caller owns the returned decrypting stream and must dispose it. A missing
		/// file and any open or decrypt error give false with stream set to null.
		/// </summary>
		public bool TryOpenRead(byte[] key, out Stream stream)
		{
			lock (this)
			{
				stream = null;
				if (!File.Exists(FullPath)) return false;

				try
				{
					stream = new FileStream(FullPath, FileMode.Open, FileAccess.Read, FileShare.Read);
					stream = ReadStream(stream, key);
					return true;
				}
				catch
				{
					if (stream != null) stream.Dispose();
					stream = null;
					return false;
				}
			}
		}

		/// <summary>
		/// Unlike TryOpenRead, header or key errors propagate to the caller; only a missing file
		/// gives false. The reader callback runs while the instance lock is held.
		/// </summary>
		public bool Read(byte[] key, Action<Stream> reader)
		{
			lock (this)
			{
				if (!File.Exists(FullPath)) return false;

				using (var fs = new FileStream(FullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
				using (var stream = ReadStream(fs, key))
				{
					reader(stream);
					return true;
				}
			}
		}

		/// <summary>
		/// Removes the file, then removes its directory if no files remain there; every exception
		/// is swallowed, so a failed delete goes unreported.
		/// </summary>
		public void Delete()
		{
			try
			{
				if (File.Exists(FullPath))
				{
					File.Delete(FullPath);
					if (Directory.GetFiles(DocumentDirectory).Length == 0)
						Directory.Delete(DocumentDirectory, false);
				}
			}
			catch
			{
			}
		}
	}
}
