using System;
using System.Collections;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    // NOTE: Because all criteria of the same prototype are serialized the same, this paginator provides seamless pagination of a resultset.
    /// <summary>
    /// Defines an enumerable, slice of the given OrCriteria's result set. The operation pageOneResult.Concatenate(pageOneResult) should be equal to the same query with no pagination specified.
    /// Actual type depends on speicifed type for data translation purposes.
    /// </summary>
    public abstract class PaginatedOrCriteriaBase : IOrCriteria
    {
        public abstract IEnumerable<IAndEqualCriteria> Criteria {
            get;
        }

        private uint _startIndex;
        private uint _count;
        /// <summary>
        /// Start index and count are unsigned, so negative paging cannot be expressed.
        /// </summary>
        public PaginatedOrCriteriaBase(uint startIndex, uint count)
        {
            _startIndex = startIndex;
            _count = count;
        }
        public virtual object TestIdCriteria() {
            return null;
        }
        public uint StartIndex { get { return _startIndex; } }
        public uint Count { get { return _count; } }
    }
    /// <summary>
    /// Defines an enumerable, slice of the given OrCriteria's result set. The operation pageOneResult.Concatenate(pageOneResult) should be equal to the same query with no pagination specified.
    /// Actual type depends on speicifed type for data translation purposes.
    /// </summary>
    /// <typeparam name="T">Type of source criteria.</typeparam>
    public class PaginatedOrCriteria<T> : PaginatedOrCriteriaBase
    {
        private IOrCriteria _criteria;
        private T _originalCriteria;
        public PaginatedOrCriteria(T criteria, uint startIndex, uint count): base(startIndex, count) {
            _originalCriteria = criteria;
            // A single AND group is wrapped in an OR of one, so every source reaches Criteria as
            // OR groups.
            if(criteria is IAndEqualCriteria)
                _criteria = new OrCriteria(criteria as IAndEqualCriteria);
            else
                _criteria = criteria as IOrCriteria;
        }
        public override object TestIdCriteria() {
            return _criteria.TestIdCriteria();    
        }

        // NOTE: Because all criteria of the same prototype are serialized the same, this paginator provides seamless pagination of a resultset.
        public override IEnumerable<IAndEqualCriteria> Criteria {
            get {
                return _criteria.Criteria;
            }
        }

        /// <summary>
        /// The criteria exactly as given, kept so it can be read back in its own type.
        /// </summary>
        public T OriginalCriteria
        {
            get
            {
                return _originalCriteria;
            }
        }
    }
}
