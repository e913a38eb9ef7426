/*
 * Single-field equality criteria on Id. Values yields one string triple, read when it is
 * enumerated, even if Id is null; TestIdCriteria returns null.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    [System.Serializable]
    public sealed class FolderStructureRequestCriteria : IAndEqualCriteria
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
