/*
 * Single-field criteria on VaultAccess. Values yields one string triple named "VaultAccess", read
 * at enumeration time, and TestIdCriteria returns null.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    [System.Serializable]
    public sealed class VaultRequestCriteria : IAndEqualCriteria
    {
        string _vaultaccess;

        public object TestIdCriteria() { return null; }


        /// <summary>
        /// Kept as a plain string; nothing checks it before it becomes the triple's value.
        /// </summary>
        public string VaultAccess { get { return _vaultaccess; } set { _vaultaccess = value; } }

        IEnumerable<ValueTriple> IAndEqualCriteria.Values
        {
            get
            {
                yield return new ValueTriple(typeof(string), "VaultAccess", VaultAccess);
            }
        }
    }
}
