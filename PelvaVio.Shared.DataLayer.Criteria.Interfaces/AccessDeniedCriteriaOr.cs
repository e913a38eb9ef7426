/*
 * Mirrors the AND wrapper, but constrains the wrapped criteria to IOrCriteria before passing it to
 * the base.
 */
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    public class AccessDeniedCriteriaOr<T> : AccessDeniedCriteriaBase where T : IOrCriteria
    {
        public AccessDeniedCriteriaOr( T criteria )
              :
                base(criteria)
        {}
    }
}
