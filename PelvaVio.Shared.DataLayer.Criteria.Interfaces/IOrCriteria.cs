/*
 * A sequence of and-groups forming an or-criteria, plus TestIdCriteria.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    public interface IOrCriteria { IEnumerable<IAndEqualCriteria> Criteria { get; } object TestIdCriteria(); }
}
