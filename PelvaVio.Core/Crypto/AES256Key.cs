using System;
using System.IO;
using System.Security.Cryptography;

namespace PelvaVio.Core.Crypto
{
	/// <summary>
	/// RijndaelManaged with a 256-bit key and the default 128-bit block, which is AES. Dispose
	/// clears the key material.
	/// </summary>
	public class AES256Key : IDisposable
	{
		/// <summary>
		/// Generates a random key and iv
		/// </summary>
		public AES256Key()
		{
			// Create a new instance of RijndaelManaged
			// class.  This generates a new key and initialization 
			// vector (IV).
			_rm = new RijndaelManaged();
			// KeySize must be set before GenerateKey so that a 32-byte key is produced.
			_rm.KeySize = 256;
			_rm.GenerateIV();
			_rm.GenerateKey();
		}

		/// <summary>
		/// Construct using a 32 byte key and a 16 byte initialization vector.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="iv"></param>
		public AES256Key( byte[] key, byte[] iv )
		{
			// Requires exactly a 32-byte key and a 16-byte IV.
			if ( key.Length != 32 || iv.Length != 16 )
				throw new InvalidDataException( string.Format( "Invalid key size 32!={0} || 16!={1}", key.Length, iv.Length ) );

			_rm = new RijndaelManaged();
			_rm.KeySize = 256;
			_rm.Key = key;
			_rm.IV = iv;
		}

		/// <summary>
		/// Construct from an array created by ToArray (length either 32 or 48 bytes).
		/// </summary>
		/// <param name="fullkey"></param>
		public AES256Key( byte[] fullkey )
		{
			// Accepts 32 bytes (key only) or 48 bytes (key then IV, as ToArray writes); any other
			// length throws.
			byte[] key = null;
			if ( fullkey.Length == 32 || fullkey.Length == 48 )
			{
				key = new byte[32];
				for ( int i = 0; i < 32; i++ )
					key[ i ] = fullkey[ i ];
			}

			byte[] iv = null;
			if ( fullkey.Length == 48 )
			{
				iv = new byte[16];
				for ( int i = 0; i < 16; i++ )
					iv[ i ] = fullkey[ 32 + i ];
			}

			if ( null == key )
				throw new InvalidDataException( string.Format( "Invalid key size {0}", fullkey.Length ) );

			_rm = new RijndaelManaged();
			_rm.KeySize = 256;
			_rm.Key = key;
			// A 32-byte input gets a random IV, so a decryptor must set the real IV, as
			// AES256Decryptor does.
			if ( null != iv )
				_rm.IV = iv;
			else
				_rm.GenerateIV();
		}

		public byte[] Key
		{
			get
			{
				// Returns a fresh copy, so changing the result does not alter the key.
				byte[] data = new byte[32];
				_rm.Key.CopyTo( data, 0 );
				return data;
			}
		}

		public byte[] IV
		{
			get
			{
				byte[] data = new byte[16];
				_rm.IV.CopyTo( data, 0 );
				return data;
			}
			// Lets AES256Decryptor apply the IV read from a stream; only transforms created
			// afterwards use it.
			internal set { _rm.IV = value; }
		}

		/// <summary>
		/// Converts to an array of 48 bytes, first 32 bytes are the master key, second 16 bytes are teh IV
		/// </summary>
		/// <returns></returns>
		public byte[] ToArray()
		{
			// Bytes 0-31 hold the key and bytes 32-47 hold the IV; the byte[] constructor reads
			// this back.
			byte[] data = new byte[48];
			_rm.Key.CopyTo( data, 0 );
			_rm.IV.CopyTo( data, 32 );
			return data;
		}

		#region IDisposable Members
		/// <summary>
		/// Destroys the key information
		/// </summary>
		public void Dispose()
		{
			_rm.Clear();
		}
		#endregion

		/// <summary>
		/// A new transform on each access, so each stream picks up the current key and IV.
		/// </summary>
		ICryptoTransform Decryptor
		{
			get
			{
				return _rm.CreateDecryptor();
			}
		}

		ICryptoTransform Encryptor
		{
			get
			{
				return _rm.CreateEncryptor();
			}
		}

		/// <summary>
		/// Returns a stream wrapping the current stream
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public Stream EncryptStream( Stream stream )
		{
			// The returned stream must be disposed to write the last padded block; disposing it
			// also closes the wrapped stream.
			return new CryptoStream( stream, Encryptor, CryptoStreamMode.Write );
		}

		/// <summary>
		/// Returns a stream wrapping the current stream
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public Stream DecryptStream( Stream stream )
		{
			return new CryptoStream( stream, Decryptor, CryptoStreamMode.Read );
		}

		readonly RijndaelManaged _rm;
	}

}
