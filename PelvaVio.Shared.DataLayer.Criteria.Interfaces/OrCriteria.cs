using System;
using System.Collections;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
	/// <summary>
	/// Combines OR-EQ Critera items into a single criteria that can be interpreted on the fly.
	/// </summary>
    public class OrCriteria : IOrCriteria, IEnumerable<IAndEqualCriteria>
    {
        private readonly IAndEqualCriteria[] _criterias;
		/// <summary>
		/// Casts to IEnumerable so the call goes to the copying constructor instead of back to
		/// itself.
		/// </summary>
		public OrCriteria(params IAndEqualCriteria[] criterias) : this((IEnumerable<IAndEqualCriteria>) criterias) { }
        public OrCriteria(IOrCriteria criterias) : this(criterias.Criteria) { }

        public OrCriteria(IEnumerable<IAndEqualCriteria> criterias)
        {
            // Copies the groups into a private array. The instance is immutable from then on.
            _criterias = new List<IAndEqualCriteria>(criterias).ToArray();
        }
        /// <summary>
        /// Returns a new Criteria appending the given <paramref name="criteria"/> to this one.
        /// </summary>
        /// <param name="criteria">Criteria to append.</param>
        /// <returns>New Or Criteria with <paramref name="criteria"/> appended to this one.</returns>
        public OrCriteria AppendCriteria(IAndEqualCriteria criteria)
        {
            // Leaves this instance unchanged and returns a copy with the group added last.
            return new OrCriteria(new List<IAndEqualCriteria>(_criterias) { criteria });
        }
        /// <summary>
        /// Creates a new OrCriteria up by adding the given name-value availability criteria to each selection within this one.
        /// </summary>
        /// <typeparam name="T">Type of value being stored.</typeparam>
        /// <param name="name">Name of the property being stored.</param>
        /// <param name="value">Value being stored.</param>
        /// <returns>New OrCriteria made by appending the expanded selection to this one.</returns>
        public OrCriteria AddCriteria<T>(String name, T value)
        {
            return AddCriteria(new ValueTriple(typeof(T), name, value));
        }
        /// <summary>
        /// Creates a new OrCriteria up by adding the given value availability criteria to each selection within this one.
        /// </summary>
        /// <param name="value">Value being stored.</param>
        /// <returns>New OrCriteria made by appending the expanded selection to this one.</returns>
        public OrCriteria AddCriteria(params ValueTriple[] value)
        {
            return AddCriteria((IEnumerable<ValueTriple>)value);
        }

        /// <summary>
        /// Returns a new criteria containing the given unions (given on a per-criteria-traversal basis) appended to each result.
        /// Effectively expands the unions given here to each occourence within this one.
        /// WARNING: This operation requires as many operations as there are Size of this enumberable times Size of <paramref name="valuesEnum"/> );
        /// </summary>
        /// <param name="valuesEnum">Enumberable of value-triples.</param>
        /// <returns>New OrCriteria build by appending the expanded selection to this one.</returns>
        public OrCriteria AddCriteria(IEnumerable<ValueTriple> valuesEnum)
        {
            // Buffers the values so they can be enumerated once for each existing group.
            List<ValueTriple> values = new List<ValueTriple>(valuesEnum);
            List<IAndEqualCriteria> newSelects = new List<IAndEqualCriteria>();

            // Takes the cross product: each group gets every value added, and a value replaces any
            // triple of the same name. For example, with (A=1) || (A=2) and B=3 added, the result
            // is (A=1 && B=3) || (A=2 && B=3).
            foreach (IAndEqualCriteria select in _criterias)
            {
                AndEqualCriteria newSelect = new AndEqualCriteria(select.Values);
                foreach (ValueTriple value in values)
                {
                    newSelect = newSelect.AddOrModify(value);
                }

                newSelects.Add(newSelect);
            }

            // With no existing groups, the values form one new group on their own rather than
            // giving an empty result.
            if (newSelects.Count == 0)
            {
                newSelects.Add(new AndEqualCriteria(values));
            }

            return new OrCriteria(newSelects);
        }



        /// <summary>
        /// Wrapper to create a series of criterias, one for each given value, with a constant name.
        /// </summary>
        /// <typeparam name="T">Type of value being stored.</typeparam>
        /// <param name="name">Name of the property being stored.</param>
        /// <param name="values">Values for availability on each criteria.</param>
        /// <returns>Array of AndEqualCriteria on the name given, one for each value given.</returns>
        public static IAndEqualCriteria[] CreateAnds<T>(String name, params T[] values)
        {
            // An empty or null list of values is rejected here, so it cannot produce an OR of
            // nothing.
            if ((values == null) || (values.Length == 0))
            {
                throw new InvalidOperationException();
            }

            IAndEqualCriteria[] ands = new IAndEqualCriteria[values.Length];
            for (int i = 0; i < values.Length; ++i)
            {
                ands[i] = AndEqualCriteria.Create<T>(name, values[i]);
            }

            return ands;
        }


        /// <summary>
        /// Wrapper to create an OrCriteria based on the given name's acceptible values.
        /// </summary>
        /// <typeparam name="T">Type of value being stored.</typeparam>
        /// <param name="name">Name of the property being stored.</param>
        /// <param name="values">Values for availability on each criteria.</param>
        /// <returns>OrCriteria with a criteria on the name given, one on each value given.</returns>
        public static IOrCriteria Create<T>(String name, params T[] values)
        {
            return new OrCriteria(CreateAnds(name, values));
        }

        #region IOrCriteria Members

        public IEnumerable<IAndEqualCriteria> Criteria
        {
            get { return _criterias; }
        }

        public object TestIdCriteria() {
            // Only a single group can answer an Id test. It defers to that group's own rule.
            if(_criterias.Length != 1) return null;
            return _criterias[0].TestIdCriteria();
        }

        #endregion

        public override String ToString()
        {
            if ((_criterias == null) || (_criterias.Length == 0))
            {
                return "[Empty]";
            }

            String[] values = new String[_criterias.Length];
            for (int i = 0; i < _criterias.Length; ++i)
            {
                values[i] = _criterias[i].ToString();
            }

            // Wraps each group in parentheses, for example "(a) || (b)".
            return String.Format("({0})", String.Join(") || (", values));
        }

        #region IEnumerable<IAndEqualCriteria> Members

        public IEnumerator<IAndEqualCriteria> GetEnumerator()
        {
            return new List<IAndEqualCriteria>(_criterias).GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _criterias.GetEnumerator();
        }

        #endregion
    }
}
