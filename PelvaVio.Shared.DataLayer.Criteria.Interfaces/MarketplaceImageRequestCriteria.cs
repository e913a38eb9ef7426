/*
 * Single-field criteria matching Id. Values yields one string triple, read at enumeration time,
 * and TestIdCriteria returns null, so any caller that checks it gets nothing back.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    [System.Serializable]
    public sealed class MarketplaceImageRequestCriteria : IAndEqualCriteria
    {
        string _id;

        public object TestIdCriteria() { return null; }

        public string Id { get { return _id; } set { _id = value; } }

        IEnumerable<ValueTriple> IAndEqualCriteria.Values
        {
            get
            {
                yield return new ValueTriple(typeof(string), "Id", Id);
            }
        }

    }
}
