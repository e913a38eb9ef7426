/*
 * Equality criteria on VaultId, ParentId, Id and Name, given out together as one and-group of
 * string triples.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    [System.Serializable]
    public sealed class FolderRequestCriteria : IAndEqualCriteria
    {
        string _vaultid;
        string _parentid;
        string _id;
        string _name;

        public object TestIdCriteria() { return null; }


        public string VaultId { get { return _vaultid; } set { _vaultid = value; } }
        public string ParentId { get { return _parentid; } set { _parentid = value; } }
        public string Id { get { return _id; } set { _id = value; } }
        public string Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Always yields all four triples in this fixed order, even for properties left null. Each
        /// one is read at enumeration time rather than when the object is built, so later property
        /// changes appear in the next enumeration.
        /// </summary>
        IEnumerable<ValueTriple> IAndEqualCriteria.Values
        {
            get
            {
                yield return new ValueTriple(typeof(string), "VaultId", VaultId);
                yield return new ValueTriple(typeof(string), "ParentId", ParentId);
                yield return new ValueTriple(typeof(string), "Id", Id);
                yield return new ValueTriple(typeof(string), "Name", Name);
            }
        }

    }
}
