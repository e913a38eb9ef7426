/*
 * Equality criteria on five string fields (ApplicationId, ParentId, VaultId, RecordType and
 * RecordId), all given out as a single and-group.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    [System.Serializable]
    public sealed class NoteInfoRequestCriteria : IAndEqualCriteria
    {
        string _applicationid;
        string _parentid;
        string _vaultid;
        string _recordtype;
        string _recordid;

        /// <summary>
        /// Returns null, as the other request criteria classes do.
        /// </summary>
        public object TestIdCriteria() { return null; }

        public string ApplicationId { get { return _applicationid; } set { _applicationid = value; } }
        public string ParentId { get { return _parentid; } set { _parentid = value; } }
        public string VaultId { get { return _vaultid; } set { _vaultid = value; } }
        public string RecordType { get { return _recordtype; } set { _recordtype = value; } }
        public string RecordId { get { return _recordid; } set { _recordid = value; } }

        /// <summary>
        /// Yields the five triples in declaration order every time, null values included. Each
        /// getter is read when the sequence is enumerated, so one instance reused with new property
        /// values gives the new triples.
        /// </summary>
        IEnumerable<ValueTriple> IAndEqualCriteria.Values
        {
            get
            {
                yield return new ValueTriple(typeof(string), "ApplicationId", ApplicationId);
                yield return new ValueTriple(typeof(string), "ParentId", ParentId);
                yield return new ValueTriple(typeof(string), "VaultId", VaultId);
                yield return new ValueTriple(typeof(string), "RecordType", RecordType);
                yield return new ValueTriple(typeof(string), "RecordId", RecordId);
            }
        }

    }
}
