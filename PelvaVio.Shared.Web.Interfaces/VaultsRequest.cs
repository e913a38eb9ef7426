/*
 * Wraps a VaultRequestCriteria in a serializable request; the parameterless constructor leaves
 * Criteria null.
 */
using System;

using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class VaultsRequest
	{
		private VaultRequestCriteria _criteria;

		public VaultsRequest()
		{
		}
		/// <summary>
		/// Keeps the criteria by reference; null is not rejected here.
		/// </summary>
		public VaultsRequest(VaultRequestCriteria criteria)
		{
			_criteria = criteria;
		}
		public VaultRequestCriteria Criteria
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
