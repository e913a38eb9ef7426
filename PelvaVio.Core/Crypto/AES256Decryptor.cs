#region

using System;
using System.IO;
using System.Security.Cryptography;

#endregion

namespace PelvaVio.Core.Crypto
{
	/// <summary>
	/// Expects the layout AES256Encryptor writes: a 16-byte IV in clear, then the ciphertext.
	/// </summary>
	public class AES256Decryptor : IDisposable
	{
		AES256Key _key;
		byte[] _encryptionKey;
		public AES256Decryptor( byte[] key )
		{
			_encryptionKey = key;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public AES256Decryptor( AES256Key key )
		{
			_key = key;
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose of this object's resources.
		/// </summary>
		public void Dispose()
		{
			// This also clears an AES256Key that the caller passed in.
			if ( null != _key )
			{
				_key.Dispose();
				_key = null;
			}
		}

		#endregion

		/// <summary>
		/// Pass in a stream where 16 bytes are available for the IV data.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public Stream DecryptStream( Stream stream )
		{
			byte[] iv = new byte[16];
			// All 16 IV bytes must come from this one Read call; any shorter read throws.
			if ( stream.Read( iv, 0, 16 ) != 16 )
				throw new Exception( "Could not read iv from stream." );

			// With a raw key, the AES256Key is built on first use; later calls only replace its
			// IV.
			if ( null == _key )
				_key = new AES256Key( _encryptionKey, iv );
			else
				_key.IV = iv;
			return _key.DecryptStream( stream );
		}
	}
}
