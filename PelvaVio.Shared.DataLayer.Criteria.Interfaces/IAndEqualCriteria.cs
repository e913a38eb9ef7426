/*
 * Named field triples that form one and-equality group, plus TestIdCriteria.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    public interface IAndEqualCriteria { IEnumerable<ValueTriple> Values { get; } object TestIdCriteria(); }
}
