/*
 * Serializable reply from GetMarketplaces wrapping a MarketplaceReply array, null until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class MarketplacesReply
	{
		private MarketplaceReply[] _items;

		public MarketplacesReply()
		{
		}
		public MarketplaceReply[] Items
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
