/*
 * Serializable reply from GetClientMessages wrapping a ClientMessageReply array, null until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class ClientMessagesReply
	{
		private ClientMessageReply[] _items;

		public ClientMessagesReply()
		{
		}
		public ClientMessageReply[] Items
		{
			get
			{ 
				return _items;
			}
			set
			{
				_items = value;
			}
		}
	}
}
