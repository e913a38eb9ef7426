/*
 * Maps keys to arrays of rules. Merge copies another collection's entries in with Add, so a key
 * that is already present throws ArgumentException, and the entries added before it stay.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.BusinessObjects
{
    public class BusinessRuleCollection : Dictionary<string, BusinessRule[]>, IBusinessRuleCollection
    {
        public BusinessRuleCollection()
        {
            
        }

        public void Merge(IBusinessRuleCollection collection)
        {
            foreach (var kvp in collection)
            {
                Add(kvp.Key, kvp.Value);
            }
        }
    }
}
