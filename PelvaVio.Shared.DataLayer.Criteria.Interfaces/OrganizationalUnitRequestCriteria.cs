/*
 * Single-field criteria whose property OrganizaltionalUnitAccess is given out under a different
 * field name.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    [System.Serializable]
    public sealed class OrganizationalUnitRequestCriteria : IAndEqualCriteria
    {
        private string _ouAccess;

        public object TestIdCriteria() { return null; }

        public string OrganizaltionalUnitAccess { get { return _ouAccess; } set { _ouAccess = value; } }

        IEnumerable<ValueTriple> IAndEqualCriteria.Values
        {
            get
            {
                // The triple is named "OUAccess", not after the property, so consumers must match
                // on that key.
                yield return new ValueTriple(typeof(string), "OUAccess", OrganizaltionalUnitAccess);
            }
        }
    }
}
