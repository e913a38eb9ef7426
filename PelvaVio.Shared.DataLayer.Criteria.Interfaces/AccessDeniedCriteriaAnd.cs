/*
 * Wraps a criteria object, constrained to IAndEqualCriteria, and hands it unchanged to the
 * AccessDeniedCriteriaBase constructor.
 */
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    public class AccessDeniedCriteriaAnd<T> : AccessDeniedCriteriaBase where T : IAndEqualCriteria
    {
        public AccessDeniedCriteriaAnd( T criteria)
            : 
                base( criteria )
        {}
    }
}
