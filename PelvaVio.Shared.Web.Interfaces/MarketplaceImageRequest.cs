/*
 * Serializable request for GetMarketplaceImage holding one MarketplaceImageRequestCriteria; the
 * parameterless constructor leaves it null for serializers.
 */
using System;

using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class MarketplaceImageRequest
	{
		private MarketplaceImageRequestCriteria _criteria;

		public MarketplaceImageRequest()
		{
		}
		public MarketplaceImageRequest(MarketplaceImageRequestCriteria criteria)
		{
			_criteria = criteria;
		}
		public MarketplaceImageRequestCriteria Criteria
		{
			get
			{ 
				return _criteria;
			}
			set
			{
				_criteria = value;
			}
		}
	}
}
