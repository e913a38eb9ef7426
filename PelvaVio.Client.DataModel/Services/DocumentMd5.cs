/*
 * Identifies a stored document version by two GUIDs, one from the document id and one from its MD5
 * digest, and maps that pair to and from an on-disk layout of a 32-character hex directory holding
 * a 32-character hex file with the .sve extension. FromFileInfo parses such a path through the
 * constructor, which accepts several text forms of each value. Equality and hashing use both
 * GUIDs, so instances can serve as dictionary keys. CopyStreamAndVerify copies content while
 * hashing it and checks the result against the stored digest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using BelnoRen.Client;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.DataModel.Services
{
	[DebuggerDisplay("DocumentMd5({DocumentId}, {Md5Hash})")]
	internal struct DocumentMd5 : IEquatable<DocumentMd5>
	{
		public const string Extension = ".sve";
		readonly Guid _documentGuid, _md5Guid;

		public static bool FromFileInfo(FileInfo file, out DocumentMd5 doc)
		{
			// A valid name is 32 characters plus the 4-character extension, inside a directory
			// whose name is also 32 characters.
			if (file.Name.Length == 32 + 4 &&
				StringComparer.OrdinalIgnoreCase.Equals(file.Extension, Extension) &&
				file.Directory != null && file.Directory.Name.Length == 32)
			{
				// Any constructor failure, such as text that does not decode, becomes a false
				// result instead of an exception.
				try
				{
					doc = new DocumentMd5(file.Directory.Name, file.Name.Substring(0, 32));
					return true;
				}
				catch { }
			}
			doc = default(DocumentMd5);
			return false;
		}

		public DocumentMd5(string documentId, string md5Hash)
		{
			this = default(DocumentMd5);
			if (String.IsNullOrEmpty(documentId))
				throw new ArgumentNullException("documentId");
			if (String.IsNullOrEmpty(md5Hash))
				throw new ArgumentNullException("md5Hash");

			int index;
			// Text up to the first colon is dropped, so "x:ABC" keeps "ABC"; a colon at position 0
			// is left in place.
			if ((index = documentId.IndexOf(':')) > 0)
				documentId = documentId.Substring(index + 1);

			// 32 characters are decoded as hex into the 16 GUID bytes, while 22 characters go
			// through UniqueId.Decode.
			if (documentId.Length == 32)
				_documentGuid = new Guid(CSharpTest.Net.Formatting.HexEncoding.DecodeBytes(documentId));
			else if (documentId.Length == 22)
				_documentGuid = new Guid(PelvaVio.Core.Utils.UniqueId.Decode(documentId));
			else
				throw new ArgumentOutOfRangeException("documentId");

			// An MD5 digest is 16 bytes, so it fits a Guid; 24 characters are read as Base64 of
			// those 16 bytes.
			if (md5Hash.Length == 32)
				_md5Guid = new Guid(CSharpTest.Net.Formatting.HexEncoding.DecodeBytes(md5Hash));
			else if (md5Hash.Length == 24)
				_md5Guid = new Guid(Convert.FromBase64String(md5Hash));
			else
				throw new ArgumentOutOfRangeException("md5Hash");
		}

		/// <summary>
		/// Whatever form was passed in, DocumentId comes back through UniqueId.Encode and Md5Hash
		/// as hex.
		/// </summary>
		public string DocumentId { get { return PelvaVio.Core.Utils.UniqueId.Encode(_documentGuid); } }
		public string Md5Hash { get { return CSharpTest.Net.Formatting.HexEncoding.EncodeBytes(_md5Guid.ToByteArray()); } }
		public string RelativeDir { get { return CSharpTest.Net.Formatting.HexEncoding.EncodeBytes(_documentGuid.ToByteArray()); } }

		public override string ToString()
		{
			// Yields the directory and file name joined by a backslash, without the extension.
			return String.Format("{0}\\{1}",
				CSharpTest.Net.Formatting.HexEncoding.EncodeBytes(_documentGuid.ToByteArray()),
				CSharpTest.Net.Formatting.HexEncoding.EncodeBytes(_md5Guid.ToByteArray()));
		}

		public override int GetHashCode()
		{
			return _documentGuid.GetHashCode() ^ _md5Guid.GetHashCode();
		}

		public bool Equals(DocumentMd5 other)
		{
			return _documentGuid.Equals(other._documentGuid)
				&& _md5Guid.Equals(other._md5Guid);
		}

		public override bool Equals(object obj)
		{
			return obj is DocumentMd5 && Equals((DocumentMd5)obj);
		}

		public static readonly IEqualityComparer<DocumentMd5> Comparer = new DocumentMd5Comparer();

		public void AssertHash(byte[] md5)
		{
			if (CSharpTest.Net.Formatting.HexEncoding.EncodeBytes(md5) != Md5Hash)
				throw new FileCorruptedException();
		}

		public void CopyStreamAndVerify(Stream src, Stream dest, long size, Action<int> progress)
		{
			using (MD5 md5 = MD5.Create())
			{
				long progressCount = 0;
				byte[] block = new byte[64 * 1024];
				// Each block is written and hashed before the next read, and a zero-byte read ends
				// the loop.
				for (int i; (i = src.Read(block, 0, block.Length)) != 0; )
				{
					dest.Write(block, 0, i);
					md5.TransformBlock(block, 0, i, block, 0);
					progressCount += i;
					// Progress is a percentage of size, e.g. 65536 of 131072 bytes reports 50; a
					// size of zero or less turns reporting off.
					if (progress != null && size > 0)
						progress((int)(progressCount * 100L / size));
				}
				// The empty final block completes the hash, and the check runs only after all data
				// has reached dest.
				md5.TransformFinalBlock(block, 0, 0);
				AssertHash(md5.Hash);
			}
		}

		class DocumentMd5Comparer : IEqualityComparer<DocumentMd5>
		{
			public bool Equals(DocumentMd5 x, DocumentMd5 y)
			{
				return x.Equals(y);
			}

			public int GetHashCode(DocumentMd5 obj)
			{
				return obj.GetHashCode();
			}
		}
	}
}
