/*
 * Equality criteria on Id, ComputerID and OwnerId, given out as one and-group of string triples
 * through the explicit IAndEqualCriteria.Values.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    [System.Serializable]
    public sealed class DocUploadRequestCriteria : IAndEqualCriteria
    {
        string _id;
        string _computerid;
        string _ownerid;

        public object TestIdCriteria() { return null; }

        public string Id { get { return _id; } set { _id = value; } }
        public string ComputerID { get { return _computerid; } set { _computerid = value; } }
        public string OwnerId { get { return _ownerid; } set { _ownerid = value; } }

        /// <summary>
        /// Reachable only through an IAndEqualCriteria reference. Properties are read when the
        /// sequence is enumerated, so later changes show up, and properties left null are still
        /// yielded with a null value.
        /// </summary>
        IEnumerable<ValueTriple> IAndEqualCriteria.Values
        {
            get
            {
                yield return new ValueTriple(typeof(string), "Id", Id);
                yield return new ValueTriple(typeof(string), "ComputerID", ComputerID);
                yield return new ValueTriple(typeof(string), "OwnerId", OwnerId);
            }
        }
    }
}
