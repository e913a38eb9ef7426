/*
 * Serializable reply from GetUpdate carrying a byte array of data and an MD5 checksum string, both
 * null until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
  public sealed class UpdateReply	
  {
		private byte[] _data;
		private string _md5checksum;

		public UpdateReply()
		{
		}
		public byte[] Data
		{
			get
			{ 
				return _data;
			}
			set
			{
				_data = value;
			}
		}
		public string MD5CheckSum
		{
			get
			{ 
				return _md5checksum;
			}
			set
			{
				_md5checksum = value;
			}
		}
	}
}
