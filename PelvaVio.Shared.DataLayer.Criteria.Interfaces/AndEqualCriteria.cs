using System;
using System.Collections;
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    /// <summary>
    /// Combines Type-Name-Value triples into a single criteria where every triple must match.
    /// </summary>
    public class AndEqualCriteria : IAndEqualCriteria, IEnumerable<ValueTriple>
    {
        /// <summary>
        /// Keeps the caller's array in the params constructor, so later changes to that array show
        /// up here.
        /// </summary>
        private readonly ValueTriple[] _triples;

        public AndEqualCriteria(params ValueTriple[] triples)
        {
            _triples = triples;
        }

        public AndEqualCriteria(IEnumerable<ValueTriple> triples)
        {
            // Copies the sequence once so it is enumerated only a single time.
            _triples = new List<ValueTriple>(triples).ToArray();
        }

        /// <summary>
        /// Fills a right-sized array from the collection's Count, with no intermediate list.
        /// </summary>
        public AndEqualCriteria(ICollection<ValueTriple> triples)
        {
            _triples = new ValueTriple[triples.Count];
            int index = 0;
            foreach (ValueTriple triple in triples)
            {
                _triples[index++] = triple;
            }
        }

        /// <summary>
        /// Creates a criteria holding a single name-value pair.
        /// </summary>
        /// <typeparam name="T">Type of value being stored.</typeparam>
        /// <param name="name">Name of the property being stored.</param>
        /// <param name="value">Value being stored.</param>
        /// <returns>New AndEqualCriteria with the single pair.</returns>
        public static AndEqualCriteria Create<T>(String name, T value)
        {
            return new AndEqualCriteria(ValueTriple.Create<T>(name, value));
        }

        #region IAndEqualCriteria Members

        public object TestIdCriteria()
        {
            // Only a criteria of exactly one triple can be a lookup by Id; two or more triples
            // return null even if one of them is Id.
            if (_triples.Length != 1)
            {
                return null;
            }

            ValueTriple only = _triples[0];
            // The name match is case-sensitive here, unlike AddOrModify, which ignores case.
            return only.Name == "Id" ? only.Value : null;
        }

        public IEnumerable<ValueTriple> Values
        {
            get
            {
                return _triples;
            }
        }

        #endregion

        /// <summary>
        /// Returns a new criteria with the given value added, replacing any value of the same name.
        /// </summary>
        /// <typeparam name="T">Type of value being stored.</typeparam>
        /// <param name="name">Name of the property being stored.</param>
        /// <param name="value">Value being stored.</param>
        /// <returns>New AndEqualCriteria with the value set.</returns>
        public AndEqualCriteria AddOrModify<T>(String name, T value)
        {
            return AddOrModify(ValueTriple.Create<T>(name, value));
        }

        /// <summary>
        /// Returns a new criteria with the given triple added, replacing any triple of the same name (case-insensitive).
        /// </summary>
        /// <param name="value">Triple to add or replace.</param>
        /// <returns>New AndEqualCriteria with the triple set.</returns>
        public AndEqualCriteria AddOrModify(ValueTriple value)
        {
            // Builds a new array and never alters this instance, so a criteria already handed out
            // stays unchanged.
            List<ValueTriple> kept = new List<ValueTriple>();
            foreach (ValueTriple triple in _triples)
            {
                if (!StringComparer.OrdinalIgnoreCase.Equals(triple.Name, value.Name))
                {
                    kept.Add(triple.Clone());
                }
            }

            // The new triple always goes last, so a replaced name moves to the end. For example,
            // adding "A" to [A, B] gives [B, A].
            kept.Add(value.Clone());
            return new AndEqualCriteria(kept.ToArray());
        }

        #region IEnumerable<ValueTriple> Members

        public IEnumerator<ValueTriple> GetEnumerator()
        {
            // Enumerates a copy, so a caller cannot change the stored triples through the
            // enumerator.
            return new List<ValueTriple>(_triples).GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _triples.GetEnumerator();
        }

        #endregion

        public override String ToString()
        {
            if ((_triples == null) || (_triples.Length == 0))
            {
                return "[Empty]";
            }

            String[] parts = new String[_triples.Length];
            for (int i = 0; i < _triples.Length; ++i)
            {
                parts[i] = _triples[i].ToString();
            }

            // Joins the triples with " && ", for example "[Name] == String(\"x\") && [Id] ==
            // Int32(\"5\")".
            return String.Join(" && ", parts);
        }
    }
}
