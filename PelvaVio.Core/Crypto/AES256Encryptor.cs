#region

using System;
using System.IO;
using System.Security.Cryptography;

#endregion

namespace PelvaVio.Core.Crypto
{
	/// <summary>
	/// Not thread safe.
	/// </summary>
	public class AES256Encryptor : IDisposable
	{
		#region Constructors
		/// <summary>
		/// Construct with an existing key.
		/// </summary>
		/// <param name="key"></param>
		public AES256Encryptor( byte[] key )
		{
			// The array must be 32 or 48 bytes; see AES256Key.
			Key = new AES256Key( key );
		}

		/// <summary>
		/// Construct with an existing key.
		/// </summary>
		/// <param name="key">Encryption key</param>
		public AES256Encryptor( AES256Key key )
		{
			Key = key;
		}

		/// <summary>
		/// Constructor to generate a new random key.
		/// </summary>
		public AES256Encryptor()
		{
			Key = new AES256Key();
		}
		#endregion

		public AES256Key Key { get; private set; }

		/// <summary>
		/// Destroys the key information
		/// </summary>
		public void Dispose()
		{
			// This also clears an AES256Key that the caller passed in.
			if ( null != Key )
			{
				Key.Dispose();
				Key = null;
			}
		}

		/// <summary>
		/// Returns a stream wrapping the current stream
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public Stream EncryptStream( Stream stream )
		{
			// The IV goes out in clear ahead of the ciphertext so that AES256Decryptor can read it
			// back; the stream must be writable before encryption starts.
			stream.Write( Key.IV, 0, 16 );
			return Key.EncryptStream( stream );
		}
	}

}
