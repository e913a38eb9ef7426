using System;

namespace PelvaVio.Core.Utils
{
	/// <summary>
	/// Ids are the 16 bytes of a Guid written in URL-safe Base64 (22 characters, no padding).
	/// </summary>
	public static class UniqueId
	{
		public static string New()
		{
			return Encode( Guid.NewGuid() );
		}

		public static string Encode( Guid id )
		{
			return Safe64Convert.ToSafe64String( id.ToByteArray() );
		}

		public static byte[] Decode( string id )
		{
			return Safe64Convert.FromSafe64String( id );
		}
	}
}
