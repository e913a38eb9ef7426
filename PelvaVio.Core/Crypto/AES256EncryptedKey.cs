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
	public class AES256EncryptedKey
	{
		byte[] _data;
		AES256Key _childKey;
		AES256Key _masterKey;
		
		#region Constructors

		/// <summary>
		/// Generates a new AES256EncryptedKey
		/// </summary>
		/// <param name="masterKey"></param>
		public AES256EncryptedKey( AES256Key masterKey )
		{
			// generate a random child key
			_masterKey = masterKey;
			// Random child key; only its 32 key bytes are encrypted under the master key.
			_childKey = new AES256Key();

			// encrypt our child key
			AES256Encryptor encryptor = new AES256Encryptor( _masterKey );
			using ( MemoryStream ms = new MemoryStream() )
			{
				using ( Stream encrypted = encryptor.EncryptStream( ms ) )
				{
					encrypted.Write( _childKey.Key, 0, 32 );
				}
				// The CryptoStream is already disposed here, so the final padded block has been
				// written. Its 32 bytes pad to 48, and with the 16-byte IV this gives 64 bytes.
				_data = ms.ToArray();
			}
		}

		/// <summary>
		/// Use an existing key
		/// </summary>
		/// <param name="masterKey"></param>
		/// <param name="data"></param>
		public AES256EncryptedKey( AES256Key masterKey, byte[] data )
		{
			// 64 = 16-byte IV + 32 key bytes padded to 48 bytes.
			if ( data.Length != 64 )
				throw new ArgumentException( "data should be length 64." );

			// decrypt the child key
			_masterKey = masterKey;
			// The 32 plain key bytes are read into this buffer; ToArray returns the 64
			// encrypted bytes, as for the other constructor.
			byte[] key = new byte[32];
			AES256Decryptor decryptor = new AES256Decryptor( _masterKey );
			using ( MemoryStream ms = new MemoryStream( data ) )
			{
				using ( Stream decrypted = decryptor.DecryptStream( ms ) )
				{
					int read = 0;
					while ( read < 32 )
					{
						int n = decrypted.Read( key, read, 32 - read );
						if ( n == 0 )
							throw new ArgumentException( "data should be length 64." );
						read += n;
					}
					// Built from 32 bytes, so the child key gets a new random IV.
					_childKey = new AES256Key( key );
				}
			}
			_data = data;
		}
		#endregion

		public AES256Key MasterKey
		{ get { return _masterKey; } }

		public AES256Key ChildKey
		{ get { return _childKey; } }

		public byte[] ToArray()
		{ return _data; }
	}
}
