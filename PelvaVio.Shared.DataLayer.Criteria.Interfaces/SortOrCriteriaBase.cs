/*
 * Wraps an existing criteria with a non-empty list of sort orders. The generic SortOrCriteria
 * normalizes its argument into an IOrCriteria: a single AND criteria becomes a one-branch
 * OrCriteria, and anything else is cast to IOrCriteria. Criteria, NestedCriteria and
 * TestIdCriteria all pass straight through to that wrapped criteria. The sort list is held
 * separately and read through the SortCriteria property.
 */
using System.Collections;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    public abstract class SortOrCriteriaBase : IOrCriteria
    {
        public abstract IOrCriteria NestedCriteria {
            get;
        }
        public abstract IEnumerable<IAndEqualCriteria> Criteria {
            get;
        }

        private SortCriteria[] _criteria;

        public SortOrCriteriaBase(params SortCriteria[] criteria)
        {
            ParameterChecker.NotNull(criteria);
            // An empty sort list is rejected, so every wrapper carries at least one order.
            ParameterChecker.IsTrue(criteria.Length > 0);

            _criteria = criteria;
        }
        public SortCriteria[] SortCriteria
        {
            get
            {
                return _criteria;
            }
        }
        public virtual object TestIdCriteria() {
            return null;
        }
    }
    /// <summary>
    /// Sortable criteria - decorates a base criteria with an op-criteria, usually BaseQueryCriteria, wrapped in a PaginatedOrCriteria.
    /// </summary>
    public class SortOrCriteria<T> : SortOrCriteriaBase
    {
        private IOrCriteria _criteria;
        /// <summary>
        /// The base constructor runs first, so the sort list is validated before the criteria
        /// argument is examined.
        /// </summary>
        public SortOrCriteria(T criteria, params SortCriteria[] sort): base (sort) {
            // IAndEqualCriteria is checked first, so a type that implements both interfaces is
            // wrapped as a single branch.
            if(criteria is IAndEqualCriteria)
                _criteria = new OrCriteria(criteria as IAndEqualCriteria);
            else
                _criteria = criteria as IOrCriteria;
        }

        public override IOrCriteria NestedCriteria {
            get {
                return _criteria;
            }
        }
        public override object TestIdCriteria() {
            return _criteria.TestIdCriteria();
        }

        public override IEnumerable<IAndEqualCriteria> Criteria {
            get {
                return _criteria.Criteria;
            }
        }
    }
}
