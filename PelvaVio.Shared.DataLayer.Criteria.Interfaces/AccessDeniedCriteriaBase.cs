/*
 * Holds either one and-group or an existing or-group behind IOrCriteria, and forwards both
 * Criteria and TestIdCriteria to it.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    public abstract class AccessDeniedCriteriaBase : IOrCriteria
    {
        private IOrCriteria _criteria;

        protected AccessDeniedCriteriaBase(IAndEqualCriteria criteria)
        {
            // A lone and-group goes into a one-element array, so both constructors leave an
            // or-group in _criteria.
            _criteria = new OrCriteria(new[] { criteria });
        }

        protected AccessDeniedCriteriaBase(IOrCriteria criteria)
        {
            _criteria = criteria;
        }

        public IEnumerable<IAndEqualCriteria> Criteria
        {
            get { return _criteria.Criteria; }
        }


        public object TestIdCriteria()
        {
            return _criteria.TestIdCriteria();
        }
    }
}
