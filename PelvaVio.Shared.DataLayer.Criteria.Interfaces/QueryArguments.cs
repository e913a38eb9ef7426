using System;
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    /// <summary>
	/// Container of named search arguments, for free searching.
	/// </summary>
    public class QueryArguments : IDataObject
    {
        private readonly Dictionary<String, ValueTriple> _values;

        /// <summary>
        /// Easy method of creation of a singlton value. Uses AddOrReplace.
        /// </summary>
        /// <typeparam name="T">Type of value stored.</typeparam>
        /// <param name="name">Name of value stored.</param>
        /// <param name="value">Value stored.</param>
        /// <returns>Newly created QueryArguments instance with the given singlton included.</returns>
        public static QueryArguments Create<T>(String name, T value)
        {
            QueryArguments args = new QueryArguments();
            args.AddOrReplace(name, value);
            return args;
        }

        public QueryArguments(params ValueTriple[] values) : this((IEnumerable<ValueTriple>) values) {}
        public QueryArguments(IEnumerable<ValueTriple> values)
        {
            // Names match ignoring case, so "Id" and "ID" are the same argument.
            _values = new Dictionary<string, ValueTriple>(StringComparer.OrdinalIgnoreCase);
            foreach (ValueTriple o in values) {
                // Skips null values. Add throws on a name repeated ignoring case.
                if (o.Value != null)
                    _values.Add(o.Name, o);
            }
        }
        /// <summary>
        /// Adds a new value for query criteria or replaces an old one of the given name.
        /// </summary>
        /// <typeparam name="T">Type of value to store.</typeparam>
        /// <param name="name">Name of value to store.</param>
        /// <param name="value">Value to store.</param>
        public void AddOrReplace<T>(String name, T value)
        {
            // Unlike the constructor, this stores null values too.
            _values[name] = ValueTriple.Create(name, value);
        }
        /// <summary>
        /// Removes the criteria of the given name, if any.
        /// NOTE: Operation does not fail if not present, just no-op.
        /// </summary>
        /// <param name="name">Name of criteria to remove.</param>
        public void Remove(String name)
        {
            _values.Remove(name);
        }

        /// <summary>
        /// ValueTriples stored within this collection.
        /// </summary>
        public IEnumerable<ValueTriple> Values
        {
            get
            {
                return _values.Values;
            }
        }
    }
}
