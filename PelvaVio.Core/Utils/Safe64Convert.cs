/*
 * Converts between bytes and a Base64 text that uses '-' and '_' in place of '+' and '/' and drops
 * the trailing '=' padding; decoding restores both before calling Convert.
 */
#region

using System;

#endregion

namespace PelvaVio.Core.Utils
{
	public static class Safe64Convert
	{
		public static byte[] FromSafe64String( this string content )
		{
			if ( null == content )
				throw new ArgumentNullException();

			if ( content.Length == 0 )
				return new byte[0];

			//convert to a character array
			char[] chars = content.ToCharArray();

			//add any needed padding. 
			int padCount = content.Length % 4;
			// The length mod 4 shows how many '=' were dropped: a 6-character input (6 % 4 = 2)
			// gets two, and a 7-character input gets one.
			switch ( padCount )
			{
				case 3:
					padCount = 1;
					break;
				case 2:
					padCount = 2;
					break;
				default:
					padCount = 0;
					break;
			}

			//resize to add padding
			Array.Resize( ref chars, chars.Length + padCount );
			for ( int i = 0; i < padCount; i++ )
			{
				chars[ chars.Length - i - 1 ] = '=';
			}

			//Translate to unsafe characters
			for ( int i = 0; i < chars.Length; i++ )
			{
				// A space is also read as '+'.
				if ( chars[ i ] == ' ' )
					chars[ i ] = '+';
				else
					if ( chars[ i ] == '-' )
						chars[ i ] = '+';
					else
						if ( chars[ i ] == '_' )
							chars[ i ] = '/';
			}

			return Convert.FromBase64CharArray( chars, 0, chars.Length );
		}

		public static string ToSafe64String( this byte[] bytes )
		{
			if ( null == bytes )
				throw new ArgumentNullException();

			if ( bytes.Length == 0 )
				return string.Empty;

			// This is the full padded Base64 length: 4 bytes give ((4 + 2) / 3) * 4 = 8
			// characters, and since 4 % 3 = 1, two padding characters are cut, leaving 6.
			int length = ( ( bytes.Length + 2 ) / 3 ) * 4;

			//add any needed padding. 
			int padCount = bytes.Length % 3;
			switch ( padCount )
			{
				case 1:
					padCount = 2;
					break;
				case 2:
					padCount = 1;
					break;
				default:
					padCount = 0;
					break;
			}

			//Translate to unsafe characters
			var chars = new char[length];
			Convert.ToBase64CharArray( bytes, 0, bytes.Length, chars, 0 );

			for ( int i = 0; i < chars.Length; i++ )
			{
				if ( chars[ i ] == '+' )
					chars[ i ] = '-';
				else
					if ( chars[ i ] == '/' )
						chars[ i ] = '_';
			}


			return new string( chars, 0, length - padCount );
		}
	}
}
