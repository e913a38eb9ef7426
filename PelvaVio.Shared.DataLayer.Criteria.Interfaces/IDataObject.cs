/*
 * Any object that exposes its data as named, typed value triples.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    public interface IDataObject { IEnumerable<ValueTriple> Values { get; } }
}
