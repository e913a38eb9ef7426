/*
 * Serializable reply from GetToken holding a single token string, null until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class TokenInfoReply
	{
		private string _token;

		public TokenInfoReply()
		{
		}
		public string Token
		{
			get
			{ 
				return _token;
			}
			set
			{
				_token = value;
			}
		}
	}
}
