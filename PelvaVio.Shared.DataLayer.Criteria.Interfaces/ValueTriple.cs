/*
 * Represents one equality test as a declared type, a property name and a value, all read-only
 * after construction. Create takes the type from the generic argument, not from the runtime value.
 * Clone and ConvertToString build new triples, and CreateNameValueElement flattens the pair into
 * strings for XML.
 */
using System;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
	/// <summary>
	/// Allows a table-like association between a Type-Name-Value and a standard form for recognition.
	/// </summary>
	public sealed class ValueTriple : ICloneable
    {
        public readonly Type Type;

        public readonly String Name;

        public readonly Object Value;

        public ValueTriple(Type type, String name, Object value)
        {
            Type = type;
            Name = name;
            Value = value;
        }

        public static ValueTriple Create<T>(String name, T value)
        {
            return new ValueTriple(typeof(T), name, value);
        }

        public override String ToString()
        {
            // For example, Create<int>("Id", 5) prints [Id] == Int32("5").
            return String.Format("[{2}] == {0}(\"{1}\")", Type.Name, Value, Name);
        }

        public ValueTriple ConvertToString()
        {
            String arg = null;
            if (Value != null)
            {
                arg = Value.ToString();
            }

            return new ValueTriple(typeof(String), Name, arg);
        }
        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// This is a shallow copy: the new triple shares the same Value reference.
        /// </summary>
        public ValueTriple Clone()
        {
            return new ValueTriple(Type, Name, Value);
        }

		public PelvaVio.Shared.DataLayer.Criteria.Interfaces.Criteria.NameValueElement CreateNameValueElement() {
			return new PelvaVio.Shared.DataLayer.Criteria.Interfaces.Criteria.NameValueElement(Name, (Value == null ? null : Value.ToString()));
		}

		#endregion
	}
}
