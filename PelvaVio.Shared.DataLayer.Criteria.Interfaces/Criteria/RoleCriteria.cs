/*
 * Turns a list of UserRoles into an OR criteria. Each role becomes its own single-pair branch on
 * the Role property, so a match on any one role satisfies it.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.Criteria
{
    /// <summary>
    /// Lookup of Roles using an OR criteria
    /// </summary>
    [Serializable]
    public class RoleCriteria : IOrCriteria
    {
        private UserRoles[] _roles;


        public RoleCriteria(params UserRoles[] roles)
        {
            _roles = roles;        
        }

        #region IOrCriteria Members

        public IEnumerable<IAndEqualCriteria> Criteria
        {
            get 
            {
                // Branches are yielded lazily in array order. Duplicate roles give duplicate
                // branches, and an empty array gives none.
                foreach (UserRoles role in _roles)
                {
                    IAndEqualCriteria ands;

                    ands = AndEqualCriteria.Create<UserRoles>("Role", role);

                    yield return ands;
                }
            }
        }

        public object TestIdCriteria()
        {
            return null;
        }

        #endregion
    }
}
