/*
 * A dictionary from string keys to BusinessRule arrays that can merge in another collection.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.BusinessObjects
{
	public interface IBusinessRuleCollection : IDictionary<string, BusinessRule[]>
	{
		void Merge(IBusinessRuleCollection collection);
	}
}
