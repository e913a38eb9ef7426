/*
 * Keeps a per-user, size-limited cache of encrypted document files and uses it for uploads,
 * downloads and streaming. Each user's LurchTable maps a document version to its
 * LocalDocumentFile, and an evicted entry deletes its file on disk. Uploads put a copy of the
 * local file into the cache, while downloads and StreamDocument first look in the cache and fall
 * back to the transfer manager. A fallback download also stores its result in the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Timers;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using BelnoRen.Client;
using BelnoRen.Core;
using BelnoRen.Proto;
using BelnoRen.Rest;
using CSharpTest.Net.Collections;
using CSharpTest.Net.Formatting;

namespace PelvaVio.Client.DataModel.Services
{
	[ServiceImplementation(ServiceLocation.ClientInstance, ServiceConfiguration.Singleton, typeof(ITransferCache))]
	class TransferCache : ITransferCache, IDisposable
	{
		private static readonly ILog Logger = LogManager.GetLogger();

		/// <summary> The maximum number of cached files to hold for a user </summary>
		public static readonly int CacheLimit = 1000;
		/// <summary>
		/// 100 MiB (104,857,600 bytes): uploaded files below this size are copied into the cache.
		/// LocalCacheSizeLimit, 1000 MiB (1,048,576,000 bytes), is the largest stream
		/// StoreDocumentStream will cache.
		/// </summary>
		public static readonly long CacheCopyOnUploadLimit = 100 * 1024 * 1024;
		public static readonly long LocalCacheSizeLimit = 1000 * 1024 * 1024;

		/// <summary>
		/// Keyed by UserEmail with an ordinal, case-sensitive comparer; every access goes through a
		/// lock on the dictionary itself.
		/// </summary>
		readonly System.Collections.Generic.Dictionary<string, LurchTable<DocumentMd5, LocalDocumentFile>> _users;
		
		private delegate bool fnStoreDocumentStream(UserCredentials user, DocumentMd5 doc, FileStream io);

		public TransferCache()
		{
			_users = new Dictionary<string, LurchTable<DocumentMd5, LocalDocumentFile>>(StringComparer.Ordinal);
		}

		private ITransferManager TransferManager { get {return ServiceManager.Get<ITransferManager>(); }}

		/// <summary>
		/// Clearing the dictionary drops the in-memory tables without raising their ItemRemoved
		/// events, so the cached files stay on disk.
		/// </summary>
		public void Dispose()
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
			lock (_users)
			{
				_users.Clear();
			}
		}

		/// <summary>
		/// Loads a user's table lazily on first use; the folder scan in LoadUserCache runs while
		/// the _users lock is held, so other users wait for it.
		/// </summary>
		private LurchTable<DocumentMd5, LocalDocumentFile> this[UserCredentials user]
		{
			get
			{
				LurchTable<DocumentMd5, LocalDocumentFile> list;

				lock (_users)
				{
					if (!_users.TryGetValue(user.UserEmail, out list))
					{
						list = LoadUserCache(user);
						_users.Add(user.UserEmail, list);
					}

					return list;
				}
			}
		}

		LocalDocumentFile this[UserCredentials user, DocumentMd5 doc]
		{
			get 
			{
				// Adds an entry even when no cached file exists yet, so a simple lookup uses up a
				// slot and can evict the least recently used document together with its file.
				return this[user].GetOrAdd(doc, 
					delegate(DocumentMd5 input)
					{ return new LocalDocumentFile(user.UserFilesCacheFolder, doc); }
				);
			}
		}

		private LurchTable<DocumentMd5, LocalDocumentFile> LoadUserCache(UserCredentials user)
		{
			// Access-ordered table limited to CacheLimit entries; ItemRemoved is hooked before
			// loading, so evictions during the scan already delete files.
			var cache = new LurchTable<DocumentMd5, LocalDocumentFile>(LurchTableOrder.Access, CacheLimit, CacheLimit, 8192, 256, DocumentMd5.Comparer);
			cache.ItemRemoved += RemoveCacheDocument;

			try
			{
				var di = new DirectoryInfo(user.UserFilesCacheFolder);
				// Oldest files are inserted first, so the most recently written files end up as
				// the most recently used and are the last to be evicted once the count passes the
				// limit.
				var files = di.GetFiles("*.sve", SearchOption.AllDirectories).OrderBy(f => f.LastWriteTimeUtc);
				foreach (var fi in files)
				{
					DocumentMd5 doc;
					if (DocumentMd5.FromFileInfo(fi, out doc))
						cache[doc] = new LocalDocumentFile(user.UserFilesCacheFolder, doc);
				}
			}
			catch (Exception e)
			{
				Logger.Warn(e);
			}

			return cache;
		}

		/// <summary>
		/// Eviction handler: deletes the evicted document's file, and its directory if that becomes
		/// empty.
		/// </summary>
		private void RemoveCacheDocument(System.Collections.Generic.KeyValuePair<DocumentMd5, LocalDocumentFile> value)
		{
			value.Value.Delete();
		}

		/// <summary>
		/// Writes io into the cache with the user's key. It returns false without throwing when the
		/// stream is at or above LocalCacheSizeLimit or when the write fails; failures are only
		/// logged.
		/// </summary>
		private bool StoreDocumentStream(UserCredentials user, DocumentMd5 doc, FileStream io, Action<int> progress)
		{
			try
			{
				if (io.Length < LocalCacheSizeLimit)
				{
					this[user, doc].Write(user.UserCryptoKey, io, progress);
					return true;
				}
			}
			catch (Exception e)
			{
				Logger.Warn(e);
			}

			return false;
		}

		/// <summary>
		/// Attempts to copy a document to the given local file path.  
		/// If the file is not present in the cache, the copy attempt will fail.
		/// </summary>
		private bool TryCopyDocument(UserCredentials user, DocumentMd5 doc, string filePath, Action<int> progress)
		{
			// Returns false when the document is not cached or when decrypting, copying or MD5
			// checking fails; the copy goes straight into filePath.
			LocalDocumentFile cacheFile;
			try
			{
				cacheFile = this[user, doc];
				var length = cacheFile.Length;
				return cacheFile.Read(user.UserCryptoKey, io =>
				{
					using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
						doc.CopyStreamAndVerify(io, fs, length, progress);
				});
			}
			catch (Exception e)
			{
				Logger.Warn(e);
			}

			return false;
		}

		/// <summary>
		/// Each node needs a version UUID, an upload URI and lock properties. A node that lacks any
		/// of them is fetched again with all three property sets before the uploads start.
		/// </summary>
		public void UploadDocuments(UserCredentials user, IEnumerable<FileUploadData> uploadsIn)
		{
			var uploads = new List<FileUploadData>();
			foreach (FileUploadData fileUploadData in uploadsIn)
			{
				FileUploadData fileUploadData1 = fileUploadData;

				NodeResponse.Types.Message node = fileUploadData.DocUpload;
				if (!node.VersionExProperties.HasUuid || !node.FileExProperties.HasUploadUri || !node.HasLockExProperties)
				{
					var newOptions = new BelnoRen.Rest.NodeOptions
					{
						IncludeExtendedProperties = true,
						IncludeVersionProperties = true,
						IncludeLockProperties = true
					};
					node = user.Connect().Navigate(new AbsolutePath(node.Uri), newOptions).Message;
					// After the fetch, a lock held by someone else throws LockViolationException;
					// a still-missing UUID or upload URI throws InvalidOperationException, and the
					// whole batch is abandoned before any upload begins.
					if (!node.VersionExProperties.HasUuid || ! node.FileExProperties.HasUploadUri || 
						(node.LockExProperties.LockType != LockType.None && !node.LockExProperties.IsLockedByMe))
					{
						if (node.LockExProperties.LockType != LockType.None && !node.LockExProperties.IsLockedByMe)
							throw new BelnoRen.LockViolationException();
						else
							throw new InvalidOperationException();
					}

					fileUploadData1.DocUpload = node;
				}

				// The hook caches the file right before its upload, keyed by the node's version
				// UUID (the fetched node if one was fetched).
				fileUploadData1.BeforeUpload = delegate(string file) { StoreInCache(user, node, file); };

				uploads.Add(fileUploadData1);
			}

			TransferManager.BeginUploads(uploads);
		}

		/// <summary>
		/// Hashes the whole file to a hex MD5, rewinds and caches it; files of 100 MiB or more are
		/// skipped, and a failed store is ignored.
		/// </summary>
		private void StoreInCache(UserCredentials user, NodeResponse.Types.Message node, string filename)
		{
			var fi = new FileInfo(filename);
			if (fi.Length < CacheCopyOnUploadLimit)
			{
				using(var stream = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read, FileShare.Read|FileShare.Delete, 65536))
				{
					string md5;
					using (HashAlgorithm hash = MD5.Create())
						md5 = HexEncoding.EncodeBytes(hash.ComputeHash(stream));

					stream.Position = 0;
					StoreDocumentStream(user, new DocumentMd5(node.VersionExProperties.Uuid, md5), stream, i => { });
				}
			}
		}

		/// <summary>
		/// Same as one UploadDocuments item but without the lock check; the upload is started first
		/// and the cache copy made afterwards, with md5 hashed from the file when null.
		/// </summary>
		public void UploadDocument(UserCredentials user, NodeResponse.Types.Message node, string filePath, string md5)
		{
			if (!node.VersionExProperties.HasUuid || !node.FileExProperties.HasUploadUri)
			{
				var newOptions = new BelnoRen.Rest.NodeOptions() { IncludeExtendedProperties = true, IncludeVersionProperties = true };
				node = user.Connect().Navigate(new AbsolutePath(node.Uri), newOptions).Message;
				if (!node.VersionExProperties.HasUuid || !node.FileExProperties.HasUploadUri)
					throw new InvalidOperationException();
			}

			TransferManager.BeginUploads(new[] { new FileUploadData(filePath, node.FileExProperties.UploadUri) { DocUpload = node } });

			var fi = new FileInfo(filePath);
			if (fi.Length < CacheCopyOnUploadLimit)
			{
				using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete, 65536))
				{
					if (md5 == null)
					{
						using (HashAlgorithm hash = MD5.Create())
							md5 = HexEncoding.EncodeBytes(hash.ComputeHash(stream));

						stream.Position = 0;
					}

					StoreDocumentStream(user, new DocumentMd5(node.VersionExProperties.Uuid, md5), stream, i => { });
				}
			}
		}

		/// <summary>
		/// Copies from the cache when possible. Otherwise it downloads into filePath and then
		/// caches the downloaded file, and a failed cache store does not fail the download.
		/// </summary>
		public void DownloadDocument(UserCredentials user, NodeResponse.Types.Message node, string filePath, Action<int> progressFull)
		{
			if (!node.VersionExProperties.HasUuid || !node.VersionExProperties.HasMd5 || !node.HasLockExProperties)
			{
				var newOptions = new BelnoRen.Rest.NodeOptions { IncludeExtendedProperties = true, IncludeVersionProperties = true, IncludeLockProperties = true };
				node = user.Connect().Navigate(new AbsolutePath(node.Uri), newOptions).Message;
				if (!node.VersionExProperties.HasUuid || !node.VersionExProperties.HasMd5)
					throw new InvalidOperationException();
			}

			var doc = new DocumentMd5(node.VersionExProperties.Uuid, node.VersionExProperties.Md5);
			if (!TryCopyDocument(user, doc, filePath, progressFull))
			{
				string documentId = "Document:" + node.VersionExProperties.Uuid;
				// Progress is split in halves: download percent i maps to i/2 and cache-copy
				// percent i to 50 + i/2, so download 60 reports 30 and copy 60 reports 80.
				var progressDownload = new Action<int>(i => progressFull(i / 2));

				using (var managedTempFile = ServiceManager.Get<IManagedTempFileService>().OpenExisting(filePath))
				{
					var docInfo = DocInfoInfo.GetDocumentById(documentId);
					// The server's Base64 MD5 is converted to hex to compare with the node's MD5;
					// a mismatch means the server holds a different version than the node
					// describes.
					if (node.VersionExProperties.Md5 != HexEncoding.EncodeBytes(Convert.FromBase64String(docInfo.MD5CheckSum)))
						throw new FileTransferException("The document was modified on the server.");
					TransferManager.DownloadDocument(docInfo, managedTempFile, true, progressDownload);
					// Detached only after the download succeeds, so a failed download leaves
					// filePath to the temp-file service rather than keeping a partial file.
					managedTempFile.Detatch();
				}

				var progressCopy = new Action<int>(i => progressFull(50 + i / 2));
				using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					// use copy method with verification
					StoreDocumentStream(user, doc, fs, progressCopy);
				}
			}
		}

		/// <summary> Returns a readable stream of the document </summary>
		public Stream StreamDocument(UserCredentials user, NodeResponse.Types.Message node)
		{
			// Returns the cached decrypting stream when possible; otherwise it downloads into a
			// temp file, which also adds it to the cache, and returns a plain file stream the
			// caller must dispose.
			if (!node.VersionExProperties.HasUuid || !node.VersionExProperties.HasMd5)
			{
				var newOptions = new BelnoRen.Rest.NodeOptions { IncludeExtendedProperties = true, IncludeVersionProperties = true };
				node = user.Connect().Navigate(new AbsolutePath(node.Uri), newOptions).Message;
				if (!node.VersionExProperties.HasUuid || !node.VersionExProperties.HasMd5)
					throw new InvalidOperationException();
			}

			var doc = new DocumentMd5(node.VersionExProperties.Uuid, node.VersionExProperties.Md5);
			Stream io;
			if (this[user, doc].TryOpenRead(user.UserCryptoKey, out io))
				return io;

			using (var managedTempFile = ServiceManager.Get<IManagedTempFileService>().Create())
			{
				var file = managedTempFile.Path;
				DownloadDocument(user, node, file, i => { });

				// DeleteOnClose removes the temp file when the caller closes the stream, so it is
				// detached from the temp-file service here.
				io = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read, 65536, FileOptions.DeleteOnClose);
				managedTempFile.Detatch();
				return io;
			}
		}
	}
}
